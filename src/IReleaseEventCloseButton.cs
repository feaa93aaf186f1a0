/// <summary>
/// Callbacks for a request to move to the friend scene and for choosing a top event.
/// </summary>
public interface IReleaseEventCloseButton
{
	//! フレンドシーンへ移動要求受付
	void OnMoveToFriendSceneButton();

	//! トップイベント選択時
	void OnSelectTopEventButton(EventTypeInfo in_eventTypeInfo);
}
