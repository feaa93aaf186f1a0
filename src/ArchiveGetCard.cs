/*
 * Fetches every card's master data and then the user's card archive from the server, merging both
 * into one dictionary keyed by card id for the caller's callback. The requests run in sequence,
 * since the master response starts the archive request, and both steps share the dictionary and
 * callback fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArchiveGetCard : common_Controller
{
	System.Action<Dictionary<int,ArchiveCardInfo>> callback = null;
	Dictionary<int,ArchiveCardInfo> dictArchiveCard = null;

	public ArchiveGetCard()
	{
	}
	public void GetArchiveCardData( System.Action<Dictionary<int,ArchiveCardInfo>> callback )
	{
		this.callback = callback;

		// Each call starts a fresh dictionary, dropping any earlier results.
		dictArchiveCard = new Dictionary<int, ArchiveCardInfo>();

		// カード情報取得
		ConnectContainer param = new ConnectContainer ();
		param.url = serverConfig.home_dir + "card/getCardMstAll";
		param.key_value.Add ("user_id", UserData.id);
		param.SuccessedCallBack = SetCardMaster;
		param.ConnectErrorCallBack = checkReTry;
		getJson (param);
	}
	void SetCardMaster(object json)
	{
		List<object> list = json as List<object>;
		foreach (Dictionary<string,object> info in list) {
			ArchiveCardInfo cardInfo = new ArchiveCardInfo ();
			cardInfo.SetCardInfo (0, info);
			// Add throws if the master list repeats a card_id.
			dictArchiveCard.Add (cardInfo.card_id, cardInfo);
		}
		GetArchiveCard ();
	}
	void GetArchiveCard()
	{
		// カード情報取得
		ConnectContainer param = new ConnectContainer ();
		param.url = serverConfig.home_dir + "archive/getCardArchive";
		param.key_value.Add ("user_id", UserData.id);
		param.SuccessedCallBack = SetCardArchive;
		param.ConnectErrorCallBack = checkReTry;
		getJson (param);
	}
	void SetCardArchive( object json )
	{
		Dictionary<string,object> data = json as Dictionary<string,object>;
		List<object> list = data ["archive"] as List<object>;
		foreach (Dictionary<string,object> info in list) {
			ArchiveCardInfo cardInfo = new ArchiveCardInfo ();
			cardInfo.SetCardInfo (0, info);
			// An archive entry replaces the master entry with the same card_id, or is added if the
			// master list lacked it.
			if (dictArchiveCard.ContainsKey (cardInfo.card_id) == true) {
				dictArchiveCard [cardInfo.card_id] = cardInfo;
			} else {
				dictArchiveCard.Add (cardInfo.card_id, cardInfo);
			}
		}
		// The callback runs only after both requests succeed.
		callback (dictArchiveCard);
	}
}
