/*
 * Connects the store screen to the server: outgoing requests go through ServerCore.Send with a CMD
 * code, and handlers marked Subscribe with the same code take the replies and push data into the
 * IStoreView. A purchase starts at PostBuyPropCheck, which compares the locally cached diamond
 * balance with the total price before StoreBuyProp sends the request and reports the spend. The
 * shown balance is changed later, by ReceivePlayerUpdate.
 */
using System.Collections.Generic;
using MELVANIA.Net;
using MELVANIA.Event;


public class StorePresenter : BasePresenter
{
	private IStoreView view;


	public StorePresenter (IStoreView view)
	{
		this.view = view;
	}

	public override void OnStart ()
	{
		base.OnStart ();
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	/**
	 * 	更新包裹
	 **/
	private void OnUpdatePackage ()
	{
		// Reads the cached package list from GameDataManager; the message passed to
		// ReceivePlayerBag is not read.
		List<PackageProp> list = GameDataManager.GetInstance ().PackageList;
		view.UpdatePackage (list);
	}

	[Subscribe (CMD.RECEIVE_PLAYER_PACKAGE)]
	public void ReceivePlayerBag (PlayerPackageReceive receive)
	{
		OnUpdatePackage ();
	}


	public void PostOpenStore ()
	{
		ServerCore.Send (CMD.OPEN_STORE, true);
	}

	[Subscribe (CMD.OPEN_STORE)]
	public void ReceiveOpenStore (StoreMessageReceive receive)
	{
		view.UpdateStore (receive.StorePropList);
	}



	/**
	 * 	购买道具
	 **/
	private void StoreBuyProp (string id, int count, StoreProp info)
	{
		ByteBuffer buffer = ByteBuffer.AllocateObjects (id, count);
		ServerCore.Send (CMD.STORE_BUY_PROP, buffer, true);
		// This and the balance below come from local data before the server answers, giving the
		// balance expected after paying.
		long price = info.Price * count;//	实际花的钱
		long left = GameDataManager.GetInstance ().CurrentPlayer.DiamondCount - price;
		DCItem.buy (id, info.Name, count, price, "网杀币", "商城");
		DCCoin.lost ("商城购买", info.Name, price, left);
	}

	[Subscribe (CMD.STORE_BUY_PROP)]
	public void ReceiveBuyProp (CommonResponse response)
	{
		if (response.Code == CodeType.SUCCESS) {
			UIAssistCanvasControl.ShowToast ("购买成功", ToastStyle.DEFAULT);
		}
	}

	[Subscribe (CMD.RECEIVE_PLAYER_SKIN)]
	public void ReceivePlayerSkin (PlayerSkinReceive receive)
	{
	}


	public void PostPackageUseProp (string id, int count)
	{
		ByteBuffer buffer = ByteBuffer.AllocateObjects (id, count);
		ServerCore.Send (CMD.PACKAGE_USE_PROP, buffer, true);

	}

	[Subscribe (CMD.PACKAGE_USE_PROP)]
	public void ReceivePackageUseProp (CommonResponse response)
	{
	}

	/**
	 * 	玩家信息改变需要更新玩家显示信息
	 **/
	[Subscribe (CMD.RECEIVE_PLAYER_UPDATE)]
	public void ReceivePlayerUpdate (LoginResponse response)
	{
		Player player = response.Player;
		DCAccount.setLevel (player.Level);
		DCCoin.setCoinNum (player.DiamondCount, "网杀币");

		view.UpdatePlayer (player.DiamondCount);
	}

	/**
	 * 	先做检查再去购买
	 **/
	public bool PostBuyPropCheck (string id, int count, StoreProp info)
	{
		Player player = GameDataManager.GetInstance ().CurrentPlayer;
		int totalMoney = player.DiamondCount;
		// Example: Price 30 and count 2 give 60; with 50 diamonds the method returns false and
		// nothing is sent.
		int totalPrice = info.Price * count;

		if (totalMoney < totalPrice) {
			return false;
		}
		return this.PostBuyProp (id, count, info);
	}

	private bool PostBuyProp (string id, int count, StoreProp info)
	{
		this.StoreBuyProp (id, count, info);
		// True means the request was sent, not that the server accepted it; the success toast
		// comes only from ReceiveBuyProp.
		return true;
	}
}
