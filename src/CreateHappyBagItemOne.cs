/*
 * Drives one happy bag banner row. SetActive stores the bag and callbacks, renames the object with
 * the padded id, and either downloads the banner or signals at once that no image is coming. When
 * the image arrives, setImageData shows it; for bags that are not restore entries it fills the
 * remaining-count label, puts the label at the banner corner, shifts the row left by half the
 * banner width and fires callbackTextureSetEnd. SelectHappyBag blocks a purchase once the limit is
 * reached.
 */
using UnityEngine;
using System;


public class CreateHappyBagItemOne : common_Controller
{
	private HappyBagInfo myHappyBag;
	private Action<HappyBagInfo> callbackSelectHappyBag;
	private Action callbackTextureSetEnd;
	private Action<int, string> callbackCheckReceipt;

	public UITexture bannerTexture;
	public UILabel remainderLabel;
	public GameObject labelParentObject;

	public Transform t_correction;
	//private
	private string product_id;

	public void SetActive(HappyBagInfo myHappyBag, Action<HappyBagInfo> callbackSelectHappyBag, Action callbackTextureSetEnd)
	{
		this.myHappyBag = myHappyBag;
		this.callbackSelectHappyBag = callbackSelectHappyBag;
		this.callbackTextureSetEnd = callbackTextureSetEnd;
		// Example: id 7 appends "0007".
		gameObject.name = gameObject.name + this.myHappyBag.happy_bag_id.ToString().PadLeft(4, '0');
		// Without an image the end callback fires at once so the table still repositions.
		if (this.myHappyBag.img_url.Length > 0)
		{
			//バナー画像ダウンロード.
			getImageData("Images/HappyBag/", this.myHappyBag.img_url, this.myHappyBag.version_id);
		}
		else if (this.callbackTextureSetEnd != null)
		{
			this.callbackTextureSetEnd();
		}
	}

	public void SetRemainderLabel()
	{
		if (myHappyBag == null) return;
		SetRemainderLabel(myHappyBag);
	}

	public void SetRemainderLabel(HappyBagInfo myHappyBag)
	{
		if (myHappyBag == null) return;
		this.myHappyBag = myHappyBag;
		// A negative buy_limit means unlimited; otherwise the remaining count buy_count is shown.
		if (this.myHappyBag.buy_limit >= 0)
		{
			remainderLabel.text = "あと" + this.myHappyBag.buy_count.ToString() + "回";
		}
		else
		{
			remainderLabel.text = "無制限";
		}
	}


	public override void setImageData(Texture2D img)
	{
		//	画像描画
		bannerTexture.gameObject.SetActive(true);
		bannerTexture.mainTexture = img;
		bannerTexture.MakePixelPerfect();

		// Restore entries skip the label and centering, so this path never fires
		// callbackTextureSetEnd for them.
		if (!myHappyBag.restoreFlg)
		{
			SetRemainderLabel();
			SetRemainderLabelPos();
		}
	}

	// 位置決めをここでやるしかない
	private void SetRemainderLabelPos()
	{
		// Banner size scaled by t_correction. Example: 200x100 at scale 0.5 puts the label at
		// (100, -50) and SetPosCenter shifts the row left by 50.
		float tex_width = bannerTexture.mainTexture.width * t_correction.localScale.x;
		float tex_height = bannerTexture.mainTexture.height * t_correction.localScale.y;

		labelParentObject.transform.localPosition = new Vector3(tex_width, -tex_height);
		labelParentObject.SetActive(true);
		SetPosCenter(tex_width);
	}

	private void SetPosCenter(float textureWidth)
	{
		// 自身を横方向に中央配置
		Vector3 myPos = this.transform.localPosition;
		this.transform.localPosition = new Vector3(myPos.x - textureWidth / 2, myPos.y);

		// 配置が完了したのでコールバック発火
		if (this.callbackTextureSetEnd != null)
		{
			this.callbackTextureSetEnd();
		}
	}

	public void OnPushRestoreButton()
	{
		popOKCancelWindow("前回の購入で発生したアイテムが消費されていない可能性があります。\nチェックを行います。", RestoreCheckOK, recvNG_Message);
	}

	public void RestoreCheckOK()
	{
		callbackCheckReceipt(myHappyBag.purchase_id, product_id);
	}

	private void SelectHappyBag()
	{
		// Restore entries are always allowed; others are blocked only when buy_limit is positive
		// and buy_count is 0.
		if (myHappyBag.restoreFlg == false
			&& myHappyBag.buy_count == 0
			&& myHappyBag.buy_limit > 0)
		{
			//購入上限に達してたら
			popOKWindow("制限回数を超えているため購入できません。");
		}
		else
		{
			if (this.callbackSelectHappyBag != null)
			{
				this.callbackSelectHappyBag(myHappyBag);
			}
		}
	}
}
