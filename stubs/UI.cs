// Stands in for Unity's UI, event system and scene manager namespaces, and the Standard Assets camera base.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14, resizeTextMaxSize = 40;
        /// <summary>A plain estimate: half the font size a character, a font size a line.</summary>
        public float preferredWidth { get { int w = 0; foreach (string l in text.Split('\n')) w = System.Math.Max(w, l.Length); return w * fontSize * 0.5f; } }
        public float preferredHeight { get { return text.Split('\n').Length * fontSize; } }
    }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
    public class RawImage : Graphic
    {
        public Texture texture;
    }
    public class VerticalLayoutGroup : Behaviour
    {
        public RectOffset padding = new RectOffset();
    }
}

namespace UnityEngine
{
    public class RectOffset
    {
        public int left, right, top, bottom;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>No pointer is ever over a UI object here: the host passes UI clicks as button commands.</summary>
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject { get { return null; } }
        public bool IsPointerOverGameObject() { return false; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityStandardAssets.Cameras
{
    /// <summary>Stands in for the Standard Assets base that camera rigs extend.</summary>
    public abstract class AbstractTargetFollower : UnityEngine.MonoBehaviour { }
}
