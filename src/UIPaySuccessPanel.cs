/*
 * Shows a coin reward message and destroys its own GameObject 2.5 seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPaySuccessPanel : MonoBehaviour
{
    public Text coinCount;

    private void Start()
    {
        Invoke("Destroy", 2.5f);
    }

    public void SetCoinCount(int count)
    {
        coinCount.text = "恭喜您获得网杀币x" + count;      
    }

    /// <summary>
    /// Invoke finds this no-argument method by name, and the call inside it resolves to
    /// Object.Destroy.
    /// </summary>
    private void Destroy()
    {
        Destroy(this.gameObject);
    }
}
