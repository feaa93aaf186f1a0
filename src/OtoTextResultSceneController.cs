/*
 * Shows the finished stage's settings and scores on screen and offers a button back to the title
 * scene. Start reads the stage result from the shared OtoGameLauncher instance once and turns it
 * into two fixed text blocks. OnGUI then draws those blocks each time Unity calls it, so the text
 * does not change while the scene is open.
 */
using UnityEngine;


public class OtoTextResultSceneController : MonoBehaviour {
	protected string _stageConfText;
	protected string _resultText;

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected void Start() {
		// The result is read only here, so a change to StageResult made after the scene starts is
		// not shown.
		var result = OtoGameLauncher.Instance.StageResult;
		_stageConfText = "conf.StageType = " + result.StageType + 
			"\nconf.Title = " + result.Title + 
			"\nconf.BgmName = " + result.BgmName + 
			"\n";
		// Each value is written as "Name = value" on its own line, using the default string
		// conversion of each field.
		_resultText = "Score = " + result.Score + 
			"\nRank = " + result.Rank + 
			"\nStageCleared = " + result.StageCleared + 
			"\nStageGivenUp = " + result.StageGivenUp + 
			"\nNumReceivedGift = " + result.NumReceivedGift + 
			"\nNumMaxCombo = " + result.NumMaxCombo + 
			"\nIsPerfectCombo = " + result.IsPerfectCombo + 
			"\nNumEssentialNotes = " + result.NumEssentialNotes + 
			"\nNumOptionalNotes = " + result.NumOptionalNotes + 
			"\nNumGreatPerformance = " + result.NumGreatPerformance + 
			"\nNumGoodPerformance = " + result.NumGoodPerformance + 
			"\nNumBadPerformance = " + result.NumBadPerformance + 
			"\nNumMissed = " + result.NumMissed + 
			"\nNumSucceeded = " + result.NumSucceeded + 
			"\n";
	}
	
	/// <summary>
	/// Raises the GUI event.
	/// </summary>
	protected void OnGUI() {
		// The flexible spaces on both axes centre the column of labels and the button within the
		// full screen.
		var screenRect = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
		GUI.skin.label.fontSize = 20;
		GUI.skin.button.fontSize = 24;
		GUILayout.BeginArea(screenRect);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Stage Result");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(_stageConfText);
		GUILayout.FlexibleSpace();
		GUILayout.Label(_resultText);
		GUILayout.FlexibleSpace();
		// The button returns true only during the GUI pass in which it is clicked, so the scene
		// load runs once per click.
		if (GUILayout.Button("\nBack to Title\n")) {
			var sceneName = "OtoTextTitle";
			Application.LoadLevel(sceneName);
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
}
