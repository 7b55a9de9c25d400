/*
 * Shows either store offers or bag contents in one scrolling content list, chosen by a primary tab
 * (bag, store, convert) and a second tab (prop or skin). Raw store and package lists arrive
 * through UpdateStoreData and UpdatePackageData, are joined by item id with the PropInfo table
 * loaded from a CSV asset in Start, and are split into prop-or-gift and other lists. UpdateUIByTab
 * then picks one list, sizes the view and refills content. Rows are recycled by moving them
 * between content and objectPool, and SetItemClickAction wires each row's click to OnStoreClick or
 * OnPanckageClick by the current primary tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ui store middle panel.
/// 中间的商城界面
/// </summary>
public class UIStoreMiddlePanel : MonoBehaviour
{
	public Transform content;
	public Transform objectPool;

	public UITabView tabView;

	public GameObject poster;
	public GameObject skinNav;
	public RectTransform view;
	private PrimaryNavType currentPriNav;//当前一级导航的
	private TwoStageNavType currentTwoStageNav;//当前的二级导航

	/// <summary>
	/// Item table from the CSV asset, searched by GetPropInfo; it must be loaded before either
	/// Set...InfoByTab method runs, which Start does.
	/// </summary>
	private List<PropInfo> propInfoList = null;

	private RoleType roleType = RoleType.KNIGHT;



	private GameObject propItemGo;

	private List<PackageProp> packagePropList;
	private List<StoreProp> storePropList;
	private List<PropInfo> propInBag;
	private List<PropInfo> skinInBag;
	private List<StoreProp> propInStore;
	private List<StoreProp> skinInStore;

	/// <summary>
	/// Candidate view heights, set in Start as fractions of the screen height scaled to a 640-unit
	/// width.
	/// </summary>
	private float viewHeigh_1;
	private float viewHeigh_2;
	private float viewHeigh_3;
	private TextAsset propInfoText;

	public Action<StoreProp> OnStoreClick;
	public Action<PropInfo> OnPanckageClick;

	// Use this for initialization
	void Start ()
	{
		propInfoText = Resources.Load ("Data/Etcitem", typeof(TextAsset)) as TextAsset;




		float width = Screen.width;
		float height = Screen.height;
		// Example: on a 1280 by 720 screen, 640 / 1280 * 720 is 360, so this height is 0.72 * 360
		// = 259.2.
		viewHeigh_1 = 0.72f * (640f / width * height);
		viewHeigh_2 = 0.66f * (640f / width * height);
		viewHeigh_3 = 0.47f * (640f / width * height);

		if (propItemGo == null) {
			propItemGo = ResourcesUitls.GetInstance ().LoadGameObject ("Prefab/Store/propItem");
		}

		//加载物品信息列表
		if (propInfoList == null) {
			propInfoList = CsvUtils.Load<PropInfo> (propInfoText, "Parser");
		}



		tabView.SetTabs (null);

		packagePropList = GameDataManager.GetInstance ().PackageList;
		//按照tab来填充信息
		SetPacklageInfoByTab ();



		FirstLoadUI ();


	}

	/*
	 * UpdatePackageData
	 * 
	 **/
	public void UpdatePackageData (List<PackageProp> packageList)
	{
		packagePropList = packageList;
		//按照tab来填充信息
		SetPacklageInfoByTab ();
	}

	public void UpdateStoreData (List<StoreProp> storeList)
	{
		storePropList = storeList;
		//按照tab来填充信息
		SetStoreInfoByTab ();
		//一般保持一致
		UpdateUIByTab ();
	}



	//按条目分类信息
	private void SetStoreInfoByTab ()
	{
		// Both lists are rebuilt on each call, so a null store list leaves both empty.
		skinInStore = new List<StoreProp> ();
		propInStore = new List<StoreProp> ();
		if (storePropList != null) {
			for (int i = 0, count = storePropList.Count; i < count; i++) {
				string id = storePropList [i].ItemId;
				PropInfo piinfo = GetPropInfo (id);
				if (piinfo != null) {
					// The StoreProp objects in storePropList are changed in place, so the same
					// objects passed in gain Des, RoleType and Icon.
					storePropList [i].Des  =piinfo.Des ;
					storePropList [i].RoleType = piinfo.Role ;
				}
				storePropList [i].Icon = "Images/Store/Icon/icon_" + storePropList [i].ItemId;
				// Props and gifts go to the prop list; any other type goes to the skin list.
				if (storePropList [i].Type == PropType.NORMAL_PROP||storePropList [i].Type == PropType.GIFT) {
					propInStore.Add (storePropList [i]);
				} else {
					skinInStore.Add (storePropList [i]);
				}
			}
		}
	}

	//按条目分类信息 
	private void SetPacklageInfoByTab ()
	{
		skinInBag = new List<PropInfo> ();
		propInBag = new List<PropInfo> ();
		if (packagePropList != null) {
			for (int i = 0, count = packagePropList.Count; i < count; i++) {
				//背包中的道具信息在道具配置表中找到
				PropInfo pinfo = GetPropInfo (packagePropList [i].ItemId);
				if (pinfo == null) {
					continue;
				}
				//得到的表中的背包中的道具信息赋属性值
				//  道具基类里面的属性值  
				pinfo.ItemCount = packagePropList [i].ItemCount;
				pinfo.Icon = "Images/Store/Icon/icon_" + packagePropList [i].ItemId;  
				//设置背包预制条目中的显示信息
				if (pinfo.Type == PropType.NORMAL_PROP||pinfo.Type == PropType.GIFT) {
					propInBag.Add (pinfo);
				} else {
					skinInBag.Add (pinfo);
				}
			}
		}
	}


	//第一次到达时加载UI
	private void FirstLoadUI ()
	{
		// The screen opens on the store's skin tab.
		currentPriNav = PrimaryNavType.STORE;
		currentTwoStageNav = TwoStageNavType.SKIN;

		UpdateUIByTab ();
		LoadPackageItem (propInBag);
		SetItemClickAction ();
	}

	public void ChangeCurrentPriNav (string tabName)
	{
		// Any name other than "bag" or "store" selects the convert tab.
		if (tabName == "bag") {
			currentPriNav = PrimaryNavType.BAG;
		} else if (tabName == "store") {
			currentPriNav = PrimaryNavType.STORE;
		} else {
			currentPriNav = PrimaryNavType.CONVERT;
		}

		// Switching to the store tab does not rebuild content here; store rows arrive through
		// UpdateStoreData.
		if (currentPriNav != PrimaryNavType.STORE) {	
			UpdateUIByTab ();
		}

	}

	public void ChangeCurrentTwoNav (string tabName)
	{
		// Any name other than "prop" selects the skin tab.
		if (tabName == "prop") {
			currentTwoStageNav = TwoStageNavType.PROP;
		} else {
			currentTwoStageNav = TwoStageNavType.SKIN;
		}	
		UpdateUIByTab ();
	}

	/**
	 * 	根据tab页面查找内容
	 **/
	private void UpdateUIByTab ()
	{
		List<PropInfo> bagList = new List<PropInfo> ();
		List<StoreProp> storeList = new List<StoreProp> ();
		if (currentPriNav == PrimaryNavType.BAG) {
			// In the bag both second tabs use the tallest height and no poster.
			poster.SetActive (false);//默认添加皮肤有海报	
			skinNav.SetActive (true);
			view.gameObject.SetActive (true);
			if (currentTwoStageNav == TwoStageNavType.PROP) {
				view.sizeDelta = new Vector2 (view.sizeDelta.x, viewHeigh_1);	
				bagList = propInBag;
			} else {
				view.sizeDelta = new Vector2 (view.sizeDelta.x, viewHeigh_1);	
				bagList = skinInBag;
			}	
			LoadPackageItem (bagList);

		} else if (currentPriNav == PrimaryNavType.STORE) {
			poster.SetActive (false);
			skinNav.SetActive (true);
			view.gameObject.SetActive (true);
			if (currentTwoStageNav == TwoStageNavType.PROP) {
				storeList = propInStore;
				view.sizeDelta = new Vector2 (view.sizeDelta.x, viewHeigh_1);
			} else {
				// Only the store skin tab shows the poster, paired with the smallest view height.
				poster.SetActive (true);
				storeList = skinInStore;
				view.sizeDelta = new Vector2 (view.sizeDelta.x, viewHeigh_3);	

			}
			LoadStoreItem (storeList);

		} else {
			poster.SetActive (false);
			skinNav.SetActive (false);
			// The convert tab hides both bars, and passing null only empties content into the
			// pool.
			LoadStoreItem (null);
		}

	}

	private void LoadStoreItem (List<StoreProp> storeList)
	{
		//1 处理content下得条目移到objectpool中
		int childCount = content.childCount;
		if (childCount != 0) {
			for (int i = 0; i < childCount; i++) {
				Transform trans = content.GetChild (0);
				if (trans != null) {
					trans.gameObject.SetActive (false);
				}
				content.GetChild (0).SetParent (objectPool);
			}
		}

		if (storeList != null) {
			int deltaCount = storeList.Count;
			int poolCount = objectPool.childCount;
			// With enough pooled rows, each is moved to content; since content was emptied first,
			// the row just added sits at index i.
			if (deltaCount <= poolCount) {
				for (int i = 0; i < deltaCount; i++) {
					Transform trans = objectPool.GetChild (0);
					trans.gameObject.SetActive (true);
					trans.SetParent (content);
					UIPropItem itemProp = content.GetChild (i).GetComponent<UIPropItem> ();
					itemProp.UpdateStoreItem (storeList [i]);
				}
			} else {
				for (int i = 0; i < deltaCount; i++) {
					// When the pool runs short, pooled rows are used first and the rest are
					// instantiated from the prefab.
					if (objectPool.childCount > 0) {
						GameObject obj = objectPool.GetChild (0).gameObject;
						UIPropItem itemProp = obj.GetComponent<UIPropItem> ();
						itemProp.UpdateStoreItem (storeList [i]);
						obj.SetActive (true);
						obj.transform.SetParent (content);
					} else {
						GameObject newProp = Instantiate (propItemGo);
						UIPropItem itemProp = newProp.GetComponent<UIPropItem> ();
						itemProp.UpdateStoreItem (storeList [i]);
						newProp.transform.SetParent (content);
						// Only new instances get their scale reset to one; pooled rows keep
						// theirs.
						newProp.transform.localScale = UnityEngine.Vector3.one;
					}
						
				}
			}
		}
		// Rows are rewired after each refill, since pooled rows keep the delegates from their last
		// use.
		SetItemClickAction ();
	}

	/**
	 * 加载包裹物品
	 **/
	private void LoadPackageItem (List<PropInfo> list)
	{
		//1 处理content下得条目移到objectpool中
		int childCount = content.childCount;
		if (childCount != 0) {
			for (int i = 0; i < childCount; i++) {
				Transform trans = content.GetChild (0);
				if (trans != null) {
					trans.gameObject.SetActive (false);
				}
				//首节点将要移出转义节点位置就变化所以只用0
				content.GetChild (0).SetParent (objectPool);
			}
		}

		if (list != null) {
			int deltaCount = list.Count;
			int poolCount = objectPool.childCount;
			//池子中的剩余物体足够就从池子拿取
			if (deltaCount <= poolCount) {
				for (int i = 0; i < deltaCount; i++) {
					Transform trans = objectPool.GetChild (0);
					trans.gameObject.SetActive (true);
					trans.SetParent (content);
					UIPropItem itemProp = content.GetChild (i).GetComponent<UIPropItem> ();
					itemProp.UpdateBagItem (list [i]);
				}
			} else {
				for (int i = 0; i < deltaCount; i++) {
					if (objectPool.childCount > 0) {
						GameObject obj = objectPool.GetChild (0).gameObject;
						UIPropItem itemProp = obj.GetComponent<UIPropItem> ();
						itemProp.UpdateBagItem (list [i]);
						obj.SetActive (true);
						obj.transform.SetParent (content);
					} else {
						GameObject newProp = Instantiate (propItemGo);
						UIPropItem itemProp = newProp.GetComponent<UIPropItem> ();
						itemProp.UpdateBagItem (list [i]);
						newProp.transform.SetParent (content);
						newProp.transform.localScale = UnityEngine.Vector3.one;
					}

				}
			}
		}
		SetItemClickAction ();
	}

	private void SetItemClickAction ()
	{
		// On the bag tab only OnPackageItemClick is set and on the store tab only
		// OnStoreItemClick; on the convert tab no delegate is set.
		int itemCount = content.childCount;
		for (int i = 0; i < itemCount; i++) {
			UIPropItem itemProp = content.GetChild (i).GetComponent<UIPropItem> ();
			//将触发的属性设置为购买的方法
			if (currentPriNav == PrimaryNavType.BAG) {
				itemProp.OnPackageItemClick = delegate(PropInfo info) {
					if (OnPanckageClick != null) {
						OnPanckageClick (info);
					}
				};
			} else if (currentPriNav == PrimaryNavType.STORE) {
				itemProp.OnStoreItemClick = delegate(StoreProp storeProp) {
					if (OnStoreClick != null) {
						OnStoreClick (storeProp);
					}
				};
			}

		}

	}

	/// <summary>
	/// Linear search by id. Returns null for an unknown id: the store keeps that item without a
	/// description, and the bag leaves it out.
	/// </summary>
	public PropInfo GetPropInfo (string id)
	{
		int totalCount = propInfoList.Count;
		for (int i = 0; i < totalCount; i++) {
			if (propInfoList [i].Id == id) {
				return propInfoList [i];
			}
		}
		return null;
	}


	/**
	 * 	点击转换的时候提示暂未开通但是时机没有到不用显示
	 **/
	public void ConvertClickTip (bool show)
	{
		if (show) {
			UIAssistCanvasControl.ShowToast ("敬请期待", ToastStyle.DEFAULT);
		}
	}
}
