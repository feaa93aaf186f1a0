using System.Collections.Generic;

/// <summary>
/// A square of an event's bingo card: its number and state (the server's codes).
/// </summary>
public class EventBingoPiece
{
	public enum STATUS
	{
	}

	public int pieceIdNo;
	public STATUS status;

	public EventBingoPiece(Dictionary<string, object> in_data)
	{
		pieceIdNo = Utility.changeIntItem(in_data, "piece_id_no");
		status = (STATUS)Utility.changeIntItem(in_data, "status");
	}
}
