/*
 * Lays out twelve seat items around the border of a 4 by 4 grid, keeps their local positions in
 * seatV3, and draws room effects at those positions: gift animations through a lazily created
 * GiftController and chat bubbles from a pool of UIChatItem objects. Seat numbers run from 1 to 12
 * and index both seatItems and seatV3 as number minus one, so both lists must hold all twelve
 * entries, which Awake fills, before any update or effect call.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UISeatPanel : MonoBehaviour
{
	public Action<Seat> OnItemClick;


	// Seat item列表
	private List<UISeatItem> seatItems = new List<UISeatItem>();
	/// <summary>
	/// Local position of each seat, in seat order, used as start and end points for gifts and as
	/// chat bubble anchors.
	/// </summary>
	private List<Vector3> seatV3 = new List<Vector3>();

	private const int MAX_SEAT_COUNT = 12;


	// 聊天lable预制体
	private GameObject chatPrefab;
	/// <summary>
	/// Bubbles whose isHide is set are reused before new ones are made.
	/// </summary>
	private List<UIChatItem> chatItems = new List<UIChatItem>();

	private GiftController giftController;

	void Awake()
	{
		Dictionary<int, int> seatConvert = BuildSeatConvert();
		BuildSeatItem(seatConvert);
	}

	/// <summary>
	/// Maps seat number to grid cell so the seats go clockwise around the edge: 1 to 4 along the
	/// top row (cells 0 to 3), 5 to 7 down the right column (7, 11, 15), 8 to 10 right to left
	/// along the bottom (14, 13, 12), and 11 to 12 up the left column (8, 4).
	/// </summary>
	static Dictionary<int, int> BuildSeatConvert ()
	{
		Dictionary<int, int> seatConvert = new Dictionary<int, int> ();

		seatConvert.Add (1, 0);
		seatConvert.Add (2, 1);
		seatConvert.Add (3, 2);
		seatConvert.Add (4, 3);
		seatConvert.Add (5, 7);
		seatConvert.Add (6, 11);
		seatConvert.Add (7, 15);
		seatConvert.Add (8, 14);
		seatConvert.Add (9, 13);
		seatConvert.Add (10, 12);
		seatConvert.Add (11, 8);
		seatConvert.Add (12, 4);
		return seatConvert;
	}


	private void BuildSeatItem (Dictionary<int, int> seatConvert)
	{
		GameObject seatItemPrefab = ResourcesUitls.GetInstance ().LoadGameObject ("Prefab/Room/seatItem");
		RectTransform trans = seatItemPrefab.GetComponent<RectTransform> ();
		float width = trans.rect.width;
		float height = trans.rect.height;

		Vector2 localScale = transform.localScale;
		// Positions are built for all 16 cells, but only the 12 border cells are used.
		Dictionary<int, SeatVector2> totalLayout = BuildSeatLayoutCount (4, 16, width, height);
		for (int i = 1; i <= MAX_SEAT_COUNT; i++) {
			int turnNo = seatConvert [i];
			SeatVector2 seatVector2 = totalLayout [turnNo];
			GameObject seatObj = Instantiate (seatItemPrefab);
			Transform seatTrans = seatObj.transform;
			seatTrans.SetParent (transform);
			seatTrans.localPosition = new Vector3 (seatVector2.X, seatVector2.Y);
			seatV3.Add (seatTrans.localPosition);
			seatTrans.localScale = localScale;
			UISeatItem seatItem = seatObj.GetComponent<UISeatItem> ();
			seatItem.OnClick = delegate(Seat seat) {
				if (OnItemClick != null) {
					// Forwards the click only when the seat number falls in 1 to seatItems.Count.
					int index = seat.No - 1;
					if (index >= 0 && index <= seatItems.Count - 1) {
						OnItemClick (seat);
					}
				}
			};
			seatItems.Add (seatItem);
		}
	}

	private Dictionary<int, SeatVector2> BuildSeatLayoutCount (int column, int total, float width, float heigth)
	{
		//  座位布置
		Dictionary<int, SeatVector2> seatLayout = new Dictionary<int, SeatVector2> ();
		for (int i = 0; i < total; i++) {
			// Example: cell 7 gives column 3 and row 1, so X is 3 widths and Y is one height down.
			int x = i % column;	//	余数用来确定列数
			int y = i / column;	//	除数
			SeatVector2 v2 = new SeatVector2 ();
			v2.X = width * x;
			v2.Y = heigth * -y;
			seatLayout.Add (i, v2);
		}
		return seatLayout;
	}


	/**
	 * 加载已经有的座位信息
	 **/
	public void FirstLoadRoomData (Dictionary<int, Seat> seatDict)
	{
		for (int i = 1; i <= MAX_SEAT_COUNT; i++) {
			UISeatItem seatItem = seatItems [i - 1];
			// Seat numbers missing from the dictionary clear their item by passing null.
			if (seatDict.ContainsKey (i)) {
				Seat seat = seatDict [i];
				seatItem.UpdateSeat (seat);
			} else {
				seatItem.UpdateSeat (null);
			}
		}
	}





	/**
	 * 	UpdateSeat 一次更新一个
	 **/
	public void UpdateSeat (Seat seat)
	{
		// Null is ignored; seat.No must be 1 to 12 or the list index throws.
		if (seat != null) {
			int index = seat.No;
			UISeatItem seatItem = seatItems [index - 1];
			seatItem.UpdateSeat (seat);
		}



	}



	public void MoveAndPlayEffect (int from,int to,string id)
	{
		if (giftController == null) {
			giftController = new GiftController (this);
		}
		// Seat 0 on either end skips the animation.
		if (to != 0 && from != 0) {
			Vector3 fromV3 = seatV3 [from - 1];
			Vector3 toV3 = seatV3 [to - 1];
			string animPath = "Images/Room/Gift/gift_" + id + "_";
			string iconPath = "Images/Store/Icon/icon_" + id;
			giftController.MoveAndPlayEffect (animPath, UIGiveGiftPanel.IDToCount (id), fromV3, toV3, iconPath);
		}
	}



	public void PlayEffect (int from,int to,string id)
	{
		if (giftController == null) {
			giftController = new GiftController (this);
		}
		string animPath = "Images/Room/Gift/gift_" + id + "_";
		// Negates the panel's offset, which is the parent's origin in this panel's space when the
		// panel is unscaled and unrotated.
		Vector3 toV3 = new Vector3 (-this.transform.localPosition.x, -this.transform.localPosition.y, 0f);
		giftController.PlayEffect (animPath, UIGiveGiftPanel.IDToCount (id), toV3, true, null, null);
	}

	/**
	 * 	聊天气泡
	 * */
	public void SetChatBubble (int seatNo, string message)
	{
		// Seat 0 or an empty message shows nothing.
		if (seatNo != 0 && !string.IsNullOrEmpty (message)) {
			Vector3 noV3 = seatV3 [seatNo - 1];
			GetChatItem (noV3, message);
		}
	}

	public UIChatItem GetChatItem (Vector3 noV3, string message)
	{
		if (chatPrefab == null) {
			chatPrefab = ResourcesUitls.GetInstance ().LoadGameObject ("Prefab/Room/UIChatItem");
		}
		if (chatItems != null) {
			for (int i = 0, count = chatItems.Count; i < count; i++) {
				if (chatItems [i].isHide) {
					Transform objTrans = chatItems [i].gameObject.transform;
					objTrans.localPosition = noV3;
					chatItems [i].SetItem (message);
					chatItems [i].gameObject.SetActive (true);
					return chatItems [i];
				}
			}
			GameObject newItem = Instantiate (chatPrefab);
			UIChatItem item = newItem.GetComponent<UIChatItem> ();
			item.SetItem (message);
			Transform trans = newItem.transform;
			trans.SetParent (this.transform);
			trans.localPosition = noV3;
			trans.localScale = UnityEngine.Vector3.one;
			chatItems.Add (item);
			return item;
		}
		GameObject newItem1 = Instantiate (chatPrefab);
		UIChatItem item1 = newItem1.GetComponent<UIChatItem> ();
		item1.SetItem (message);
		Transform trans1 = newItem1.transform;
		trans1.SetParent (this.transform);
		trans1.localPosition = noV3;
		trans1.localScale = UnityEngine.Vector3.one;
		chatItems.Add (item1);
		return item1;
	}
}

public class SeatVector2
{
	public float X;
	public float Y;
}
