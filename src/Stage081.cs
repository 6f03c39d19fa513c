/*
 * Reveals the solution as three children of SolutionGroup, shown one after another; reset hides
 * them again.
 */
using UnityEngine;
using System.Collections;

public class Stage081 : BaseStage {
	public Transform SolutionGroup;

	public override string QuestionString {
		get { return Word.Stage_Title[81]; }
	}
	public override string HintString {
		get { return string.Empty; }
	}
	
	public override void ResetStage() {
		IsShowPassAimation = true;
		SolutionReset();
	}
	
	public override void StartStage() {
		base.StartStage();
	}
	
	
	public override void ShowSolutionAnimation() {
		// Stopping by name first makes a repeated request restart the reveal instead of running
		// two at once.
		StopCoroutine("SolutionAni");
		StartCoroutine("SolutionAni");
	}
	
	IEnumerator SolutionAni() {
		// A 0.3-second start delay and 0.4-second gaps show the pieces at 0.3, 0.7 and 1.1
		// seconds. The group needs at least three children.
		float time = 0.4f;
		yield return new WaitForSeconds (0.3f);
		SolutionGroup.GetChild(0).gameObject.SetActive (true);
		yield return new WaitForSeconds (time);
		SolutionGroup.GetChild(1).gameObject.SetActive (true);
		yield return new WaitForSeconds (time);
		SolutionGroup.GetChild(2).gameObject.SetActive (true);
	}
	public override void SolutionReset() {
		SolutionGroup.GetChild(0).gameObject.SetActive (false);
		SolutionGroup.GetChild(1).gameObject.SetActive (false);
		SolutionGroup.GetChild(2).gameObject.SetActive (false);
	}
}
