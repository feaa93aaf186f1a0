/*
 * Configures one reward row, either for a piece reward or for a line reward. It sets the banner
 * and button sprites from the clear state and passes the item type, id, count and name to
 * ItemIcon. It then shows one of two icon objects, picks an icon sprite and rotation from the
 * piece or line id, and builds the Japanese title text. Each Create method sets only the fields it
 * uses, so one row is configured by one of them.
 */
using UnityEngine;

public class CreateRewardItem : MonoBehaviour
{
	private int myIndex;
	
	private const string CLEAR_SPRITE_NAME = "reward_clear";
	private const string NOT_CLEAR_SPRITE_NAME = "reward_not_clear";
	
	private const string PIECE_REWARD_BG_NAME = "banner";
	private const string LINE_REWARD_BG_NAME = "banner_line";
	
	//報酬タイトル文言
	public UILabel rewardTitleLabel;
	//報酬アイテム文言
	public UILabel rewardNameLabel;
	//報酬アイテム個数
	public UILabel rewardCountLabel;
	
	
	//報酬ボタンスプライト
	public UISprite myButtonSprite;
	
	//報酬アイテムアイコン
	public ItemIcon myItemIcon;
	
	//報酬ベースバナー
	public UISprite myBannerSprite;
	
	//報酬ピースラインアイコン
	public UISprite pieceIconSprite;
	//報酬ビンゴラインアイコン
	public UISprite lineIconSprite;
	//報酬ピースラインアイコン親オブジェクト
	public GameObject pieceIconObject;
	//報酬ビンゴラインアイコン親オブジェクト
	public GameObject lineIconObject;
	
	private bool isPieceReward;
	private bool isClear;
	
	private BingoPieceRewardInfo myPieceReward;
	private BingoLineRewardInfo myLineReward;
	/// <summary>
	/// Starts as a new CardInfo. It is replaced when a piece reward is a bromide, and by the
	/// bromide of any line reward.
	/// </summary>
	private CardInfo myBromide = new CardInfo();
	
	public void CreatePieceRewardItem(int myIndex, BingoPieceRewardInfo pieceReward, bool isClear)
	{
		this.myIndex = myIndex;
		
		this.myPieceReward = pieceReward;
		
		this.isClear = isClear;
		
		// The index is appended zero-padded to four digits; index 7 appends "0007".
		this.gameObject.name += this.myIndex.ToString().PadLeft(4, '0');
		
		this.myBannerSprite.spriteName = PIECE_REWARD_BG_NAME;
		
		this.CheckMyButtonSprite();
		
		bool isBroReward = myPieceReward.gift_item_type == (int)COMMON_CONST.BINGO.REWARDITEM_TYPE.BROMIDE;
		if(isBroReward)
		{	
			this.myBromide = myPieceReward.bromide;
		}
		
		
		myItemIcon.SetActive(myPieceReward.gift_item_type, 
			myPieceReward.gift_item_id, 
			myPieceReward.gift_item_count, 
			myPieceReward.gift_item_name);
		
		this.lineIconObject.SetActive(false);
		this.pieceIconObject.SetActive(true);
		
		this.SetIconSprite(isLine:false, id:myPieceReward.piece_id);
		
		this.SetPieceRewardTitle();
		this.rewardNameLabel.text = myPieceReward.gift_item_name;
		this.rewardCountLabel.text = "x" + myPieceReward.gift_item_count;
	}
	
	public void CreateLineRewardItem(int myIndex, BingoLineRewardInfo lineReward, bool isClear)
	{
		this.myIndex = myIndex;
		
		this.myLineReward = lineReward;
		
		this.isClear = isClear;
		
		this.gameObject.name += this.myIndex.ToString().PadLeft(4, '0');
		
		this.myBannerSprite.spriteName = LINE_REWARD_BG_NAME;
		
		this.CheckMyButtonSprite();
		
		bool isBroReward = myLineReward.item_type == (int)COMMON_CONST.BINGO.REWARDITEM_TYPE.BROMIDE;
		
		this.myBromide = myLineReward.bromide;
		
		this.myItemIcon.SetActive(myLineReward.item_type, 
			myLineReward.item_id, 
			myLineReward.item_count, 
			myLineReward.item_name);
		
		this.lineIconObject.SetActive(true);
		this.pieceIconObject.SetActive(false);
		
		this.SetIconSprite(isLine:true, id:myLineReward.line_id);
		
		this.SetLineRewardTitle();
		this.rewardNameLabel.text = myLineReward.item_name;
		this.rewardCountLabel.text = "x" + myLineReward.item_count;
	}
	
