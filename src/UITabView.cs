/*
 * Builds a row of toggle tabs from a prefab, sized so that tabCount tabs and optional interval
 * separators fill this object's width under its HorizontalLayoutGroup. The tabs share one
 * ToggleGroup with the first turned on, and each tab's click is forwarded to OnClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UITabView : MonoBehaviour {

    public GameObject tabGo;

    public GameObject interval;

    public string[] tabTexts;

    public int tabCount;

    public int tabTextSize;

    public Action<RoleType> OnClick;

    private float width;

    private float heigh;

    private ToggleGroup group;

    public void SetTabs(string[] tabs = null) {

        // Texts set on the component take precedence; tabs is used only when none were assigned.
        if (tabTexts == null) {
            tabTexts = tabs;
        }

        GetSelfWidthAndHeigh();
        ComputeTabWidthAndHeigh();
    }

    private void GetSelfWidthAndHeigh() {
        gameObject.AddComponent<ToggleGroup>();
        group = GetComponent<ToggleGroup>();

        RectTransform rt = GetComponent<RectTransform>();
        this.width = rt.sizeDelta.x;
        this.heigh = rt.sizeDelta.y;
    }

    private void ComputeTabWidthAndHeigh() {
        HorizontalLayoutGroup hlg = GetComponent<HorizontalLayoutGroup>();
        float spacing = hlg.spacing;
        float curWidth;
        /// 没有间隔符
        if (interval == null) {
            // The width minus the gaps between tabs, shared equally: width 600, spacing 10 and 3
            // tabs give (600 - 20) / 3 = 193.33.
            curWidth = (width - spacing * (tabCount - 1)) /tabCount;
        } else {
            float intervelW = interval.GetComponent<RectTransform>().sizeDelta.x;
            // Each separator adds its own width and one more spacing gap: width 600, spacing 10,
            // separator width 20 and 3 tabs give (600 - 40 - 40) / 3 = 173.33.
            curWidth = (width - spacing * (tabCount - 1) * 2 - intervelW * (tabCount - 1)) / tabCount;
        }
        float curHeigh = heigh;
        //设置给模版上的值
        for (int i = 0; i < tabCount; i++) {
            GameObject tabObj = UnityEngine.GameObject.Instantiate(tabGo);
            RectTransform rtt = tabObj.GetComponent<RectTransform>();
            rtt.sizeDelta = new Vector2(curWidth, curHeigh);
            tabObj.transform.SetParent(this.transform);
            tabObj.transform.localScale = Vector3.one;

            UITab tab = tabObj.GetComponent<UITab>();
            // tabTexts needs at least tabCount entries.
            tab.SetTab(tabTextSize, tabTexts[i]);
            tab.OnClick = (RoleType type) => {
                if (OnClick != null) {
                    OnClick(type);
                }
            };
            Toggle toggle = tabObj.GetComponent<Toggle>();
            toggle.group = group;
            toggle.isOn = (i == 0);
            /// 生成间隔
            if (interval != null && i != tabCount - 1) {
                GameObject iObj = UnityEngine.GameObject.Instantiate(interval);
                iObj.transform.SetParent(this.transform);
                iObj.transform.localScale = Vector3.one;
            }
        }
    }
}
