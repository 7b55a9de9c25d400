/*
 * Gift-code entry in a foldable menu: the typed code is sent to the server, and the reply lists
 * the items awarded. The panel is registered on EventBus from Start to OnDestroy, so
 * ReceiveCDKCode runs for each GET_CDK_AWARD reply in that time. Item names for reporting come
 * from the Etcitem CSV, loaded once in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using MELVANIA.Event;
using MELVANIA.Net;
using UnityEngine.UI;

public class UICDKPanel : UIMenuMovePanel
{
    public InputField cdkInput;

    TextAsset propInfoText;
    List<PropInfo> propInfoList;

    void Start()
    {
        EventBus.GetDefault().Register(this);
        propInfoText = Resources.Load<TextAsset>("Data/Etcitem");
        if (propInfoList == null)
        {
            propInfoList = CsvUtils.Load<PropInfo>(propInfoText, "Parser");
        }
    }

    void OnDestroy()
    {
        EventBus.GetDefault().UnRegister(this);
    }

    public override void ControleClick()
    {
        base.ControleClick();

        // The input is cleared when this click leaves the panel unfolded.
        if (isUnfold)
        {
            cdkInput.text = string.Empty;
        }
    }
  
    public void SubmitBtnClick()
    {
        string cdk = cdkInput.text;

        // Only empty input is refused here; whether a code is valid is left to the server.
        if (string.IsNullOrEmpty(cdk))
        {
            UIAssistCanvasControl.ShowToast("请输入正确的CDK进行兑换");
        }
        else
        {
            ServerCore.Send(CMD.GET_CDK_AWARD, ByteBuffer.AllocateObjects(cdk), true);
        }
    }

    [Subscribe(CMD.GET_CDK_AWARD)]
    public void ReceiveCDKCode(CDKReceive response)
    {
        if (response.Code == CodeType.SUCCESS)
        {
            List<CDKModel> list = response.CdkList;

            // A success with no list returns before the input is cleared.
            if (list == null)
                return;

            int cdkCount = list.Count;

            // Each awarded item opens its own acquire panel and is reported to DCItem with its
            // name and count.
            for (int i = 0; i < cdkCount; i++)
            {
                CDKModel model = list[i];

                UIAssistCanvasControl.ShowAcquirePanel(model.IconId, model.IconCount);

                DCItem.get(model.IconId, GetIconName(model.IconId), model.IconCount, "CDK领取");
            }
            // The input is cleared only on success, so a rejected code stays in the field.
            cdkInput.text = string.Empty;
        }
        else
        {
            UIAssistCanvasControl.ShowToast(response.Message);
        }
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
}
