// Stand-in for the Unity engine's rendering and sound parts. Nothing is drawn: renderers keep their
// materials, meshes their vertices, GUI calls are recorded for the host's screen print, and a sound
// prints "sound NAME" (its clip is a silent placeholder that ends with the frame).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        public Material material { set => sharedMaterials = new[] { value }; }
        public Material sharedMaterial => sharedMaterials.FirstOrDefault();
    }

    public class MeshRenderer : Renderer
    {
        public Rendering.ShadowCastingMode shadowCastingMode;
        public bool receiveShadows = true;
        public bool useLightProbes = true;
        public Rendering.ReflectionProbeUsage reflectionProbeUsage;
    }

    public class TrailRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh => mesh;
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int subMeshCount = 1;

        /// <summary>Joins the meshes' vertices, each moved by its matrix; without merging, each
        /// mesh stays a submesh of its own.</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
        {
            vertices = combine.SelectMany(c => c.mesh.vertices.Select(v => c.transform.MultiplyPoint3x4(v))).ToArray();
            subMeshCount = mergeSubMeshes ? 1 : combine.Length;
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Pixels of an orthographic camera's view; z is the depth along its forward axis.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float w = Screen.width * rect.width, h = Screen.height * rect.height;
            return new Vector3(Screen.width * rect.x + w / 2 + d.x * h / (2 * orthographicSize),
                               Screen.height * rect.y + h / 2 + d.y * h / (2 * orthographicSize), d.z);
        }
    }

    public static class GUI
    {
        public static int depth;
        public static Color color = new Color(1, 1, 1, 1);
        /// <summary>What OnGUI drew in the last frame, for the host's screen print.</summary>
        public static readonly List<string> drawn = new List<string>();

        public static void DrawTexture(Rect position, Texture image) =>
            drawn.Add($"texture {image?.name} alpha {color.a:0.00}");

        public static void Label(Rect position, string text) => drawn.Add("label " + text);
    }

    public class AudioSource : Behaviour
    {
        int playedFrame = -1;

        public bool isPlaying => playedFrame == Time.frameCount;

        public void Play()
        {
            playedFrame = Time.frameCount;
            System.Console.WriteLine("sound " + name);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off }

    public enum ReflectionProbeUsage { Off }
}
