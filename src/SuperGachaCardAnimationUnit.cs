/*
 * Animates one gacha card through three steps. It starts in NONE, moves to a looping wait
 * animation through WaitAnimation, then to a one-shot open animation through OpenAnimation, which
 * first reports to the start callback. FinishAnimation marks the card ended and reports to the
 * finish callback. Tapping a waiting card opens it, and tapping an ended card opens a result modal
 * for it. All taps are ignored while any modal is open.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

public class SuperGachaCardAnimationUnit : common_Controller, IPointerDownHandler
{
    [SerializeField] Animation animation;

    [SerializeField] AnimationClip animationClipWait;

    [SerializeField] AnimationClip animationClipOpen;

    [SerializeField] SpriteRenderer sprCardBg;

    [SerializeField] SpriteRenderer sprCard;

    [SerializeField] GameObject objWait;

    [SerializeField] GameObject objOpen;
    
    [SerializeField] SuperGachaNewIconAnimation animationNew;

    [SerializeField] AudioClip seTapUR;

    [SerializeField] AudioClip seTapNormal;

    enum STEP
    {
        NONE,

        WAIT_ANIMATION,

        OPEN_ANIMATION
    }

    /// <summary>
    /// Starts as NONE, the enum's default; only WaitAnimation sets WAIT_ANIMATION and only
    /// OpenAnimation sets OPEN_ANIMATION.
    /// </summary>
    STEP step;

    int index;

    public static readonly string PREFAB_SUPER_GACHA_CARD_ANIMATION_UNIT = "SuperGachaCardAnimationUnit";

    GetCardInfo getCard;

    Action<int, SuperGachaCardAnimationUnit> callbackStart;

    Action<int,SuperGachaCardAnimationUnit> callbackFinish;

    /// <summary>
    /// Set while this card's detail modal is open so repeated taps do not open another; CloseModal
    /// clears it.
    /// </summary>
    bool isOpenDetailModal;

    public bool isAnimEnd { get; private set; }

    public bool isPlaying { get; private set; }

    /// <summary>
    /// Marks an already-revealed card as ended at once; callbackFinish stays unset unless Init ran
    /// first.
    /// </summary>
    public void InitSingleGacha(GetCardInfo getCard)
    {
        this.getCard = getCard;

        FinishAnimation();
    }

    public void Init(int index, GetCardInfo getCard, Sprite sprCardBg, Sprite sprCard, Action<int, SuperGachaCardAnimationUnit> callbackStart, Action<int, SuperGachaCardAnimationUnit> callbackFinish)
    {
        this.index = index;

        this.getCard = getCard;

        isAnimEnd = false;

        this.sprCardBg.sprite = sprCardBg;

        this.sprCard.sprite = sprCard;

        this.callbackStart = callbackStart;

        this.callbackFinish = callbackFinish;

        // Keeps the animation running even when its renderers are off-screen.
        animation.cullingType = AnimationCullingType.AlwaysAnimate;
    }

    public void WaitAnimation()
    {
        // Only a card still in NONE can enter the wait loop, so repeated calls do nothing.
        if (step.Equals(STEP.NONE) == false)
        {
            return;
        }

        this.step = STEP.WAIT_ANIMATION;

        this.objWait.SetActive(true);

        this.objOpen.SetActive(false);

        this.animation.wrapMode = WrapMode.Loop;

        this.animation.Play(this.animationClipWait.name);
    }

    public void OpenAnimation()
    {
        // Opens only from the wait step, and only once.
        if (step.Equals(STEP.WAIT_ANIMATION) == false || isPlaying || isAnimEnd)
        {
            return;
        }

        this.callbackStart(this.index, this);

        this.isPlaying = true;

        this.step = STEP.OPEN_ANIMATION;

        this.objWait.SetActive(false);

        this.objOpen.SetActive(true);

        this.animation.wrapMode = WrapMode.Once;

        this.animation.Play(this.animationClipOpen.name);
    }

    /// <summary>
    /// AnimationLogicの関数
    /// </summary>
    public void StartAnimationNewIcon()
    {
        this.animationNew.gameObject.SetActive(getCard.newFlg);

        if (getCard.newFlg)
        {
            this.animationNew.StartAnimationNewIcon();
        }
    }

    public void FinishAnimation()
    {
        this.isAnimEnd = true;

        if (this.callbackFinish != null)
        {
            this.callbackFinish(index, this);
        }
    }

    /// <summary>
    /// AnimationLogicの関数
    /// </summary>
    public void ActivateObjectCard()
    {
        this.sprCard.gameObject.SetActive(true);
    }

    public void OnPointerDown(PointerEventData pointerEventData)
    {
        if (ObjectManager.Instance.sceneCon.modalCount > 0)
        {
            return;
        }

        // A tap that opens a card leaves isAnimEnd false, so the same tap does not also open the
        // detail modal.
        if (step.Equals(STEP.WAIT_ANIMATION))
        {
            PlayTapSE();

            OpenAnimation();
        }

        if (isAnimEnd && !isOpenDetailModal)
        {
            CreateBromideDetailModal();
        }
    }

    public bool IsUR()
    {
        return getCard.myCard.rare.Equals(5);
    }

    public bool IsLR()
    {
        return getCard.myCard.rare.Equals(7);
    }

    void PlayTapSE()
    {
        var se = (IsUR() || IsLR()) ? seTapUR : seTapNormal;
        
        playSE(se);
    }

    void CreateBromideDetailModal()
    {
        if (ObjectManager.Instance.sceneCon.modalCount > 0)
        {
            return;
        }

        this.isOpenDetailModal = true;

        var obj = InstantiateObjects("Prefabs/3_GachaItems/", "32_1_GachaResultModal", ObjectManager.Instance.MainAnchor);

        var gachaResultModal = obj.GetComponent<GachaResultModal>();

        gachaResultModal.SetActive(getCard.myCard, getCard.newFlg, CloseModal);
    }

    void CloseModal()
    {
        this.isOpenDetailModal = false;
    }
}
