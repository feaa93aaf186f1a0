using System;
using System.Collections.Generic;

/// <summary>
/// Makes the user's first deck at the tutorial's end: the cards the user holds
/// (card/getCardDataAll) go into deck 1, as many as its slots take (CardDeck/updateDeck, "card_1"
/// the leader); then the end action runs and the object goes.
/// </summary>
public class tutrial_MakeFirstDeck : common_Controller
{
	const int FIRST_DECK_ID = 1;
	const int DECK_CARD_MAX = 5;

	Action endAction;

	public void SetFirstDeck(Action in_endAction)
	{
		endAction = in_endAction;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + "card/getCardDataAll";
		con.key_value.Add("user_id", UserData.id.ToString());
		con.SuccessedCallBack = SetCards;
		getJson(con);
	}

	void SetCards(object i_json)
	{
		List<object> cards = i_json as List<object>;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.deck_updDeck;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("deck_id", FIRST_DECK_ID);
		for (int i = 0; i < cards.Count && i < DECK_CARD_MAX; i++)
		{
			con.key_value.Add("card_" + (i + 1), Utility.changeIntItem(cards[i] as Dictionary<string, object>, "seq_id"));
		}
		con.SuccessedCallBack = EndFirstDeck;
		updData(con);
	}

	void EndFirstDeck(object i_json)
	{
		if (endAction != null) endAction();
		Destroy(gameObject);
	}
}
