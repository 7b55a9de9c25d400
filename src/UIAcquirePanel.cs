/*
 * Shows an item the player has just received: its icon, loaded from the store icon folder by id,
 * and its name followed by x and the count. Names come from the Etcitem CSV, which is parsed once
 * per instance and searched in order; an unknown id shows only the x and the count. Registering
 * with GameBackControl lets Exit close the panel the same way the confirm button does.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIAcquirePanel : MonoBehaviour, IBaseExit
{
    public Image acquireIconImage;
    public Text acquireName;
    TextAsset propInfoText;
    List<PropInfo> propInfoList;

    public void UpdataAcquire(string iconID, int count)
    {
        GameBackControl.setCurrentPanelInteface(this);
        propInfoText = Resources.Load<TextAsset>("Data/Etcitem");
        if (propInfoList == null)
        {
            propInfoList = CsvUtils.Load<PropInfo>(propInfoText, "Parser");
        }
        UIManager.ChangeImage(acquireIconImage, GetIconPath(iconID));
        acquireName.text = GetIconName(iconID) + "x" + count;
    }

    public string GetIconPath(string iconID)
    {
        return ResourcesConstant.STORE_ICON + iconID;
    }

    public string GetIconName(string iconID)
    {
        int count = propInfoList.Count;
        for (int i = 0; i < count; i++)
        {
            if (propInfoList[i].Id == iconID)
            {
                return propInfoList[i].Name;
            }
        }
        return string.Empty;
    }

    public void EnterClick()
    {
        UIManager.Dismiss(this.gameObject);
    }

    public void Exit()
    {
        EnterClick();
    }
}
