/*
 * Shows one store item for confirmation and, on confirm, hands its shop id, a count of one and the
 * item to whoever set OnBuyClick, then hides itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBuyPanel : MonoBehaviour
{
	public Image icon;	//	道具图片
	public Text propName;	//	道具名称
	public Text des;	//	道具描述
	public Text price;	//	道具价格

	public Action<string, int, StoreProp> OnBuyClick;//购买按钮点击效果:1.道具的id 2.道具的购买数量3默认为1
	private StoreProp storeProp;


	public void GetBuyPropInfo (StoreProp info)
	{
		string propIconPath = string.Empty;
		// An Icon of "0" falls back to the generic prop background sprite.
		if (info.Icon != "0") {
			propIconPath = info.Icon;
		} else {
			propIconPath = "Images/Store/propBg";
		}
		icon.overrideSprite = ResourcesUitls.GetInstance ().LoadSprite (propIconPath);
		propName.text = info.Name;
		des.text = info.Des;
		price.text = info.Price.ToString ();
		if (info != null) {
			storeProp = info;
		}

	}

	public void EnsureClick ()
	{
		// storeProp is only set by GetBuyPropInfo, so that must run before this.
		string id = storeProp.ShopId;
		int count = 1;

		if (OnBuyClick != null) {
			OnBuyClick (id, count, storeProp);
		}
		Close ();
	}

	public void Close ()
	{
		UIManager.Hide (this.gameObject);
	}

}
