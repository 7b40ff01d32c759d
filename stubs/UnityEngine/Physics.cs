// Stand-in for the Unity engine (UnityEngine): colliders, layers and the sphere overlap query.
using System.Collections.Generic;

namespace UnityEngine
{
    // Blank collider: physics queries test its object's position only.
    public class Collider : Component { }

    public struct LayerMask
    {
        private static readonly List<string> s_Names = new List<string>();

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        // Stands in for the project's layer settings: each new name gets the next layer from 8 up.
        public static int NameToLayer(string layerName)
        {
            int i = s_Names.IndexOf(layerName);
            if (i < 0)
            {
                s_Names.Add(layerName);
                i = s_Names.Count - 1;
            }
            return 8 + i;
        }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            var result = new List<Collider>();
            foreach (GameObject go in EngineHost.Objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0
                    || (go.transform.position - position).sqrMagnitude > radius * radius)
                {
                    continue;
                }
                result.AddRange(go.GetComponents<Collider>());
            }
            return result.ToArray();
        }
    }
}
