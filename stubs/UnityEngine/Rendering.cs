// Stand-in for the Unity engine (UnityEngine): camera, renderers, meshes, animator, particles, gizmos (no drawing).
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public float m01, m02, m11, m12, m21, m22;
    }

    public class Mesh : Object
    {
        public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
    }

    public class Renderer : Component
    {
        [System.NonSerialized] private Material m_Material;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get; set; }

        // Like Unity: the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = sharedMaterial != null ? new Material(sharedMaterial) : new Material { name = name };
                    sharedMaterial = m_Material;
                }
                return m_Material;
            }
            set => m_Material = sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
        /// <summary>
        /// A new renderer here already has an empty mesh, unlike Unity, where sharedMesh starts as
        /// null.
        /// </summary>
        public Mesh sharedMesh { get; set; } = new Mesh();
    }

    public class SpriteRenderer : Renderer { }

    // Nothing is animated.
    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
        public void Play(int stateNameHash) { }
    }

    public class ParticleSystem : Component { }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        // The enabled camera tagged "MainCamera" or named "Main Camera".
        public static Camera main
        {
            get
            {
                // Unlike Unity, which goes by the MainCamera tag alone, an object named "Main
                // Camera" also counts here.
                foreach (GameObject go in EngineHost.Objects)
                {
                    if (!go.m_Destroyed && (go.tag == "MainCamera" || go.name == "Main Camera") && go.activeInHierarchy
                        && go.GetComponents<Camera>() is { Length: > 0 } cams && cams[0].enabled)
                    {
                        return cams[0];
                    }
                }
                return null;
            }
        }

        // Half the view height at that depth (perspective).
        private float HalfHeight(float depth) => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(v.z);
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3((v.x / (h * aspect) + 1) * 0.5f * Screen.width, (v.y / h + 1) * 0.5f * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            float aspect = (float)Screen.width / Screen.height;
            var v = new Vector3((position.x / Screen.width * 2 - 1) * h * aspect, (position.y / Screen.height * 2 - 1) * h, position.z);
            return transform.position + transform.rotation * v;
        }
    }

    // Editor drawing: nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
