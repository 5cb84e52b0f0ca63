// Stand-in for the Unity engine's UI module (UnityEngine.UI): the graphics keep what they are given.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        private float m_fillAmount = 1f;

        public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = Mathf.Clamp(value, 0f, 1f); } }

        /// <summary>The stand-in has no layout, so there is no size to set.</summary>
        public void SetNativeSize()
        {
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
