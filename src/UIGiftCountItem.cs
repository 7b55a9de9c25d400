using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One on-screen gift notice. It returns itself to the object pool after three seconds instead of
/// being destroyed.
/// </summary>
public class UIGiftCountItem : MonoBehaviour
{
    public Text fromTo;
    public Text gift;
    public Image icon;
    public Text count;

    private Transform objectPool;
    public void SetItem(Player from,Player to,string id,string giftName,int count)
    {
        fromTo.text = string.Format("<color=#F3C328FF>{0}</color>给<color=#F3C328FF>{1}</color>",from.NickName,to.NickName);
        gift.text = string.Format("送了[{0}]", giftName);
        icon.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Store/Icon/icon_" + id);
        this.count.text = "x" + count;
        // Each SetItem cancels the pending Hide and schedules its own, so a pooled item reused
        // within three seconds still stays up for three seconds.
        CancelInvoke("Hide");
        Invoke("Hide", 3f);
    }

    void Hide()
    {
        if (objectPool == null)
        {
            // Looked up by name once and then cached, so a scene object named "ObjectPool" must
            // exist.
            objectPool = GameObject.Find("ObjectPool").transform;
        }
        transform.SetParent(objectPool);
        gameObject.SetActive(false);
    }
}
