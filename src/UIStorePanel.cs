/*
 * Hosts the store screen. It creates the StorePresenter that talks to the server, implements
 * IStoreView so the presenter's replies reach the middle panel and the diamond text, and wires the
 * middle panel's clicks to the buy panel and the presenter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIStorePanel : MonoBehaviour, IStoreView, IBaseExit, IBaseView
{
	public Text diamondCount;	//	钻石数量
	public UIStoreMiddlePanel storeMiddlePanel;//切换商城或者背包的控制
	public UIBuyPanel buyPanel;//购买界面

	private StorePresenter presenter;

	void Awake ()
	{
		GameBackControl.setCurrentViewInteface (this);
		presenter = new StorePresenter (this);
		presenter.OnStart ();

		// The open-store request is sent in Awake, before Start wires the click handlers.
		StoreClick (true);
	}

	// Use this for initialization
	void Start ()
	{
		//显示玩家信息
		diamondCount.text = GameDataManager.GetInstance ().CurrentPlayer.DiamondCount.ToString ();



		SetupPanel ();

	}

	void OnDestroy ()
	{
		presenter.OnDestroy ();
	}

	/**
	 * 	显示提示语句
	 **/
	public void ShowToast (string content ,ToastStyle style)
	{
		UIAssistCanvasControl.ShowToast (content, style);
	}


	public void BackClick ()
	{
		// The scene to return to is read from the "scene" PlayerPrefs key.
		int scene = PlayerPrefs.GetInt ("scene");
		GameBackControl.ClearLastPanel ();
		SceneManager.LoadScene (scene);
	}

	/**
	 * 	更新包裹
	 **/
	public void UpdatePackage (List<PackageProp> packageList)
	{
		storeMiddlePanel.UpdatePackageData (packageList);
	}

	public void UpdateStore (List<StoreProp> storeList)
	{
		storeMiddlePanel.UpdateStoreData (storeList);
	}

	private void SetupPanel ()
	{
		storeMiddlePanel.OnPanckageClick = delegate(PropInfo propInfo) {
			if (propInfo != null) {
				// Bag clicks always use one of the item.
				presenter.PostPackageUseProp (propInfo.Id, 1);
			}
		};

		//点击item来确认购买内容
		storeMiddlePanel.OnStoreClick = delegate(StoreProp storeProp) {
			if (storeProp != null) {
				UIManager.Show (buyPanel.gameObject);
			}

			buyPanel.GetBuyPropInfo (storeProp);
		};

		//套用模式发送请求
		buyPanel.OnBuyClick = delegate(string id, int count, StoreProp storeProp) {
			// A false result means the cached balance was too low and nothing was sent.
			if (!presenter.PostBuyPropCheck (id, count, storeProp)) {
				UIAssistCanvasControl.ShowToast ("钻石余额不足,请充值", ToastStyle.DEFAULT);
			}
			// The buy panel's own EnsureClick also closes it after this callback.
			buyPanel.Close ();
		};
	}

	/**
	 * 	点击页面的时候才会发送请求来获取商店列表，包裹列表是添加时发送
	 **/
	public void StoreClick (bool open)
	{
		if (open) {
			presenter.PostOpenStore ();
		}
	}

	public void PayClick ()
	{
		UIAssistCanvasControl.ShowPay ();
	}

	/**
	 * 	购买成功时更新玩家信息
	 **/
	public void UpdatePlayer (int count)
	{
		diamondCount.text = count.ToString ();
	}

	public void Exit ()
	{
		BackClick ();
	}
}
