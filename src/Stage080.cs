/*
 * Shows a solution by lighting four highlight images found by name under the stage view, three
 * named false and one named true. The animation switches them on after 0.1 seconds. Reset runs
 * SolutionReset, which hides them again.
 */
using UnityEngine;
using System.Collections;

public class Stage080 : BaseStage {

	public override string QuestionString {
		get { return Word.Stage_Title[8]; }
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
		StopCoroutine("SolutionAni");
		StartCoroutine("SolutionAni");
	}
	
	IEnumerator SolutionAni() {
		yield return new WaitForSeconds (0.1f);
		// FindChild with a plain name looks only at direct children of m_view, so the images must
		// sit there under exactly these names.
		m_view.transform.FindChild ("High Light False 01 Image").gameObject.SetActive (true);
		m_view.transform.FindChild ("High Light False 02 Image").gameObject.SetActive (true);
		m_view.transform.FindChild ("High Light False 03 Image").gameObject.SetActive (true);
		m_view.transform.FindChild ("High Light True Image").gameObject.SetActive (true);
	}
	public override void SolutionReset() {
		m_view.transform.FindChild ("High Light False 01 Image").gameObject.SetActive (false);
		m_view.transform.FindChild ("High Light False 02 Image").gameObject.SetActive (false);
		m_view.transform.FindChild ("High Light False 03 Image").gameObject.SetActive (false);
		m_view.transform.FindChild ("High Light True Image").gameObject.SetActive (false);
	}
}
