// Stand-in for the Adjust analytics SDK's event: its token, parameters and revenue are sent nowhere.
namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		public AdjustEvent(string eventToken) { }
		public void addCallbackParameter(string key, string value) { }
		public void addPartnerParameter(string key, string value) { }
		public void setRevenue(double amount, string currency) { }
	}
}
