/*
 * Shows the result of a like action. The item's name, colours and icon come from RoomUtil lookups
 * keyed by the reward's category and item ids. reward_flg decides which of two message groups is
 * visible. SetActive stores the reward and the gained amount, then SetData fills every widget.
 */
using UnityEngine;

public class RoomVisitResultModal : ModalController
{

	[SerializeField] private ItemIcon rewardIconTexture;
	[SerializeField] private UISprite labelIconTexture;
	[SerializeField] private UILabel txtLabelName;
	[SerializeField] private UILabel txtChangeValueInfo;
	[SerializeField] private UISlicedSprite labelSprite;
	[SerializeField] private GameObject objRewardItem;
	[SerializeField] private GameObject objNoRewardItem;
	[SerializeField] private UILabel txtRewardMessage;
	[SerializeField] private UILabel txtCountMessage;
	[SerializeField] private UILabel txtMessage;

	private int gotValue;
	private RoomActLikeReward actLikeReward;

	public enum REWARD_TYPE
	{
		FRIENDPOINT,
		MELODYCYAN,
		SOUNDOLL,
	}

	public void SetActive( RoomActLikeReward in_actLikeReward, int in_gotValue, REWARD_TYPE in_rewardType, int in_rewardID )
	{
		base.SetActive();
		actLikeReward = in_actLikeReward;
		gotValue = in_gotValue;
		SetData();
	}
	
	private void SetData()
	{
		txtLabelName.text = RoomUtil.GetItemName( actLikeReward.category_id, actLikeReward.item_id );
		txtLabelName.color = RoomUtil.GetItemTtextColor( actLikeReward.category_id, actLikeReward.item_id );	
		this.rewardIconTexture.SetActive( 13, 0, 1, string.Empty );
		labelIconTexture.spriteName = RoomUtil.GetLargeIconSpriteName( actLikeReward.category_id, actLikeReward.item_id );

		labelSprite.color = RoomUtil.GetItemColor( actLikeReward.category_id, actLikeReward.item_id );
		
		// The amount is followed directly by the item's unit string, so 30 with unit U reads
		// "30U".
		string returnString = gotValue.ToString() + RoomUtil.GetItemUnit( actLikeReward.category_id, actLikeReward.item_id );

		// Runs after spriteName is assigned, so the widget is resized to the new sprite's own
		// size.
		labelIconTexture.MakePixelPerfect();

		// Both branches put sub_message in the count label. message goes to the reward text when a
		// reward was given and to the plain message label otherwise.
		if( true == actLikeReward.reward_flg ) {
			objRewardItem.SetActive(true);
			objNoRewardItem.SetActive(false);

			txtRewardMessage.text = actLikeReward.message;
			txtCountMessage.text = actLikeReward.sub_message;
		} else {
			objRewardItem.SetActive(false);
			objNoRewardItem.SetActive(true);
			
			txtMessage.text = actLikeReward.message;
			txtCountMessage.text = actLikeReward.sub_message;
		}

		txtChangeValueInfo.text = returnString;
	}
}
