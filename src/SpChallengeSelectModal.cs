/*
 * Offers the score challenge after a result. SetActive shows the current points and the rate
 * sprite, then either shows a tutorial image first or opens the choice modal directly, depending
 * on a per-event PlayerPrefs key. OK or Cancel stores the choice in the sequencer's shared info
 * and posts it to the server. On success the object is hidden; declining first fetches the
 * player's ranking and writes it into the event type info, while accepting advances the sequencer
 * at once. A failed post goes to missedUpdate.
 */
using UnityEngine;

public class SpChallengeSelectModal : common_Controller 
{
	/// <summary>
	/// チュートリアル
	/// </summary>
	[SerializeField] public GameObject objectTutorial;
	[SerializeField] public UITexture textureTutorial;
	private static readonly string TUTORIAL_IMAGE_NAME = "tutorial_doubleUp_challenge.png";

	///	<summary>
	///	モーダル本体
	///	</summary>
	[SerializeField] public GameObject objectModal;

	///	<summary>
	///	獲得ポイントのラベル
	///	</summary>
	[SerializeField] public UILabel labelGetPoint;

	/// <summary>
	/// 倍率画像が表示されるスプライト
	/// </summary>
	[SerializeField] public UISprite spriteRate;
	
	[SerializeField] public AudioClip openModalSe;


	///	<summary>
	///	シーン進行
	///	</summary>
	private SpChallengeSequencer sceneSequencer = null;

	///	<summary>
	///	押下済み制止フラグ
	///	</summary>
	private bool isButtonPushOnce = false;

	////	<summary>
	///	result_event_info予約
	///	</summary>
	private ResultEventInfo resultEventInfo;

	private GameObject getMyRank = null;

	///	<summary>
	///	表示開始
	///	</summary>
	public void SetActive (SpChallengeSequencer in_sceneSequencer)
	{
		sceneSequencer = in_sceneSequencer;
		isButtonPushOnce = false;
		resultEventInfo = sceneSequencer.commonInfo.resultEventInfo;
		labelGetPoint.text = "現在の獲得 : " + resultEventInfo.scoreItems.playScpre + "pt";
		int rate = sceneSequencer.commonInfo.resultEventInfo.challengeRate;
		// Sprite names are the rate followed by "bai", e.g. rate 3 selects "3bai".
		spriteRate.spriteName  = rate + "bai";	//倍率に合わせたスプライトを表示

		bool isDisplayTutorial = true;
		int saveEventID = SelectStageData.event_id;
		const string TUTORIAL_STORE_NAME = "T_EVENT2_";
		string storeKey = TUTORIAL_STORE_NAME + saveEventID;
		// The tutorial is skipped only if key T_EVENT2_<event id> exists and holds that same id,
		// e.g. event 12 needs T_EVENT2_12 = 12, which OnTutorialOkButton writes.
		if(PlayerPrefs.HasKey(storeKey))
		{
			int storeValue = PlayerPrefs.GetInt(storeKey);
			if(storeValue == SelectStageData.event_id)
			{
				isDisplayTutorial = false;
			}				
		}

		gameObject.SetActive(true);
		if(isDisplayTutorial)
		{
			string filePath = EventBannerInfo.GetFilePath(SelectStageData.event_id);
			getImageData(filePath, TUTORIAL_IMAGE_NAME, SelectStageData.version_id);

			// In this branch the choice modal opens later, from OnTutorialOkButton, which plays
			// openModalSe again through OpenChallengeModal.
			playSE(openModalSe);
			objectTutorial.SetActive(true);
		}	
		else
		{
			OpenChallengeModal();
		}
	}

	private void OpenChallengeModal()
	{
		playSE(openModalSe);
		objectModal.SetActive(true);
		onModal_Appear();
	}

