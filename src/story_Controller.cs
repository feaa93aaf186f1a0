using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The story scene: gets a story's steps (story/index) and shows them one by one, each tap
/// (onPushNext) the next once its portraits have loaded. After the last step it asks the question
/// given, if any (OK / cancel go to the callback as true / false), tells the caller
/// "EndMovieEvent" and goes.
/// </summary>
public class story_Controller : common_Controller
{
	public story_MakeCharactor charaItem1;
	public story_MakeCharactor charaItem2;
	public story_MakeFukidashi textItem;

	GameObject callObject;
	string modalMessage;
	Action<bool> modalCallBack;
	List<StoryInfo> storyList;
	int nowIndex;
	bool activeFlg = true;

	public void SetActiveWithModal(int in_storyId, GameObject in_obj, string in_message = null, Action<bool> in_callBack = null)
	{
		callObject = in_obj;
		modalMessage = in_message;
		modalCallBack = in_callBack;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.idx_getStory;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("story_id", in_storyId);
		con.ConnectErrorCallBack = checkReTry;
		getJson(con);
	}

	/// <summary>
	/// Steps in order: "text", "talking_chara" (1 or 2), and for each character "chara1_id" /
	/// "chara1_mask", "chara2_id" / "chara2_mask" (id 0: none shown).
	/// </summary>
	public override void setJsonData(object i_json)
	{
		storyList = new List<StoryInfo>();
		StoryInfo before = new StoryInfo { chara1 = new StoryChara(), chara2 = new StoryChara() };
		foreach (object row in i_json as List<object>)
		{
			Dictionary<string, object> step = row as Dictionary<string, object>;
			StoryInfo story = new StoryInfo();
			story.text = Utility.changeStringItem(step, "text");
			story.text_type = story.text.Length == 0 ? 0 : 1;
			story.talking_chara = Utility.changeIntItem(step, "talking_chara");
			story.chara1 = MakeChara(step, "chara1", before.chara1.chara_id);
			story.chara2 = MakeChara(step, "chara2", before.chara2.chara_id);
			storyList.Add(story);
			before = story;
		}
		nowIndex = 0;
		if (storyList.Count > 0) ShowStory();
		else EndStory();
	}

	StoryChara MakeChara(Dictionary<string, object> in_step, string in_key, int in_beforeId)
	{
		StoryChara chara = new StoryChara();
		chara.chara_id = Utility.changeIntItem(in_step, in_key + "_id");
		chara.chara_mask = Utility.changeIntItem(in_step, in_key + "_mask");
		chara.before_chara_id = in_beforeId;
		return chara;
	}

	void ShowStory()
	{
		StoryInfo story = storyList[nowIndex];
		ShowChara(charaItem1, story.chara1);
		ShowChara(charaItem2, story.chara2);
		textItem.gameObject.SetActive(story.text_type != 0);
		if (story.text_type != 0) textItem.setActive(story);
	}

	void ShowChara(story_MakeCharactor in_item, StoryChara in_chara)
	{
		if (in_chara.chara_id == 0) in_item.hideObject();
		else in_item.setActive(in_chara, gameObject);
	}

	public void setActiveFlg(bool in_flg)
	{
		activeFlg = in_flg;
	}

	public void onPushNext()
	{
		if (!activeFlg || storyList == null || nowIndex >= storyList.Count) return;
		nowIndex++;
		if (nowIndex < storyList.Count) ShowStory();
		else EndStory();
	}

	void EndStory()
	{
		if (string.IsNullOrEmpty(modalMessage)) EndMovie(true);
		else popOKCancelWindow(modalMessage);
	}

	public override void recvOK_Message()
	{
		EndMovie(true);
	}

	public override void recvNG_Message()
	{
		EndMovie(false);
	}

	void EndMovie(bool in_ok)
	{
		callObject.SendMessage("EndMovieEvent", SendMessageOptions.DontRequireReceiver);
		if (modalCallBack != null) modalCallBack(in_ok);
		Destroy(gameObject);
	}
}
