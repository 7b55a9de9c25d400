/*
 * Fills one chat row from a ChatMessage: head sprite from the skin id, nickname, content, and a
 * sex icon where Sex 0 picks female and any other value picks male.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChatMessageItem : MonoBehaviour {
	public Image headImage;
	public Image sexImage;
	public Text nameText;
	public Text contentText;

	public void SetChatItem(ChatMessage message){
		string path = ChoiseSkin.ChageSkinPath(message.ChoiceSkinId, SkinType.USER_HEAD);
		headImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(path);
		nameText.text = message.NickName;
		contentText.text = message.Content;
		SetText(message.Content);
		short sex = message.Sex;
		string sexPath = string.Empty;
		if (sex == 0) {
			sexPath = "Images/Menu/female";
		} else {
			sexPath = "Images/Menu/male";
		}
		sexImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(sexPath);
	}

	private void SetText(string content){
		
		// Counts bytes in the platform default encoding, not characters, so multibyte text reaches
		// 28 sooner. At or above 28, horizontal auto-size is turned off and the width is fixed at
		// 364. Below 28, the existing fitter settings are left unchanged.
		int length=System.Text.Encoding.Default.GetBytes(content).Length;
		if (length>=28) {
			ContentSizeFitter fitter=contentText.gameObject.GetComponent<ContentSizeFitter>();
			fitter.horizontalFit=ContentSizeFitter.FitMode.Unconstrained;

			RectTransform rect=contentText.gameObject.GetComponent<RectTransform>();
			rect.sizeDelta=new Vector2(364,rect.sizeDelta.y);
		}

	}
}
