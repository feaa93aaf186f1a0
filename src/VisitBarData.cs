/*
 * Holds one entry of a visit list, parsed by the constructor from AppData. The login date, id,
 * comment, leader card, level and nickname are read unconditionally. point, is_like and is_friend
 * stay 0 or false when their keys are absent. SetFriend lets the visit modal mark an entry as a
 * friend after parsing.
 */
using System;


public class VisitBarData
{
	public long user_id { get; protected set; }
	public string coment { get; protected set; }
	public int rank { get; protected set; }
	public string user_name { get; protected set; }
	public int point { get; protected set; }
	public int leader_card { get; protected set; }
	public CardInfo leader_cardinfo { get; protected set; }
	public DateTime date { get; protected set; }
	public bool is_friend { get; private set; }
	public bool is_like { get; private set; }

	public VisitBarData (AppData in_appData)
	{
		date = (DateTime)in_appData["last_login_date"];
		user_id = (long)in_appData["user_id"];
		coment = (string)in_appData["comment"];
		leader_card = (int)in_appData["leader_card"]["card_id"];
		leader_cardinfo = new CardInfo();
		// The card info is built from the same "leader_card" node that supplies card_id.
		leader_cardinfo.SetCardInfo( 0, in_appData["leader_card"] );
		rank = (int)in_appData["user_level"];
		user_name = (string)in_appData["nickname"];
		//point
		if( in_appData.ContainsKey( "point" )) point = (int)in_appData["point"];
		// Only a stored value of 1 counts as true.
		if( in_appData.ContainsKey( "is_like" ) ) is_like = (int)in_appData["is_like"] == 1;
		if( in_appData.ContainsKey( "is_friend" ) ) is_friend = (int)in_appData["is_friend"] == 1;
	}

	public void SetFriend ( bool in_flag )
	{
		is_friend = in_flag;
	}
}
