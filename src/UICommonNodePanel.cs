/*
 * Shows progress through the night's role turns: each role icon spins while waiting and switches
 * to a finished image when its node arrives. Awake reads the current room type once and maps node
 * types to icon objects. InitUI then activates each mapped icon with the waiting sprite and
 * rotation on. Hide runs InitUI before hiding, so the next showing starts from waiting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICommonNodePanel : MonoBehaviour {

	//底图
	public Image bg;

	//action
	public GameObject wolfAction;
	public GameObject seerAction;
	public GameObject guardAction;
	public GameObject witchAction;

	private RoomType roomType;

	private Dictionary<BattleNodeType,GameObject> actionDict=new Dictionary<BattleNodeType,GameObject>();

	void Awake() {
		roomType=GameDataManager.GetInstance().CurrentRoom.Type;
		// Room type 12_1 uses all four roles; 9 and 9_1 drop guard; 6 and 6_1 drop witch; any
		// other type gets wolf, seer and witch. Icons left out of the map are never activated
		// here.
		if (roomType==RoomType.ROOM_TYPE_12_1) {
			this.actionDict.Add(BattleNodeType.KILL,wolfAction);
			this.actionDict.Add(BattleNodeType.SELECT,seerAction);
			this.actionDict.Add(BattleNodeType.GUARD,guardAction);
			this.actionDict.Add(BattleNodeType.POISON,witchAction);
		}else if (roomType==RoomType.ROOM_TYPE_9 || roomType==RoomType.ROOM_TYPE_9_1) {
			this.actionDict.Add(BattleNodeType.KILL,wolfAction);
			this.actionDict.Add(BattleNodeType.SELECT,seerAction);
			this.actionDict.Add(BattleNodeType.POISON,witchAction);
		}else if (roomType==RoomType.ROOM_TYPE_6||roomType==RoomType.ROOM_TYPE_6_1) {
			this.actionDict.Add(BattleNodeType.KILL,wolfAction);
			this.actionDict.Add(BattleNodeType.SELECT,seerAction);
			this.actionDict.Add(BattleNodeType.GUARD,guardAction);
		}else 
		{
			this.actionDict.Add(BattleNodeType.KILL,wolfAction);
			this.actionDict.Add(BattleNodeType.SELECT,seerAction);
            this.actionDict.Add(BattleNodeType.POISON,witchAction);
		}
		InitUI();
	}

    

	public void UpdateActionUI(BattleNode node,BattleTime time) {
		if (node!=null) {
			
			string bgPath=string.Empty;
			if (time.Night==BattleTime.DAY) {
				bgPath="Images/Room/Battle/middleBg";
			}else{
				bgPath="Images/Room/Battle/nightMiddleBg";
			}
			bg.overrideSprite=ResourcesUitls.GetInstance().LoadSprite(bgPath);


			if (actionDict!=null) {
				// A node type with no mapped icon changes only the background. Rotation is stopped
				// and reset to identity before the sprite swap, so the finished image is not left
				// tilted.
				foreach (var item in actionDict) {
					if (node.NodeAction==item.Key) {
						Image image=item.Value.GetComponentInChildren<Image>();
						UIRotateAnimation rotate=item.Value.GetComponentInChildren<UIRotateAnimation>();
						rotate.IsRotate=false;
						image.transform.localRotation=default(Quaternion);
						image.overrideSprite=ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/finishAction");
					}
				}
			}
		}
	}

	private void InitUI() {
		if (actionDict!=null) {
			foreach (var item in actionDict.Values) {
				item.SetActive(true);
				Image image=item.GetComponentInChildren<Image>();
				UIRotateAnimation rotate=item.GetComponentInChildren<UIRotateAnimation>();
				image.overrideSprite=ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/waitAction");
				rotate.IsRotate=true;
			}
		}
	}

	public void Hide() {
		InitUI();
		UIManager.Hide(gameObject);
	}
}
