/*
 * Supplies stage title 75 and an empty hint; reset turns the pass explanation off, and start
 * defers to the base stage.
 */
using UnityEngine;

public class Stage075 : BaseStage {

	public override string QuestionString {
		get { return Word.Stage_Title[75]; }
	}
	public override string HintString {
		get { return string.Empty; }
	}
	
	public override void ResetStage() {
		IsShowPassExplain = false;
	}
	public override void StartStage() {
		base.StartStage();
	}

}
