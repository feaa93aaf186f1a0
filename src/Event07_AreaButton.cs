/*
 * Shows one area as a button whose layout depends on its loaded image. SetActive stores the
 * receiver, area and user points, then requests the area's image. When the image arrives,
 * setImageData applies it at its pixel size and calls SetAreaButtonLayout, which fits the
 * collider, the text background and the border parts to that size, then shows clear or play info
 * and reports the final size to the receiver. A press forwards the stored area to the same
 * receiver.
 */
using UnityEngine;

public interface IEvent07_AreaButton
{
	// ボタンを選択した時.
	void OnSelectArea( EventAreaInfo in_eventAreaInfo );
	// ボタンイベントにサイズを通知する
	void OnCreatedAreaButton( Vector2 in_size );
}

public class Event07_AreaButton : ObjectEntity
{
	public const string PREFAB_NAME	= "Event07_AreaButton";

	public BoxCollider		boxColliderButton;
	public UITexture		textureAreaButton;
	public GameObject		objectNewIcon;
	public GameObject		objectClearIcon;
	public GameObject		objectBottomLeft;
	public GameObject		objectBottomRight;
	public GameObject		objectBottom;
	public GameObject		objectLeft;
	public GameObject		objectPlayText;
	public GameObject		objectClearText;
	public UILabel			labelAreaName;
	public UILabel			labelClearPoint;
	public UISprite			spriteTextBackground;
	
	private IEvent07_AreaButton	eventReceiver;
	private EventAreaInfo			eventAreaInfo;
	private int						userPoint;

	// 外部から制御する.
	public void SetActive( IEvent07_AreaButton in_eventReceiver, EventAreaInfo in_eventAreaInfo, EventBannerInfo in_eventBannerInfo, int in_userPoint )
	{
		eventReceiver	= in_eventReceiver;
		eventAreaInfo	= in_eventAreaInfo;
		userPoint		= in_userPoint;

		string fileName = string.Empty;
		fileName += "area_button_";
		// The file is named by area id; for example, area 3 loads "area_button_3.png".
		fileName += eventAreaInfo.event_area_id + ".png";
		getImageData( in_eventBannerInfo.GetFilePath(), fileName, in_eventBannerInfo.version_id );
	}

	// レイアウトの設定を行う
	void SetAreaButtonLayout()
	{
		labelAreaName.text = eventAreaInfo.area_name;

		// 複数の要素でサイズを使うようなので最初に計算しておく.
		Vector3 fitSize = Vector3.zero;

		// 画像サイズからボタンのコライダーを調整.
		fitSize = textureAreaButton.transform.localScale;
		// Depth 1 gives the box collider thickness for hit tests.
		fitSize.z = 1.0f;
		boxColliderButton.size = fitSize;
		fitSize = boxColliderButton.center;
		// The center is moved down half the height, matching the other parts, which sit at
		// negative y down to the texture's bottom.
		fitSize.y = -boxColliderButton.size.y / 2.0f;
		boxColliderButton.center = fitSize;

		// 選択エリア名の下地の幅設定.
		fitSize = spriteTextBackground.transform.localScale;
		// The text background is 4 units narrower than the image and is clamped at zero for very
		// narrow images.
		fitSize.x = textureAreaButton.transform.localScale.x - 4.0f;
		fitSize.x = (fitSize.x<0.0f)?0.0f:fitSize.x;
		spriteTextBackground.transform.localScale = fitSize;

		// VS,CRは下部に生成するので位置調整
		fitSize = objectBottomLeft.transform.localPosition;
		fitSize.x = -textureAreaButton.transform.localScale.x / 2.0f;
		// Placed 2 units above the bottom edge; a 100-unit-tall image puts it at y -98.
		fitSize.y = -textureAreaButton.transform.localScale.y + 2.0f;
		objectBottomLeft.transform.localPosition = fitSize;

		fitSize = objectBottomRight.transform.localPosition;
		fitSize.x = textureAreaButton.transform.localScale.x / 2.0f;
		fitSize.y = -textureAreaButton.transform.localScale.y + 2.0f;
		objectBottomRight.transform.localPosition = fitSize;

		// 下部の白ラインの位置調整.
		fitSize = objectBottom.transform.localPosition;
		fitSize.y = -textureAreaButton.transform.localScale.y + 2.0f;
		objectBottom.transform.localPosition = fitSize;

		// 左部の白ラインの位置調整
		fitSize = objectLeft.transform.localPosition;
		fitSize.x = -textureAreaButton.transform.localScale.x / 2.0f;
		objectLeft.transform.localPosition = fitSize;

		// Hidden areas show no clear text, play text or icons, and they also hide the bottom line.
		if( eventAreaInfo.open_type != (int)EventAreaInfo.AreaOpenType.HIDDEN )		// 隠しエリアはメッセージが出ないので調整
		{
			// クリアフラグ用表示.
			if( eventAreaInfo.isClear == true )
			{
				// NEWフォントクリア演出に切り替え.
				objectClearText.SetActive( true );
				objectClearIcon.SetActive( true );
			}
			else
			{
				// クリアに必要なポイント.
				objectPlayText.SetActive( true );
				objectNewIcon.SetActive( true );

				int fitClearPoint = 0;
				// Points still needed to clear. For example, clear_score 500 and userPoint 320
				// show 180, and a user already past the score sees 0.
				fitClearPoint = eventAreaInfo.clear_score - userPoint;
				fitClearPoint = (fitClearPoint<0)?0:fitClearPoint;
				labelClearPoint.text = fitClearPoint.ToString();
			}
		}
		else
		{
			objectBottom.SetActive(false);
		}

		// サイズを算出する.
		CalcSize();

		// size comes from CalcSize and includes every part placed above; AreaSelect uses it to set
		// the grid cell height.
		eventReceiver.OnCreatedAreaButton(size);
	}

	/// <summary>
	/// 画像をセットする関数. コールバック関数内で使用する
	/// </summary>
	/// <param name="img">イメージ.</param>
	public override void setImageData( Texture2D img )
	{
		textureAreaButton.mainTexture = img;
		textureAreaButton.MakePixelPerfect();

		SetAreaButtonLayout();
	}

	/// <summary>
	/// エリアボタンを押した
	/// </summary>
	void OnSelectArea()
	{
		// Passes the area stored in SetActive, not anything taken from the press.
		eventReceiver.OnSelectArea( eventAreaInfo );
	}
}