	private void ChoiceSpChallenge()
	{
		// 選択肢のフラグをセットする チャレンジする:2 しない:1
		int choice_flag = sceneSequencer.commonInfo.isChallenge ? 2 : 1;

		// パラメータ準備
		ConnectContainer send = new ConnectContainer();
		// The path uses the event type padded to two digits, e.g. type 3 gives EventType03.
		send.url = "http://game-server.example/1/" + string.Format("EventType{0:D2}/choiceSpChallenge", SelectStageData.event_type);
		send.key_value.Add("user_id", UserData.id.ToString());
		send.key_value.Add("event_id", SelectStageData.event_id.ToString());
		send.key_value.Add("choice_flag", choice_flag.ToString());

		// Success continues in SuccessChoiceSpChallenge, and failure is handed to the base error
		// handler through MissedUpdate.
		send.SuccessedCallBack = (object json) => {SuccessChoiceSpChallenge(json);};
		send.MissedCallBack = (object json) => {MissedUpdate (json);};

		updData(send);
	}

	public override void setImageData(Texture2D img) 
	{
		textureTutorial.mainTexture = img;
		textureTutorial.MakePixelPerfect();
	}

	private void OnTutorialOkButton()
	{
		// The tutorial shrinks from its current scale to zero over 0.2 seconds; the tween is
		// disabled and reset first so it restarts from the new from value.
		TweenScale tween = objectTutorial.GetComponent<TweenScale>();
		if(tween != null)
		{
			tween.enabled = false;
			tween.animationCurve =  new AnimationCurve(new Keyframe(0, 0, 0, 1),new Keyframe(1, 1, 1, 0));
			tween.from = objectTutorial.transform.localScale;
			tween.to = Vector3.zero;
			tween.duration = 0.2f;
			tween.Reset();
			tween.enabled = true;
		}

		int saveEventID = SelectStageData.event_id;
		const string TUTORIAL_STORE_NAME = "T_EVENT2_";
		string storeKey = TUTORIAL_STORE_NAME + saveEventID;
		// Saving the event id under its own key makes later SetActive calls for this event skip
		// the tutorial.
		PlayerPrefs.SetInt(storeKey,saveEventID);
		PlayerPrefs.Save();

		OpenChallengeModal();
	}

	///	<summary>
	///	OKボタン押下時
	///	</summary>
	private void OnOkButton()
	{
		// Only the first OK or Cancel after SetActive gets through, so the choice is posted once.
		if(!isButtonPushOnce)
		{
			isButtonPushOnce = true;
			onModal_Hide();
			endFlg = false;

			sceneSequencer.commonInfo.isChallenge = true;
			ChoiceSpChallenge();
		}
	}

	///	<summary>
	///	キャンセルボタン押下時
	///	</summary>
	private void OnCancelButton()
	{
		if(!isButtonPushOnce)
		{
			isButtonPushOnce = true;
			onModal_Hide();
			endFlg = false;

			sceneSequencer.commonInfo.isChallenge = false;
			ChoiceSpChallenge();
		}
	}

	private void OnGetMyRank(int in_myRank, int in_myScore)
	{
		// ユーザー情報に取得したランキングを反映
		EventTypeInfo info = null;
		// If the event info has no entry for the current type, the rank is discarded, but the
		// scene still advances below.
		if (SelectStageData.eventInfo.event_types.ContainsKey (SelectStageData.event_type)) {
			info = SelectStageData.eventInfo.event_types [SelectStageData.event_type];
		}

		if(info != null)
		{
			info.user_rank = in_myRank;
			info.user_score = in_myScore;
			info.SetNextRewardPoint();
		}

		//ランキングの取得完了が非同期で行われるため、完了後にゲームオブジェクトを破棄して情報を読み込めるようにする
		if(getMyRank != null)
		{
			Utility.DestroyObj(getMyRank);
		}

		sceneSequencer.NextScene();
	}

	///	<summary>
	///	通信時：成功時
	///	</summary>
	private void SuccessChoiceSpChallenge(object i_json)
	{
		gameObject.SetActive(false);

		// SPチャレンジ選択（YESorNo）
		if(!sceneSequencer.commonInfo.isChallenge)
		{
			// A temporary GameObject hosts the ranking request; OnGetMyRank destroys it when the
			// rank arrives.
			getMyRank = new GameObject();
			GetEventRanking getRank = getMyRank.AddComponent<GetEventRanking>();
			getRank.GetEventMyRanking(SelectStageData.event_id, SelectStageData.event_type, OnGetMyRank);
		}
		else
		{
			sceneSequencer.NextScene();
		}
	}

	///	<summary>
	///	通信時：エラー時
	///	</summary>
	private void MissedUpdate(object i_json)
	{
		missedUpdate (i_json);
	}
}
