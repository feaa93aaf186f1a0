using System;

/// <summary>
/// The booster shop page before a play of an event type, shown when boosters are on sale for the
/// type (EventInfo.IsDisplayBoosterShop); its next button goes on to the support select.
/// </summary>
public class ReleaseEventBoosterSelect : ReleaseEventTypePageBase
{
	/// <summary>
	/// How the shop opens.
	/// </summary>
	public class ShopOption
	{
		/// <summary>
		/// The shop of an extra area (a challenge's play).
		/// </summary>
		public bool isSpChallengeArea;
	}

	Action onSelectEnd;

	public void SetActive(EventInfo in_eventInfo, EventTypeInfo.EVENT_TYPE in_eventType, Action in_onSelectEnd, ShopOption in_option)
	{
		onSelectEnd = in_onSelectEnd;
	}

	void OnNextButton()
	{
		onSelectEnd();
	}
}
