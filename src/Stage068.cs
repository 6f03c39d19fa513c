/*
 * Supplies stage title 68 and an empty hint; reset turns the pass explanation on, and start defers
 * to the base stage.
 */
using UnityEngine;

public class Stage068 : BaseStage {

	public override string QuestionString {
		get { return Word.Stage_Title[68]; }
	}
	public override string HintString {
		get { return string.Empty; }
	}
	
	public override void ResetStage() {
		IsShowPassExplain = true;
	}
	public override void StartStage() {
		base.StartStage();
	}
}