	private void CheckMyButtonSprite()
	{
		// The clear state chosen by the caller selects between the two button sprites.
		if(this.isClear)
		{
			this.myButtonSprite.spriteName = CLEAR_SPRITE_NAME;
			return;
		}
		
		this.myButtonSprite.spriteName = NOT_CLEAR_SPRITE_NAME;
	}
	
	public void setImageEnd()
	{
		Messages.DebugLog("setImageEnd");
		
		Messages.DebugLog("this.myBromide.card_id = " + this.myBromide.card_id);
		Messages.DebugLog("this.myBromide.name = " + this.myBromide.name);
		
		Messages.DebugLog("   ");
	}
	
	private void SetPieceRewardTitle()
	{
		this.rewardTitleLabel.text = "ピース" + this.myPieceReward.piece_id + "開放報酬!";
	}
	
	/// <summary>
	/// The title is the direction text, then the row text, then a fixed suffix; LINE_2_B gives "縦"
	/// plus "2列目の". LINE_7 and LINE_8 have no row case, so their row text stays empty. Any id that
	/// no case lists leaves both parts empty, and only the suffix shows.
	/// </summary>
	private void SetLineRewardTitle()
	{
		string lineNumberText = string.Empty;
		
		switch(this.myLineReward.line_id)
		{
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_1_A:
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_A:
			lineNumberText = "1列目の";
			break;
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_1_B:
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_B:
			lineNumberText = "2列目の";
			break;
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_1_C:
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_C:
			lineNumberText = "3列目の";
			break;
		default:
			
			break;
		}
		
		string lineDirectionText = string.Empty;
		
		switch(this.myLineReward.line_id)
		{
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_1_A:
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_1_B:
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_1_C:
			lineDirectionText = "横";
			break;
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_A:
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_B:
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_C:
			
			lineDirectionText = "縦";
			break;
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_7:
			lineDirectionText = "右ななめ下の";
			break;
		case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_8:
			lineDirectionText = "左ななめ下の";
			break;
		default:
			
			break;
		}
		
		this.rewardTitleLabel.text = lineDirectionText + lineNumberText + "ビンゴ達成報酬!";
	}
	
	/// <summary>
	/// Picks a base sprite and a rotation for the id, then adds a fixed 10 degree tilt. For
	/// example, LINE_2_C gives bingo_1 at -90+10 = -80 degrees, and LINE_7 gives bingo_7 at 100. An
	/// id with no sprite case keeps whatever sprite the icon already had.
	/// </summary>
	private void SetIconSprite(bool isLine, int id)
	{
		float angle = 10F;
		
		if(isLine)
		{
			switch(id)
			{
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_1_A:
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_1_C:
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_A:
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_C:
				this.lineIconSprite.spriteName = "bingo_1";
				break;
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_1_B:
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_B:
				this.lineIconSprite.spriteName = "bingo_2";
				break;
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_7:
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_8:
				this.lineIconSprite.spriteName = "bingo_7";
				break;
			}
			
			float rotateAngle = 0F;
				
			
			switch(id)
			{
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_1_C:
				rotateAngle = 180F;
				break;
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_A:
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_B:
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_7:
				rotateAngle = 90F;
				break;
			case (int)COMMON_CONST.BINGO.REWARDLINE_TYPE.LINE_2_C:
				rotateAngle = -90F;
				break;
			default:
				rotateAngle = 0F;
				break;
			}
			
			rotateAngle += angle;
			
			this.lineIconObject.transform.localEulerAngles = new Vector3(0F, 0F, rotateAngle);
		}
		else
		{
			// Pieces 1, 3, 7 and 9 use piece_1, and pieces 2, 4, 6 and 8 use piece_2. Any other
			// piece id keeps the current sprite.
			switch(id)
			{
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_01:
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_03:
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_07:
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_09:
                this.pieceIconSprite.spriteName = "piece_1";
				break;
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_02:
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_04:
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_06:
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_08:
                this.pieceIconSprite.spriteName = "piece_2";
				break;
			}
			
			float rotateAngle = 0F;
				
			
			switch(id)
			{
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_02:
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_03:
                rotateAngle = -90F;
				break;
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_06:
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_09:
			    rotateAngle = 180F;
				break;
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_07:
				rotateAngle = 90F;
				break;
			case (int)COMMON_CONST.BINGO.PIECE.PIECE_08:
				rotateAngle = 90F;
				break;
			default:
				
				break;
			}
			
			// PIECE_09, for example, ends at 180+10 = 190 degrees, and a piece with no rotation
			// case ends at 10.
			rotateAngle += angle;
			
			this.pieceIconObject.transform.localEulerAngles = new Vector3(0F, 0F, rotateAngle);
		}
	}
}
