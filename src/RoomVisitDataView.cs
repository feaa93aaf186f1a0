/*
 * Fills one row of the visit list from a VisitBarData: name, rank, comment, points, last login
 * time, like and friend markers, and the leader card bromide. The visit button reports the row's
 * user id through the callback given to SetActive.
 */
using System;
using UnityEngine;

public class RoomVisitDataView : PrefabBehaviour
{
	private VisitBarData orderData { get; set;}
	[SerializeField] private UILabel txtUserName;
	[SerializeField] private UILabel txtComment;
	[SerializeField] private UILabel txtRank;
	[SerializeField] private UILabel txtDate;
	[SerializeField] private UILabel txtPoint;
	[SerializeField] private GameObject objFriend;
	[SerializeField] private GameObject objLikeIcon;
	[SerializeField] private BromideMakeCardOne bromide;

	private CardInfo leaderCard;
	private Action<long> callbackVisit;

	public void SetActive( VisitBarData in_orderData, Action<long> in_callbackVisit)
	{
		orderData = in_orderData;
		SetData();
		callbackVisit = in_callbackVisit;
	}

	private void OnVisitBtn()
	{
		callbackVisit(orderData.user_id);
	}


	private void SetData()
	{
		txtUserName.text = orderData.user_name;
		// D3 pads the rank, so rank 7 reads "RANK 007".
		txtRank.text = "RANK " + orderData.rank.ToString("D3");
		txtComment.text = orderData.coment;
		txtPoint.text = orderData.point.ToString() + "PT消費";
		// In a custom format "/" is the culture's date separator. For example, 5 March at 14:xx
		// shows as "03/05/ 14時" with a slash separator.
		txtDate.text = orderData.date.ToString("MM/dd/ HH時");

		if( null == orderData || !orderData.is_like ) objLikeIcon.SetActive(false);
		else objLikeIcon.SetActive(true);

		if( null == orderData || !orderData.is_friend ) objFriend.SetActive(false);
		else objFriend.SetActive(true);

		bromide.setActive( orderData.leader_cardinfo, 0, gameObject );
	}
}
