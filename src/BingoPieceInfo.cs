using System.Collections.Generic;

/// <summary>
/// A piece of a bingo sheet: its number (1 to 9, left to right, top to bottom), its mission and the
/// panel (scene_Controller.ACTIVE_PANEL) the mission is played on, and its state ("status": 0 shut,
/// 1 just opened, its opening not shown yet, 2 open).
/// </summary>
public class BingoPieceInfo
{
	public int pieceIndex;
	public string mission_text = string.Empty;
	public int scene_id;
	public bool opened;
	public bool newOpened;

	public BingoPieceInfo(Dictionary<string, object> in_data)
	{
		pieceIndex = Utility.changeIntItem(in_data, "piece_no");
		mission_text = Utility.changeStringItem(in_data, "mission_text");
		scene_id = Utility.changeIntItem(in_data, "scene_id", -1);
		int status = Utility.changeIntItem(in_data, "status");
		newOpened = status == 1;
		opened = status == 2;
	}

	/// <summary>
	/// The opening has been shown: the piece is open.
	/// </summary>
	public void SetPlayEndEffectStatus()
	{
		newOpened = false;
		opened = true;
	}
}
