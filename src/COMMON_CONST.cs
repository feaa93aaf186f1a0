/// <summary>
/// Shared codes: the list a material button belongs to (the power-up list is CommonInfo's BAND_ENCHAT).
/// </summary>
public class COMMON_CONST
{
	public enum NUMBER_BUNDLE
	{
		NONE = 0,
		BAND_ENCHANT = CommonInfo.UNIT_ITEM_TYPE.BAND_ENCHAT,
	}

	/// <summary>
	/// The mission bingo's codes: the card reward type, the lines (rows 1_A-1_C, columns 2_A-2_C,
	/// the diagonals 7 and 8; line 0 is the whole sheet) and the nine pieces.
	/// </summary>
	public class BINGO
	{
		public enum REWARDITEM_TYPE
		{
			BROMIDE = 10,
		}

		public enum REWARDLINE_TYPE
		{
			LINE_1_A = 1,
			LINE_1_B,
			LINE_1_C,
			LINE_2_A,
			LINE_2_B,
			LINE_2_C,
			LINE_7,
			LINE_8,
		}

		public enum PIECE
		{
			PIECE_01 = 1,
			PIECE_02,
			PIECE_03,
			PIECE_04,
			PIECE_05,
			PIECE_06,
			PIECE_07,
			PIECE_08,
			PIECE_09,
		}
	}
}
