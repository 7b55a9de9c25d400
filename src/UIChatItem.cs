/*
 * Shows a chat line with text and background fully opaque for 2.5 seconds, fades both to
 * transparent over 0.5 seconds with DOTween, then deactivates the object; isHide stays false from
 * SetItem until Hide runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIChatItem : MonoBehaviour {
	#region public property

	public Text content;

	public Image bg;

	#endregion

	#region private property

	private Color textColor;

	#endregion

	#region system method

	#endregion

	#region public method

	public bool isHide = true;

	public void SetItem(string content) {
		this.textColor = this.content.color;
		this.content.color = new Color (textColor.r, textColor.g, textColor.b, 1.0f);
		this.bg.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		this.content.text = content;
		this.isHide = false;
		// Invoke looks methods up by name, so renaming Animation or Hide silently stops the chain.
		this.Invoke ("Animation", 2.5f);
	}

	#endregion

	#region private method

	void Animation() {
		this.content.DOColor (new Color (textColor.r, textColor.g, textColor.b, 0.0f), 0.5f);
		this.bg.DOColor (new Color (1.0f, 1.0f, 1.0f, 0.0f), 0.5f);
		this.Invoke ("Hide", 0.5f);
	}

	void Hide() {
		this.gameObject.SetActive (false);
		this.isHide = true;
	}

	#endregion

}
