/// <summary>
/// The result screen after a play; RESULT_STATE is the step it is at (the server's codes).
/// </summary>
public class ResultController : common_Controller
{
	public enum RESULT_STATE
	{
	}
}
