/*
 * Sets a tab's label on every text in tabContents and maps known role names to a RoleType that
 * Click passes to OnClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/**
 * tab选项
 **/
public class UITab : MonoBehaviour
{
	public Text[] tabContents;
	public Action<RoleType> OnClick;

	private RoleType roleType;

	public void SetTab (int textSize, string textContent)
	{
		// A label outside the listed names leaves roleType as it was.
		switch (textContent) {
		case "狼人":
			roleType = RoleType.WEREWOLF;
			break;
		case "女巫":
			roleType = RoleType.WITCH;
			break;
		case "守卫":
			roleType = RoleType.GUARD;
			break;
		case "猎人":
			roleType = RoleType.HUNTER;
			break;
		case "预言":
			roleType = RoleType.SEER;
			break;
		case "村民":
			roleType = RoleType.CIVILIAN;
			break;
		case "白狼":
			roleType = RoleType.WHITE_WOLF;
			break;
		case "丘比":
			roleType = RoleType.CUPID;
			break;
		}
		int total = tabContents.Length;
		for (int i = 0; i < total; i++) {
			tabContents [i].fontSize = textSize;
			tabContents [i].text = textContent;
		}
	}

	public void Click ()
	{
		// Nothing happens when no OnClick is set.
		if (OnClick != null) {
			OnClick (roleType);
		}
	}
}
