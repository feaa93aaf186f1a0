/// <summary>
/// Tells the server that a tour stage starts, after its token: tour/execTour for a stage of the tour
/// map, TourNew/execTour for a stage of the new tour (one in a spot).
/// </summary>
public class TourExecGame : ExecGameBase {

	protected override void IssueToken()
	{
		SendTourToken sendToken = gameObject.AddComponent<SendTourToken>();
		sendToken.GetToken(serverConfig.home_dir + serverConfig.tor_getTourToken, OnIssueTokenFinished);
	}

	protected override void SendExecGame()
	{
		TourStageInfo stage = stageInfo as TourStageInfo;
		ConnectContainer container = new ConnectContainer();
		container.url = serverConfig.home_dir + (stage.spot_id > 0 ? serverConfig.tourNew_execTour : serverConfig.tor_execTour);
		container.key_value.Add("user_id", UserData.id.ToString());
		container.key_value.Add("tour_stage_id", stage.id.ToString());
		container.key_value.Add("band_id", bandInfo.id.ToString());
		container.key_value.Add("support_user_id", supportInfo.id.ToString());
		container.key_value.Add("deck_id", DeckData.deckList[DeckData.idx_mainDeck].id.ToString());
		container.SuccessedCallBack = OnSendExecGameFinished;
		updData(container);
	}
}
