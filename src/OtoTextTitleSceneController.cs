/*
 * Runs a stage-selection menu beside a panel of feature toggles, and starts a game when a stage is
 * picked. Start builds one button label per configured stage and resets the toggles to fixed
 * values. OnGUI draws both panels each time Unity calls it, writing the toggle states back into
 * the public fields. Once a stage button is clicked, OnGUI builds a new stage config from that
 * stage plus the band and global defaults. It copies the current toggles into that config and
 * passes it to the shared OtoGameLauncher.
 */
using System;
using System.Linq;
using UnityEngine;


public class OtoTextTitleSceneController : MonoBehaviour {
	/// <summary>
	/// Sentinel index for _selectedStage; with it, SelectionGrid shows no button as chosen.
	/// </summary>
	public const int NOT_SELECTED = -1;
	public OtoStageConf StageGlobalDefault;
	public OtoStageConf StageBandDefault;
	public OtoStageConf[] Stages;
	public bool IsSlowDevice;
	public bool EnableDebugMonitor = true;
	public bool EnableTapArea;
	public bool EnableSkillTriggerButton;
	public bool EnablePauseButton = true;
	public bool EnableAutoSkillTrigger = true;
	public bool EnableSkillGauge;
	public bool EnableSkillCheat;
	public bool EnableScoreboard = true;
	public bool EnableTimingHelper = true;
	public bool EnableAttributeMarkers = true;
	public bool EnableMarkerParticle = true;
	public bool EnableLv1FixedMarkerParticle;
	public bool EnableStageSet = true;
	public bool EnableBackstageMonitor = true;
	public bool EnableSWFCharAnimation = true;
	public bool EnableTimeline = true;
	public bool EnableScreenCover = true;
	/// <summary>
	/// Parallel to Stages: entry i is the label of the button that picks Stages[i].
	/// </summary>
	protected string[] _stageButtonTexts;
	protected int _selectedStage;


