/*
 * Sends the request that starts an event stage. A boss stage sends its id under a different key to
 * a separate endpoint. Selected boosters are joined into one comma list and sent with the request,
 * and the selection is then cleared.
 */
using System.Collections.Generic;

/// <summary>
/// ゲーム開始に必要なデータの取得.
/// </summary>
public class Event07_ExecGame : ExecGameBase
{
	/// <summary>
	/// ゲーム実行の通信
	/// </summary>
	protected override void SendExecGame()
	{
		ReleaseEventStageInfo releaseStageInfo = stageInfo as ReleaseEventStageInfo;

		ConnectContainer	container = new ConnectContainer();
		container.key_value.Add( "user_id"				, UserData.id.ToString() );
		container.key_value.Add( "event_id"				, SelectStageData.event_id.ToString() );

		// A boss stage uses the enemy stage key and endpoint; any other stage uses the tour stage
		// key and endpoint.
		if( SelectStageData.isBossStage == true )
		{
			container.key_value.Add( "event_enemy_stage_id"	, releaseStageInfo.id.ToString() );
			container.url					= "http://game.example/1/EventType07/execEventSp";
		}
		else
		{
			container.key_value.Add( "event_tour_stage_id"	, releaseStageInfo.id.ToString() );
			container.url					= "http://game.example/1/EventType07/execEvent";
		}

		// ブースターの情報をセットしておく.
		if( SelectStageData.eventInfo != null )
		{
			// ブースターの取得
			string buffBoosterList = string.Empty;
			int buffBoosterCount = 0;
			foreach( KeyValuePair<int, EventBoosterShopInfo> eventBoosterShopInfo in SelectStageData.eventInfo.boosterSelectList )
			{
				// A comma goes before every id except the first, so ids 5 and 9 become "5,9".
				if( buffBoosterCount > 0 ) buffBoosterList += ",";		// 一つ目の場合は、カンマ区切りの前方がないので、カンマを込まない.

				++buffBoosterCount;
				buffBoosterList += eventBoosterShopInfo.Value.shop_item_id.ToString();
			}

			// 一個以上ブースターを効果に設定しようとしている場合は、設定と、選択リストの破棄を行う.
			if( buffBoosterCount > 0 )
			{
				container.key_value.Add( "buy_shop_item_ids" , buffBoosterList );
				// The selection is cleared only when some booster was sent, so it counts as used
				// by this request.
				SelectStageData.eventInfo.boosterSelectList.Clear();
			}
		}

		// The result is handled in OnSendExecGameFinished once the send succeeds.
		container.SuccessedCallBack		= OnSendExecGameFinished;
		updData( container );
	}
}
