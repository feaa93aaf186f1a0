/*
 * Runs the third tutorial phase as a talk-driven state machine polled in Update. Lines are shown
 * through SetTalkData and advanced by mouse releases, and when a talk ends its NextFunction runs
 * once. Waiting states poll endTutorialModal or the bromide animator to know when to continue. The
 * full path is: first talk list, help modal, up to four help images, second line, bromide
 * animation, third line, a one-second pause, last talk list and EndMovieEvent. With skipModal the
 * first three parts are skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class tutrial_Controller_Phase3 : common_Controller
{

    public enum STATE
    {
        NONE,
        TALKING,
        HELP_MODAL_PLAYING,
        POP_BROMIDE,
        HELP_MODAL_BROMIDE,
        TALKING_LIST
    }

    const int PAGE_OTO_GAME_1 = 1;
    const int PAGE_OTO_GAME_2 = 2;
    const int PAGE_OTO_GAME_3 = 3;
    const int PAGE_OTO_GAME_4 = 4;

    public story_MakeCharactor charaItem1;
    public story_MakeCharactor charaItem2;
    public story_MakeFukidashi textItem;
    public tutrial_BromideAnimator bromideAnimator;

    public TutorialStoryInfo[] StoryTextItem1;
    public TutorialStoryInfo StoryTextItem2;
    public TutorialStoryInfo StoryTextItem3;
    public TutorialStoryInfo[] StoryTextItem4;

    private int nowIndex = 0;
    private TutorialStoryInfo[] StoryTextList;

    private int prevCharaID1 = 0;
    private int prevCharaID2 = 0;

    private STATE state = STATE.NONE;
    private System.Action NextFunction;
    /// <summary>
    /// Ensures a talk's continuation runs only once, even though the state stays TALKING or
    /// TALKING_LIST until that function changes it.
    /// </summary>
    private bool funcCalled = false;

    /// <summary>
    /// Set by EndTutorialEvent and polled by the two HELP_MODAL states. It is cleared before each
    /// wait so an earlier true cannot end the new wait at once.
    /// </summary>
    private bool endTutorialModal;

    private int loadImagePageId;
    private int loadImageIndex;
    private Texture2D[] textures;
    /// <summary>
    /// Size of textures; the page chain stops after page 4, so at most four images are stored.
    /// </summary>
    private int useTextureCount = 4;

    void Awake () 
    {
       state =STATE.NONE;
       Utility.NguiAddDepth(this.transform, 20);
	}
	
	public void SetActive(bool skipModal){
		Debug.Log("tutorial");
		// Reset so the first line built by MakeStoryInfo gets 0 as before_chara_id for both
		// characters.
		prevCharaID1 = 0;
		prevCharaID2 = 0;
        Debug.Log("tutorial2");
        if (skipModal == false)
        {
            SetTalkList(StoryTextItem1, MakeHelpOtoGameModal);
        }
        else
        {
            SetTalkOne(StoryTextItem2, MakeBromideAnimation);
        }
		ObjectManager.Instance.sceneCon.Header_Hide();
		ObjectManager.Instance.sceneCon.Fooder_Hide();
	}
	void Update () {
        checkEnd();

        switch (state)
        {
            case STATE.TALKING :
                if (Input.GetMouseButtonUp(0) && !funcCalled)
                {
                    NextFunction();
                    funcCalled = true;
                }
                break;

            case STATE.TALKING_LIST :
                if (Input.GetMouseButtonUp(0))
                {
                    if (nowIndex < StoryTextList.Length)
                    {
                        StoryInfo story2 = MakeStoryInfo(StoryTextList[nowIndex]);
                        SetTalkData(story2);
                        nowIndex++;
                    }
                    else if(!funcCalled)
                    {
                        NextFunction();
                        funcCalled = true;
                    }
                }
                break;

            // Each of these waits calls SetTalkOne or SetTalkList, which changes the state, so the
            // wait fires once.
            case STATE.HELP_MODAL_PLAYING :
                if (endTutorialModal)
                {
                    SetTalkOne(StoryTextItem2, MakeBromideAnimation);
                }
                break;

            case STATE.POP_BROMIDE:
                if (bromideAnimator.AllAnimateApear)
                {
                    SetTalkOne(StoryTextItem3, MakeHelpBroideModal);
                }
                break;

            case STATE.HELP_MODAL_BROMIDE:
                if (endTutorialModal)
                {
                    SetTalkList(StoryTextItem4, EndMovieEvent);
                }
                break;
        }
	}

    private void SetTalkOne(TutorialStoryInfo storyItem, System.Action nextFunk)
    {
        StoryInfo sceneStory = MakeStoryInfo(storyItem);
        SetTalkData(sceneStory);
        state = STATE.TALKING;
        funcCalled = false;
        NextFunction = nextFunk;
    }
    private void SetTalkList(TutorialStoryInfo[] storyItems, System.Action nextFunk)
    {
        nowIndex = 0;
        StoryTextList = storyItems;

        StoryInfo sceneStory = MakeStoryInfo(storyItems[nowIndex]);
        SetTalkData(sceneStory);
        nowIndex++;

        state = STATE.TALKING_LIST;
        funcCalled = false;
        NextFunction = nextFunk;
    }

    /// <summary>
    /// A chara_id of 0 hides and shrinks that character. text_type 0 (empty text) shrinks the
    /// speech bubble; otherwise the bubble is reset to full scale before being filled.
    /// </summary>
    private void SetTalkData(StoryInfo story)
    {
        if (story.chara1.chara_id == 0)
        {
            charaItem1.hideObject();
            charaItem1.GetComponent<common_ScaleTo>().ScaleTo(0.01f, 0.0001f);
        }
        else
        {
            charaItem1.setActive(story.chara1, this.gameObject);
        }

        if (story.chara2.chara_id == 0)
        {
            charaItem2.hideObject();
            charaItem2.GetComponent<common_ScaleTo>().ScaleTo(0.01f, 0.0001f);
        }
        else
        {
            charaItem2.setActive(story.chara2, this.gameObject);
        }

        if (story.text_type == 0)
        {
            textItem.GetComponent<common_ScaleTo>().ScaleTo(0.01f, 0.0001f);
        }
        else
        {
            textItem.transform.localScale = Vector3.one;
            textItem.setActive(story);
        }
    }

    /// <summary>
    /// Hides the talk view and opens the first help modal, whose callback starts loading the help
    /// images. endTutorialModal stays false until EndTutorialEvent runs, either through the image
    /// viewer's callback or directly on an empty url.
    /// </summary>
    private void MakeHelpOtoGameModal()
    {
        // おとゲーヘルプモーダル１
        state = STATE.HELP_MODAL_PLAYING;
        charaItem1.hideObject();
        charaItem2.hideObject();
        textItem.GetComponent<common_ScaleTo>().ScaleTo(0.01f, 0.0001f);
        endTutorialModal = false;

        var modal = this.InstantiateObjects("Prefabs/TutrialItems/", "TutorialModal_OtoGame", ObjectManager.Instance.MainAnchor);
        modal.GetComponent<tutrial_ModalController>().setActive(MakeHelpOtoGameModal2);
    }

    private void MakeHelpOtoGameModal2()
    {   //取得テクスチャの初期化
        loadImageIndex = 0;
        textures = new Texture2D[this.useTextureCount];

        SceneBannerInfo bannerInfo = null;
        //４枚のチュートリアル画像を受け取る。
        loadImagePageId = PAGE_OTO_GAME_1;
        bannerInfo = SceneBannerData.GetSceneBanner(ScreenID.HELP, loadImagePageId);

        if (bannerInfo != null)
        {
            if (bannerInfo.url.Length > 0)
            {
                getImageData("Images/Various/", bannerInfo.url, bannerInfo.version_id);
            }
            else
            {
                EndTutorialEvent();
            }
        }
    }

    /// <summary>
    /// Stores the image, then requests the next page: 1 to 2, 2 to 3, 3 to 4. After page 4 no case
    /// matches, bannerInfo stays null, and the viewer opens with the collected textures. A missing
    /// page also opens the viewer early with the later slots null, while an empty url ends the wait
    /// with no viewer.
    /// </summary>
    public override void setImageData(Texture2D img)
    {
        textures[this.loadImageIndex] = img;
        this.loadImageIndex++;
        
        SceneBannerInfo bannerInfo = null;
        switch(loadImagePageId)
        {
            case PAGE_OTO_GAME_1:
                loadImagePageId = PAGE_OTO_GAME_2;
                bannerInfo = SceneBannerData.GetSceneBanner(ScreenID.HELP, loadImagePageId);
                break;
            case PAGE_OTO_GAME_2:
                loadImagePageId = PAGE_OTO_GAME_3;
                bannerInfo = SceneBannerData.GetSceneBanner(ScreenID.HELP, loadImagePageId);
                break;
            case PAGE_OTO_GAME_3:
                loadImagePageId = PAGE_OTO_GAME_4;
                bannerInfo = SceneBannerData.GetSceneBanner(ScreenID.HELP, loadImagePageId);
                break;
        }

        if (bannerInfo != null)
        {
            if (bannerInfo.url.Length > 0)
            {
                getImageData("Images/Various/", bannerInfo.url, bannerInfo.version_id);
            }
            else
            {
                EndTutorialEvent();
            }
        }
        else
        {
            GameObject MakeItem = InstantiateObjects("Prefabs/TutrialItems/", "TutorialModal_OtoTutorial", ObjectManager.Instance.MainAnchor);
            var imageViewer = MakeItem.GetComponent<ReleaseEventTutorialController>();
            imageViewer.setActive(EndTutorialEvent, textures);
        }
    }

    private void MakeBromideAnimation()
    {
        state = STATE.POP_BROMIDE;
        bromideAnimator.Play();
    }

    /// <summary>
    /// The wait is armed here and ended by the coroutine once the bromide is hidden and one second
    /// has passed.
    /// </summary>
    private void MakeHelpBroideModal()
    {
        state = STATE.HELP_MODAL_BROMIDE;
        endTutorialModal = false;
        StartCoroutine(CallBromideModal());
    }
    IEnumerator CallBromideModal()
    {
        bromideAnimator.Hide();
        yield return new WaitForSeconds(1.0f);
        EndTutorialEvent();
    }

    public void EndTutorialEvent()
    {
        endTutorialModal = true;
    }
    public void setActiveFlg(bool flg)
    {

    }

    /// <summary>
    /// An empty text gives text_type 0. Each character's previous ID goes into before_chara_id and
    /// is then updated for the next line.
    /// </summary>
    private StoryInfo MakeStoryInfo(TutorialStoryInfo tutorialStory)
    {
        StoryInfo story = new StoryInfo();
        story.text = tutorialStory.TalkText;
        story.talking_chara = (int)tutorialStory.talkingSide;
        if(story.text.Length == 0) {
            story.text_type = 0;
        }
        else {
            story.text_type = 1;
        }

        StoryChara chara1 = new StoryChara();
        chara1.chara_id = tutorialStory.charaID1;
        chara1.band_id = tutorialStory.bandID1;
        chara1.chara_mask = 0;
        chara1.before_chara_id = prevCharaID1;

        StoryChara chara2 = new StoryChara();
        chara2.chara_id = tutorialStory.charaID2;
        chara2.band_id = tutorialStory.charaID2;
        chara2.chara_mask = 0;
        chara2.before_chara_id = prevCharaID2;

        story.chara1 = chara1;
        story.chara2 = chara2;

        prevCharaID1 = chara1.chara_id;
        prevCharaID2 = chara2.chara_id;
        return story;
    }
    /// <summary>
    /// Setting NONE stops Update's polling. The header and footer are shown again before the parent
    /// is told phase 3 is done.
    /// </summary>
    public void EndMovieEvent()
    {
        state = STATE.NONE;
        ObjectManager.Instance.sceneCon.Header_Appear();
        ObjectManager.Instance.sceneCon.Fooder_Appear();
		transform.parent.GetComponent<tutrial_Controller>().endMovie_Tutorial3();
        this.onModal_Hide();
	}
}
