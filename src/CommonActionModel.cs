/*
 * A plain data holder that UIActionPanel fills and UICommonActionPanel draws. It carries sprite
 * paths for the background, the main image and two buttons, plus a description, the two click
 * callbacks, a button-hide mode and the speaker-number badge. Every shorter constructor chains
 * down to the ten-argument one and fills what it omits with null. The hide mode defaults to 1, so
 * only callers of the full constructor can set hide mode 0 or the badge fields. BtnHideStatus is
 * the only member with a setter.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CommonActionModel {
	private string bgPath;
	private string imgPath;
	private string desc;
	private string leftPath;
	private string rightPath;

	private Action leftAction;
	private Action rightAction;
	/// <summary>
	/// UICommonActionPanel.HideBtns reads this value: 0 hides only the button that was clicked, and
	/// any other value hides both buttons.
	/// </summary>
	private int btnHideStatus;//控制button 的显示


	private string speakNoBg;
	private string speakNo;

	public CommonActionModel(string bgPath, string imgPath, string desc, string leftPath, string rightPath, Action leftAction, Action rightAction ,int hide, string speakNoBg, string speakNo) {
		this.bgPath = bgPath;
		this.imgPath = imgPath;
		this.desc = desc;
		this.leftPath = leftPath;
		this.rightPath = rightPath;
        this.leftAction = leftAction;
        this.rightAction = rightAction;
		this.btnHideStatus = hide;
		this.speakNoBg = speakNoBg;
		this.speakNo = speakNo;
	}

	/// <summary>
	/// Passes hide mode 1 and null badge fields. As a result, a model built through any constructor
	/// but the full one has both buttons hidden together by HideBtns and shows no speaker number.
	/// </summary>
	public CommonActionModel(string bgPath, string imgPath, string desc, string leftPath, string rightPath, Action leftAction, Action rightAction) :
		this(bgPath, imgPath, desc, leftPath, rightPath, leftAction, rightAction,1,null,null)
	{ }

	public CommonActionModel(string imgPath, string desc, string leftPath, string rightPath, Action leftAction, Action rightAction) :
		this(null, imgPath, desc, leftPath, rightPath, leftAction, rightAction)
	{ }

	public CommonActionModel(string bgPath, string imgPath, string desc) :
		this(bgPath, imgPath, desc, null, null, null, null)
	{ }

	public CommonActionModel(string bgPath, string imgPath, string desc, string leftPath,Action leftAction) :
		this(bgPath, imgPath, desc, leftPath, null, leftAction, null)
	{ }

	/// <summary>
	/// Chains through the five-argument overload with a null background. For example, (img, desc,
	/// left, act) ends as bgPath null, rightPath null, rightAction null and hide mode 1.
	/// </summary>
	public CommonActionModel(string imgPath, string desc, string leftPath,Action leftAction) :
		this(null, imgPath, desc, leftPath, leftAction)
	{ }

	public CommonActionModel(string imgPath, string desc) :
		this(imgPath, desc, null, null, null, null)
	{ }


	public string BgPath {
		get {
			return bgPath;
		}
	}

	public string ImgPath {
		get {
			return imgPath;
		}
	}

	public string Desc {
		get {
			return desc;
		}
	}

	public string LeftPath {
		get {
			return leftPath;
		}
	}

	public string RightPath {
		get {
			return rightPath;
		}
	}

	public Action LeftAction {
		get {
			return leftAction;
		}
	}

	public Action RightAction {
		get {
			return rightAction;
		}
	}

	public int BtnHideStatus {
		get {
			return btnHideStatus;
		}

		set {
			btnHideStatus = value;
		}
	}

	public string SpeakNoBg {
		get {
			return speakNoBg;
		}
	}

	public string SpeakNo {
		get {
			return speakNo;
		}
	}
}
