// Stand-in for the Adjust analytics SDK: no analytics service here, so tracked events go nowhere.
namespace com.adjust.sdk
{
	public static class Adjust
	{
		public static void trackEvent(AdjustEvent adjustEvent) { }
	}
}
