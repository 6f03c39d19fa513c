/*
 * A stage with no answer input of its own. Reset sets the base flags and hides the solution. The
 * solution animation slides the button group from y -300 to 0 over 0.3 s, then shows the answer
 * frame and keyboard images, and SolutionReset restores the hidden layout.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Stage037 : BaseStage
{

	public override string QuestionString
	{
		get { return Word.Stage_Title [37]; }
	}

	public override string HintString
	{
		get { return "Look your PC keyboard"; }
	}
	

	public override void ResetStage()
	{
		IsQuestionExist = false;
		IsShowPassAimation = true;


		SolutionReset();
	}
	
	public override void StartStage()
	{
		base.StartStage ();
	}


	public override void ShowSolutionAnimation()
	{
		// Stopping first prevents two overlapping runs from fighting over the same tween.
		StopCoroutine( "SolutionAni");
		StartCoroutine ( "SolutionAni");
	}

	IEnumerator SolutionAni()
	{
		yield return new WaitForSeconds(0.1f);
		
		LeanTween.moveY (m_view.transform.FindChild ("Btn Group").GetComponent<RectTransform>(), 0, 0.3f).setEase(LeanTweenType.easeInOutSine);
		
		yield return new WaitForSeconds(0.3f);

		m_view.transform.FindChild ("Ans Frame Image").gameObject.SetActive (true);
		m_view.transform.FindChild ("Keyboard Image").gameObject.SetActive (true);
	}

	public override void SolutionReset()
	{
		m_view.transform.FindChild ("Btn Group").GetComponent<RectTransform> ().localPosition = new Vector3(0,-300,0);
		m_view.transform.FindChild ("Ans Frame Image").gameObject.SetActive (false);
		m_view.transform.FindChild ("Keyboard Image").gameObject.SetActive (false);
	}
}
