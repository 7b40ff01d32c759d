// Stand-in for the Unity engine (UnityEngine): asset types (material, shader, sprite) and Resources.
namespace UnityEngine
{
    public static class Resources
    {
        // A missing asset answers a blank placeholder (see EngineHost.LoadAsset); untyped loads answer a GameObject.
        public static Object Load(string path) => EngineHost.LoadAsset(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => (T)EngineHost.LoadAsset(path, typeof(T));
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material() { }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader?.name;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            name = source.name;
        }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;

        // Shader properties are not kept: nothing is drawn.
        public void SetFloat(string propertyName, float value) { }
    }

    public class Sprite : Object { }
}
