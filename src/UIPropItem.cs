/*
 * Draws one row of the store or bag list and routes its button press. UpdateStoreItem and
 * UpdateBagItem each fill the row through SetItem and set isStoreProp, which BuyClick then uses to
 * choose between OnStoreItemClick and the bag path. In the bag, FASHION_DRESS items fire
 * OnPackageItemClick and mark this row as selected, while other types only show a toast.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/**
 * 	关于背包的物品条目
 * */
public class UIPropItem : MonoBehaviour
{
	public Image icon;	//	道具图片
	public Text propNameText;	//	道具名称
	public Text propDesText;	//	道具描述
	public Image buttonImage;	//	按钮图片
	public Image buttonIconImage;//	按钮的图标图片

	public Text buttonText;	//	按钮上的文字，购买 使用 穿戴  已拥有
	public Text propNumText;	//	数量

	public Image buttonMask;

	public Action<StoreProp> OnStoreItemClick;//	点击商店道具
	public Action<PropInfo> OnPackageItemClick;//点击包裹道具

	private PropInfo propInfo;
	private StoreProp storeProp;
	private bool isStoreProp;

	public void BuyClick ()
	{
		if (isStoreProp) {
			if (OnStoreItemClick != null) {
				OnStoreItemClick (storeProp);
			}
		} else {
			if (propInfo.Type == PropType.FASHION_DRESS) {
				if (OnPackageItemClick != null) {
					OnPackageItemClick (propInfo);
				}
				OnSkinClick ();
			} else {
				UIAssistCanvasControl.ShowToast ("仅限房间内使用", ToastStyle.DEFAULT);
			}

		}

	}


	private void OnSkinClick ()
	{
		// Clears the mask on every sibling row, then shows it on this one, so at most one row in
		// the list is marked; every child of the parent must carry a UIPropItem.
		Transform transf = this.transform.parent;
		for (int i = 0, count = transf.childCount; i < count; i++) {
			UIPropItem propItem = transf.GetChild (i).GetComponent<UIPropItem> ();
			propItem.buttonMask.gameObject.SetActive (false);
		}
		this.buttonMask.gameObject.SetActive (true);

	}


	public void UpdateBagItem (PropInfo info)
	{

		propInfo = info;
		// Compares with the current player's chosen skin to decide whether the skin mask is on.
		bool isDressing = info.Id == GameDataManager.GetInstance().CurrentPlayer.ChoiceSkinId;
		
		string propIconPath = string.Empty;
		string propName = info.Name;
		string propDes = info.Des;
		string btnPath = "Images/Store/btnBg";
		string btnIconPath = null;
		string _buttonText = null;
		// Example: ItemCount 3 shows "x3"; a count of 1 shows no number.
		string propNum = "x" + info.ItemCount;
		if (info.ItemCount == 1) {
			propNum = null;
		}
		// Props and gifts show "使用" when CanUse is YES and "已拥有" otherwise, roles always show
		// "已拥有", and every other type shows "穿戴".
		if (info.Type == PropType.NORMAL_PROP||info.Type == PropType.GIFT) {
			if (info.CanUse == CanUse.YES) {
				_buttonText = "使用";
			} else {
				_buttonText = "已拥有";
			}	
		} else if (info.Type == PropType.ROLE) {
			_buttonText = "已拥有";
		} else {
			// Only skin rows set the mask here, turning it on for the skin the player has chosen.
			buttonMask.gameObject.SetActive (isDressing);
			_buttonText = "穿戴";
		}

	
		if (info.Icon != "0") {
			propIconPath = info.Icon;
		} else {
			propIconPath = "Images/Store/propBg";
		}
		SetItem (propIconPath, propName, propDes, btnPath, btnIconPath, _buttonText, propNum);
		isStoreProp = false;
	}


	public void UpdateStoreItem (StoreProp info)
	{
		storeProp = info;
		
		string propIconPath = string.Empty;
		string propName = info.Name;
		string propDes = info.Des;
		string btnPath = "Images/Store/btnBg";
		// Store rows show the price next to a coin icon and never a count.
		string btnIconPath = "Images/Pay/bigCoin";
		string _buttonText = info.Price.ToString ();

	
		if (info.Icon != "0") {
			propIconPath = info.Icon;
		} else {
			propIconPath = "Images/Store/propBg";
		}

		SetItem (propIconPath, propName, propDes, btnPath, btnIconPath, _buttonText, null);
		isStoreProp = true ;
	}

	private void SetItem (string iconPath, string name, string des, 
	                      string btnPath, string btnIconPath, string _buttonText, string propNum)
	{	

		ResourcesUIUtils.SetSprite (icon, ResourcesUitls.GetInstance ().LoadSprite (iconPath));
		ResourcesUIUtils.SetText (propNameText, name);
		ResourcesUIUtils.SetText (propDesText, des);
		ResourcesUIUtils.SetSprite (buttonImage, ResourcesUitls.GetInstance ().LoadSprite (btnPath));
		ResourcesUIUtils.SetSprite (buttonIconImage, ResourcesUitls.GetInstance ().LoadSprite (btnIconPath));
		ResourcesUIUtils.SetText (buttonText, _buttonText);
		ResourcesUIUtils.SetText (propNumText, propNum);

	


	}
}
