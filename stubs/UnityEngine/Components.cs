// Stand-in for Unity's built-in components and assets (UnityEngine is not on these machines):
// Renderer, Material, Texture, Light, Camera, AudioSource, TextMesh, Font, Skybox. Nothing is
// drawn or heard: each keeps the state that the scripts set, for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture() { }
        public Texture(string name) { this.name = name; }
    }

    public enum TextureFormat { RGB24, ARGB32 }

    public class Texture2D : Texture
    {
        public readonly int width, height;
        Color[] pixels;

        /// <summary>
        /// Format and mipmap are ignored here; in Unity they set the pixel storage and the mip
        /// chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // copies the rectangle of the stand-in screen to (destX, destY); outside a drawn frame the screen
        // holds no frame: an error, and the texture keeps what it had
        public void ReadPixels(Rect source, int destX, int destY)
        {
            if (!Engine.InDrawnFrame)
            {
                Engine.Errors.Add("Texture2D.ReadPixels: called outside a drawn frame");
                return;
            }
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < width && destY + y < height)
                        pixels[(destY + y) * width + destX + x] = Screen.GetPixel((int)source.x + x, (int)source.y + y);
        }
        public void Apply() { }
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();
        public Color color = Color.white;

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            foreach (KeyValuePair<string, Texture> t in source.textures) textures[t.Key] = t.Value;
            foreach (KeyValuePair<string, Vector2> s in source.textureScales) textureScales[s.Key] = s.Value;
        }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
        public void SetTextureScale(string propertyName, Vector2 scale) { textureScales[propertyName] = scale; }
        /// <summary>
        /// Only _Color and _MainTex count as present, whatever the shader; in Unity the answer
        /// depends on the material's shader.
        /// </summary>
        public bool HasProperty(string propertyName) { return propertyName == "_Color" || propertyName == "_MainTex"; }
        /// <summary>
        /// Other property names are ignored here, while Unity sets any colour property the shader
        /// has.
        /// </summary>
        public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        /// <summary>
        /// sharedMaterial is the same object as material here, unlike Unity, where material is a
        /// per-renderer copy and sharedMaterial is the shared asset.
        /// </summary>
        public Material sharedMaterial { get { return material; } }

        // each clone draws with a material of its own, as Unity's renderer.material gives
        internal override void OnCloned() { material = new Material(material); }
    }

    public class MeshRenderer : Renderer { }

    public class Skybox : Behaviour
    {
        public Material material = new Material();
        internal override void OnCloned() { material = new Material(material); }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font = new Font();
    }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake = true;
        public bool loop;
        public float length = 1f;
        float playedFor;

        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; playedFor = 0; }
        public void Stop() { isPlaying = false; }

        internal void Tick(float deltaTime)
        {
            playedFor += deltaTime;
            if (!loop && playedFor >= length) isPlaying = false;
        }
        internal override void OnCloned() { if (playOnAwake && enabled) Play(); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera mainCamera
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects)
                    if (go.CompareTag("MainCamera") && !go.destroyed && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }

        // orthographic, looking down the z axis
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
        }
    }
}
