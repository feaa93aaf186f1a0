/// <summary>
/// A mail or present in the mail box, known to the server by its seq_id.
/// </summary>
public class MailInfo
{
	public int seqId;

	/// <summary>
	/// The friend who sent it (0: from the game's staff), or to whom it was sent.
	/// </summary>
	public long friendId;
	public string sendName = string.Empty;
	public string mailTitle = string.Empty;

	/// <summary>
	/// The text of the mail.
	/// </summary>
	public string subject = string.Empty;

	/// <summary>
	/// "yyyy-MM-dd HH:mm:ss".
	/// </summary>
	public string sendDataTime = string.Empty;
	public bool readed;

	public MailInfo()
	{
	}

	/// <summary>
	/// A mail of FriendMail/getMessageList or present/getSendMessage.
	/// </summary>
	public MailInfo(System.Collections.Generic.Dictionary<string, object> in_data)
	{
		seqId = Utility.changeIntItem(in_data, "seq_id");
		friendId = Utility.changeLongItem(in_data, "friend_id");
		sendName = Utility.changeStringItem(in_data, "nickname");
		mailTitle = Utility.changeStringItem(in_data, "title");
		subject = Utility.changeStringItem(in_data, "comment");
		sendDataTime = Utility.changeStringItem(in_data, "send_date");
		readed = Utility.changeIntItem(in_data, "read_flg") == 1;
	}
}
