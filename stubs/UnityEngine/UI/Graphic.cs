// Stand-in for Unity's UI module: Graphic, MaskableGraphic, Text and Image keep their state; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);

        public bool raycastTarget = true;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField]
        private string m_Text = string.Empty;

        public int fontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;

        private Sprite m_OverrideSprite;

        public float fillAmount = 1f;

        public bool preserveAspect;

        /// <summary>
        /// As in Unity, reading gives the sprite that shows: the override when set, else sprite.
        /// </summary>
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }

        /// <summary>
        /// Sizes the RectTransform to the pixel size of the sprite that shows.
        /// </summary>
        public void SetNativeSize()
        {
            Sprite shown = overrideSprite;
            if (shown != null)
            {
                ((RectTransform)transform).sizeDelta = new Vector2(shown.rect.width, shown.rect.height);
            }
        }
    }
}
