/*
 * Builds the text of a check-in completion modal from a list of present items, and on close hides
 * the modal, reactivates the sibling "511_NewsDetail" object and hides that object's modal.
 */
using System;

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewsDetailComplete : common_Controller {

	/// <summary>
	/// お知らせ名説明テキスト
	/// </summary>
	public UILabel NewsNameText;

	/// <summary>
	/// お知らせ説明テキスト
	/// </summary>
	public UILabel NewsDetailText;

	public GameObject bannarAppear;

	public GameObject[] NewsDetailDraggable;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void setActive(List<object> presentMasterDataList){

		this.androidCallback = EraseNewsDetailComplete;

		//テキスト生成処理
		this.onModal_Appear(false);

		String returnText = "チェックインしてくれてありがとう。" + System.Environment.NewLine +System.Environment.NewLine;
		// When the list is null, only the thank-you line is shown, without the present box prompt.
		if (presentMasterDataList != null){

			// Each element must be a Dictionary holding "item_name" and "item_count", or the cast
			// or key lookup throws; for example, "Gem" and 3 give "・Gem X 3" followed by a blank
			// line.
			foreach(Dictionary<string,object> newPersentMasterDataInfo in presentMasterDataList){
				returnText += "・"+Utility.changeStringItem(newPersentMasterDataInfo["item_name"]);
				returnText += " X "+Utility.changeIntItem(newPersentMasterDataInfo["item_count"]).ToString() + System.Environment.NewLine + System.Environment.NewLine;
			}

			returnText += "プレゼントボックスから受け取ってね。";

		}
		
		this.NewsDetailText.text = returnText;
	}

	public void EraseNewsDetailComplete(){
		this.onModal_Hide();
		// If the parent has no child named "511_NewsDetail", Find returns null and this line
		// throws.
		GameObject prefabObj = this.gameObject.transform.parent.Find("511_NewsDetail").gameObject;
		prefabObj.SetActive(true);
		NewsDetailManager nc = prefabObj.GetComponent<NewsDetailManager>();
		nc.onModal_Hide();
	}
}
