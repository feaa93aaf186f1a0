// Stand-in for the Partytrack ad-tracking SDK: there is no ad service here, so an event sent goes nowhere.
public static class Partytrack
{
	public static void sendEvent(int eventId) { }
}
