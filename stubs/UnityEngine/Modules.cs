// A plain stand-in for the Unity engine members that the scripts in src/ call; not the engine.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }
}

namespace UnityEngine.Tilemaps
{
    /// <summary>Cells of size 1 from the tilemap's position.</summary>
    public class Tilemap : Component
    {
        public Vector3Int WorldToCell(Vector3 position)
        {
            var p = position - transform.position;
            return new Vector3Int((int)System.MathF.Floor(p.x), (int)System.MathF.Floor(p.y), (int)System.MathF.Floor(p.z));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scenes are not rebuilt: the build index asked for is recorded.</summary>
    public static class SceneManager
    {
        public static int? requestedIndex { get; internal set; }
        public static void LoadSceneAsync(int sceneBuildIndex) => requestedIndex = sceneBuildIndex;
    }
}
