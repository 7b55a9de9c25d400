// Stand-in for Unity's UI module: UIBehaviour, the base of the UI components (UnityEngine.EventSystems).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
