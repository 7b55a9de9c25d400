/*
 * Draws a CommonActionModel into the middle prompt and routes button clicks to the model's
 * callbacks. UpdateUI replaces the model and resets click tracking. LeftClick and RightClick
 * record which side was pressed, and HideBtns later combines that record with the model's hide
 * mode. A null model clears every image and text and makes clicks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICommonActionPanel : MonoBehaviour {


	public Image bgImage;
	public Image actionImage;
	public Text descText;
	public Text countdownText;
	public Image leftBtn;
	public Image rightBtn;

	public Image speakNoBgImage;
	public Text speakNoText;


	private CommonActionModel model;
	/// <summary>
	/// -1 until a button of the current model is clicked; 0 records left and 1 records right for HideBtns.
	/// </summary>
	private int clickCache=-1;

	public void UpdateUI(CommonActionModel model) {
		this.model=model;
		// The reset keeps a click made on the previous model from steering HideBtns for the new
		// one.
		clickCache=-1;
		if (model!=null) {
			ResourcesUIUtils.SetSprite(bgImage,ResourcesUitls.GetInstance().LoadSprite(model.BgPath));
			ResourcesUIUtils.SetSprite(actionImage,ResourcesUitls.GetInstance().LoadSprite(model.ImgPath));
			ResourcesUIUtils.SetText(descText,model.Desc);
			ResourcesUIUtils.SetSprite(leftBtn,ResourcesUitls.GetInstance().LoadSprite(model.LeftPath));
			ResourcesUIUtils.SetSprite(rightBtn,ResourcesUitls.GetInstance().LoadSprite(model.RightPath));

			ResourcesUIUtils.SetSprite(speakNoBgImage,ResourcesUitls.GetInstance().LoadSprite(model.SpeakNoBg));
			ResourcesUIUtils.SetText(speakNoText,model.SpeakNo);
		}else {
			ResourcesUIUtils.SetSprite(bgImage,null);
			ResourcesUIUtils.SetSprite(actionImage,null);
			ResourcesUIUtils.SetText(descText,null);
			ResourcesUIUtils.SetSprite(leftBtn,null);
			ResourcesUIUtils.SetSprite(rightBtn,null);

			ResourcesUIUtils.SetSprite(speakNoBgImage,null);
			ResourcesUIUtils.SetText(speakNoText,null);
		}
	}

	public void LeftClick() {
		// The click is recorded even when there is no left callback, so HideBtns still knows which
		// side was pressed.
		clickCache=0;
		if (model!=null&&model.LeftAction!=null) {
			model.LeftAction();
		}
	}

	public void RightClick() {
		clickCache=1;
		if (model!=null&&model.RightAction!=null) {
			model.RightAction();
		}
	}

	public void HideBtns() {
		if (model!=null) {
			// Hide mode 0 hides only the clicked button. With no recorded click (-1), the else
			// branch hides the right button. Any other mode hides both, and with no model nothing
			// changes.
			if (model.BtnHideStatus==0) {
				if (clickCache==0) {
					leftBtn.gameObject.SetActive(false);
				}else {
					rightBtn.gameObject.SetActive(false);
				}
			}else {
				leftBtn.gameObject.SetActive(false);
				rightBtn.gameObject.SetActive(false);
			}
		}
	}

}