	/// <summary>
	/// Formats the stage button text.
	/// </summary>
	/// <returns>The stage button text.</returns>
	/// <param name="stage">Stage.</param>
	protected static string FormatStageButtonText(OtoStageConf stage) {
		// For example, a stage with Title "A" and BgmName "B" gives "\nA\n(B)\n"; the surrounding
		// newlines make each button taller.
		return "\n" + stage.Title + "\n" +
			"(" + stage.BgmName + ")\n";
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected void Start() {
		// The labels are built once, so later changes to Stages do not reach the buttons.
		_stageButtonTexts = Stages.Select(stage => FormatStageButtonText(stage)).ToArray();
		_selectedStage = NOT_SELECTED;
		// These assignments replace whatever values the inspector set on the fields, so the
		// toggles always start in this state.
		EnableDebugMonitor = false;
		EnableTapArea = true;
		EnableSkillTriggerButton = false;
		EnablePauseButton = true;
		EnableAutoSkillTrigger = true;
		EnableSkillGauge = false;
		EnableSkillCheat = false;
		EnableScoreboard = true;
		EnableTimingHelper = true;
		EnableStageSet = true;
		EnableBackstageMonitor = true;
		EnableAttributeMarkers = true;
		EnableMarkerParticle = true;
		EnableLv1FixedMarkerParticle = true;
		EnableSWFCharAnimation = true;
		EnableTimeline = true;
		EnableScreenCover = true;
	}

	/// <summary>
	/// _instantiates the stage conf.
	/// </summary>
	/// <returns>The stage conf.</returns>
	/// <param name="prefab">Prefab.</param>
	protected OtoStageConf _instantiateStageConf(OtoStageConf prefab) {
		// A new instance is created, so the prefab asset itself is never changed by what follows.
		OtoStageConf instance = ScriptableObject.CreateInstance<OtoStageConf>();
		// FillInDefaultValues is called in a set order: first with the prefab, then with the band
		// default, then with the global default. Any change to that order may change which values
		// the config ends up with.
		instance.FillInDefaultValues(prefab);
		instance.StageType = prefab.StageType;
		instance.TrackNumber = prefab.TrackNumber;
		instance.BgmVolume = prefab.BgmVolume;
		instance.SeVolume = prefab.SeVolume;
		// The null check uses the UnityEngine.Object bool conversion, so an unassigned default is
		// skipped.
		if (StageBandDefault) {
			instance.FillInDefaultValues(StageBandDefault);
		}
		if (StageGlobalDefault) {
			instance.FillInDefaultValues(StageGlobalDefault);
		}
		// EnableDebug is always set true here, whatever the toggles say.
		instance.EnableDebug = true;
		instance.EnableDebugMonitor = EnableDebugMonitor;
		instance.IsSlowDevice = IsSlowDevice;
		instance.EnableTapArea = EnableTapArea;
		instance.EnableSkillTriggerButton = EnableSkillTriggerButton;
		instance.EnablePauseButton = EnablePauseButton;
		instance.EnableAutoSkillTrigger = EnableAutoSkillTrigger;
		instance.EnableSkillGauge = EnableSkillGauge;
		instance.EnableSkillCheat = EnableSkillCheat;
		instance.EnableScoreboard = EnableScoreboard;
		instance.EnableTimingHelper = EnableTimingHelper;
		instance.EnableStageSet = EnableStageSet;
		instance.EnableBackstageMonitor = EnableBackstageMonitor;
		instance.EnableAttributeMarkers = EnableAttributeMarkers;
		instance.EnableMarkerParticle = EnableMarkerParticle;
		instance.EnableLv1FixedMarkerParticle = EnableLv1FixedMarkerParticle;
		instance.EnableSWFCharAnimation = EnableSWFCharAnimation;
		instance.EnableTimeline = EnableTimeline;
		instance.EnableScreenCover = EnableScreenCover;
		return instance;
	}
	
	/// <summary>
	/// Raises the GUI event.
	/// </summary>
	protected void OnGUI() {
		var screenRect = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
		GUI.skin.label.fontSize = 20;
		GUI.skin.button.fontSize = 24;
		GUI.skin.toggle.fontSize = 24;
		// A left border of 32 and a content offset of 8 leave room for the larger check box before
		// each toggle label.
		GUI.skin.toggle.border = new RectOffset(32, 0, 0, 0);
		GUI.skin.toggle.contentOffset = new Vector2(8, 0);
		GUILayout.BeginArea(screenRect);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.Space(44);
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Stage Selection");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		// A single column of buttons; the returned index stays unchanged until a button is
		// clicked.
		_selectedStage = GUILayout.SelectionGrid(_selectedStage, _stageButtonTexts, 1);
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.Space(44);
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Feature Activation (for Testing)");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		EnableDebugMonitor = GUILayout.Toggle(EnableDebugMonitor, "Debug Monitor");
		GUILayout.FlexibleSpace();
		IsSlowDevice = GUILayout.Toggle(IsSlowDevice, "Slow Device");
		GUILayout.FlexibleSpace();
		EnableTapArea = GUILayout.Toggle(EnableTapArea, "Tap Area");
		GUILayout.FlexibleSpace();
		// Skill Trigger Button can only stay on while Tap Area is on; turning Tap Area off clears
		// it in the same pass.
		EnableSkillTriggerButton = GUILayout.Toggle(EnableSkillTriggerButton && EnableTapArea, "Skill Trigger Button");
		GUILayout.FlexibleSpace();
		// When the skill trigger button is off, this toggle is forced on, so at least one way to
		// trigger skills stays on.
		EnableAutoSkillTrigger = GUILayout.Toggle(EnableAutoSkillTrigger || !EnableSkillTriggerButton, "Auto Skill Trigger");
		GUILayout.FlexibleSpace();
		EnableSkillGauge = GUILayout.Toggle(EnableSkillGauge, "Skill Gauge");
		GUILayout.FlexibleSpace();
		EnableSkillCheat = GUILayout.Toggle(EnableSkillCheat, "Skill Cheat");
		GUILayout.FlexibleSpace();
		EnableScoreboard = GUILayout.Toggle(EnableScoreboard, "Score Board");
		GUILayout.FlexibleSpace();
		EnableTimingHelper = GUILayout.Toggle(EnableTimingHelper, "Timing Marker");
		GUILayout.FlexibleSpace();
		EnableAttributeMarkers = GUILayout.Toggle(EnableAttributeMarkers, "Attribute Markers");
		GUILayout.FlexibleSpace();
		EnableMarkerParticle = GUILayout.Toggle(EnableMarkerParticle, "Marker Particle");
		GUILayout.FlexibleSpace();
		// Lv1-fixed Marker Particle is cleared whenever Marker Particle is off.
		EnableLv1FixedMarkerParticle = GUILayout.Toggle(EnableMarkerParticle && EnableLv1FixedMarkerParticle, "Lv1-fixed Marker Particle");
		GUILayout.FlexibleSpace();
		EnableStageSet = GUILayout.Toggle(EnableStageSet, "Stage Background");
		GUILayout.FlexibleSpace();
		EnableBackstageMonitor = GUILayout.Toggle(EnableBackstageMonitor, "Backstage Monitor");
		GUILayout.FlexibleSpace();
		EnableSWFCharAnimation = GUILayout.Toggle(EnableSWFCharAnimation, "Band Characters");
		GUILayout.FlexibleSpace();
		EnableTimeline = GUILayout.Toggle(EnableTimeline, "Timeline");
		GUILayout.FlexibleSpace();
		EnableScreenCover = GUILayout.Toggle(EnableScreenCover, "Screen Cover (Fade In/Out)");
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		// The launch step runs after EndArea, so the layout groups are closed before the scene
		// changes.
		if (_selectedStage != NOT_SELECTED && _selectedStage < Stages.Length) {
			// Start up the game
			OtoGameLauncher.Instance.OtoGameSceneName = "OtoGame";
			OtoGameLauncher.Instance.ConclusionSceneName = "OtoTextResult";
			OtoStageConf stagePrefab = Stages[_selectedStage];
			var stageConf = _instantiateStageConf(stagePrefab);
			// Clearing the selection before launching stops a later OnGUI pass from launching the
			// same stage a second time.
			_selectedStage = NOT_SELECTED;
			// The score is expanded for the single track chosen by TrackNumber and stored on the
			// config before it is handed to the launcher.
			stageConf.ExpandedMusicalScore = OtoJsonContainer.ExtractEventSequence(stageConf.MusicalScore, stageConf.TrackNumber);
            OtoGameLauncher.ERROR error = OtoGameLauncher.Instance.LaunchOtoGame(stageConf);
			// The selection has already been cleared, so on an error the menu simply stays open
			// for another choice.
			if (error != OtoGameLauncher.ERROR.NONE) {
				return;
			}
		}
	}
}
