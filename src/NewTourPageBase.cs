/*
 * Base for tour pages. It exposes the page sequencer as a NewTourSequencer, which is null if it is
 * another type. After base activation it calls the overridable Tutorial hook while the tutorial is
 * not finished.
 */
using UnityEngine;

public class NewTourPageBase : PageBase {

	public GameObject[] objectsTutorialHilight;

	protected NewTourSequencer GetTourSequencer(){
		return pageSequencer as NewTourSequencer;
	}

	/**
	 * ページ開始.
	 */
	public override void SetActive(PageSequencerBase in_sequencer){
		base.SetActive(in_sequencer);
		if (gameConfig.endTutorialMode == false) {
			Tutorial();
		}
	}

	/**
	 * チュートリアル中ならチュートリアル用に画面をいじる
	 */
	protected virtual void Tutorial(){
	}
}
