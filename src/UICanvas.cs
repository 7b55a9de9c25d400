/*
 * Picks the CanvasScaler match mode once at Start from the screen aspect ratio. Screens narrower
 * than the 800x480 reference (about 1.667) match width. For example, 4:3 gives 1.333, adjustor
 * 1.25 and match 0; 16:9 leaves adjustor 0 and matches height.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICanvas : MonoBehaviour {
    private float device_width;
    private float device_height;
    private float adjustor;

    public float standard_width=800;
    public float standard_height=480;

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
        device_width=Screen.width;
        device_height=Screen.height;

        float standRatio=standard_width/standard_height;
        float deviceRatio=device_width/device_height;

        if (deviceRatio<standRatio) {
            adjustor=standRatio/deviceRatio;
        }

        CanvasScaler scaler=this.transform.GetComponent<CanvasScaler>();
        if (adjustor==0) {
            scaler.matchWidthOrHeight=1;
        }else {
            scaler.matchWidthOrHeight=0;
        }
    }
}
