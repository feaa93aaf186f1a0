/*
 * Base for avatar item detail modals. It holds the shared name, image, description, count, sell
 * price and tag fields, and closes through the base hide. It sets the item texture when one is
 * delivered and formats an end date as the time remaining.
 */
using System;
using UnityEngine;


/// <summary>
///  着せ替えモーダルのスーパークラス
/// </summary>
public class AvatarModalBase : ModalController {


    /// <summary>
    /// 名前
    /// </summary>
    [SerializeField] protected UILabel itemNameLabel;
    /// <summary>
    /// 画像
    /// </summary>
    [SerializeField] protected UITexture itemImage;
    /// <summary>
    /// 説明テキスト
    /// </summary> 
    [SerializeField] protected UILabel itemDetailLabel;
    /// <summary>
    /// 所持数
    /// </summary>
    [SerializeField] protected UILabel haveItemCountLabel;
    /// <summary>
    /// 下取値段
    /// </summary>
    [SerializeField] protected UILabel itemSellPriceLabel;
    /// <summary>
    /// NEWタグ
    /// </summary>
    [SerializeField] protected GameObject newObj;
    /// <summary>
    /// 期間限定タグ
    /// </summary>
    [SerializeField] protected GameObject limitObj;

	[SerializeField] protected UILabel limitDatelabel;


    protected AvatarEditContext context;

    protected AvatarEditItemShopDataBase avatarEditShopItemData;

    public const string SELL_MODAL_PATH = "Prefabs/AvatarEdit/Modal/ModalAvatarItemSellConfirm";


    public override void SetActive()
    {
        base.SetActive();
    }


    /// <summary>
    /// ×アイコンを押した時の処理
    /// </summary>
    public void OnCloseModal()
    {
        base.onModal_Hide();
    }



    /// <summary>
    /// 画像登録
    /// </summary>
    /// <param name="img"></param>
	public override void setImageData(Texture2D img)
    {
        // Modals without an image slot ignore the texture.
        if(this.itemImage != null)
        {
            this.itemImage.mainTexture = img;
            this.itemImage.MakePixelPerfect();
        }
    }

    #region Util
    /// <summary>
    /// 終了日を残り期間で返却
    /// </summary>
    /// <param name="in_endDate"></param>
    /// <returns></returns>

    protected string GetLimit(string in_endDate)
	{
		string txt = string.Empty;

		// An empty end date returns an empty string.
		if(in_endDate.Length > 0)
		{
			txt = "あと";

			//日付処理
			DateTime nowDate = new DateTime();
			
			// The current time is shifted by UserData.server_date_diff before the remaining time
			// is measured.
			nowDate = DateTime.Now.Add (UserData.server_date_diff);

			DateTime endDate = new DateTime ();
			// If parsing fails, endDate stays at DateTime's default value, so the span is negative
			// and the result is empty.
			DateTime.TryParse(in_endDate, out endDate);

    		TimeSpan span =  endDate - nowDate;

			// Only the largest nonzero unit is shown, taken from the span's components. For
			// example, 2 days 5 hours gives "あと2日" and 3 hours 40 minutes gives "あと3時間". A span
			// with no positive unit, such as one already past, gives an empty string.
			if(span.Days > 0)
			{
				txt = txt + span.Days.ToString() + "日";
			}
			else if(span.Hours > 0)
			{
				txt = txt + span.Hours.ToString() + "時間";
			}
			else if(span.Minutes > 0)
			{
				txt = txt + span.Minutes.ToString() + "分";
			}
			else if(span.Seconds > 0)
			{
				txt = txt + span.Seconds.ToString() + "秒";
			}
			else
			{
				txt = string.Empty;
			}
			
		}



		return txt;
	}
#endregion

}
