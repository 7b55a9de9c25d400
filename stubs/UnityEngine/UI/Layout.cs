// Stand-in for Unity's UI module: layout groups, ContentSizeFitter and CanvasScaler keep their settings; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained
        }

        public FitMode horizontalFit = FitMode.Unconstrained;
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight;
    }
}
