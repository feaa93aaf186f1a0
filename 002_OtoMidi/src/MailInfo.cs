/// <summary>
/// A mail or present in the mail box, known to the server by its seq_id.
/// </summary>
public class MailInfo
{
	public int seqId;
}
