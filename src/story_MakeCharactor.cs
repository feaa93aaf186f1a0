using UnityEngine;

/// <summary>
/// One character of a story step: its portrait (Images/CharaStory/), black while masked. While a new
/// portrait loads, the caller is told setActiveFlg(false), and setActiveFlg(true) once it shows.
/// </summary>
public class story_MakeCharactor : common_Controller
{
	public UITexture charaTexture;

	GameObject callObject;

	public void setActive(StoryChara in_chara, GameObject in_obj)
	{
		callObject = in_obj;
		transform.localScale = Vector3.one;
		charaTexture.gameObject.SetActive(true);
		charaTexture.color = in_chara.chara_mask == 0 ? Color.white : Color.black;
		if (in_chara.chara_id == in_chara.before_chara_id && charaTexture.mainTexture != null) return;
		callObject.SendMessage("setActiveFlg", false, SendMessageOptions.DontRequireReceiver);
		getImageData(StoryChara.image_path, in_chara.getImageName());
	}

	public override void setImageData(Texture2D img)
	{
		charaTexture.mainTexture = img;
		callObject.SendMessage("setActiveFlg", true, SendMessageOptions.DontRequireReceiver);
	}

	public void hideObject()
	{
		charaTexture.gameObject.SetActive(false);
	}
}
