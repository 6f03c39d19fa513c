/*
 * A tap-selection stage. Each child of the view is a fruit button; a tap hides its child 0, shows
 * its child 1 and appends its sibling index to answer. Picking sibling 4 and then 0 starts a
 * one-second delay before passing. A third pick scores wrong, cancels any pending pass and resets
 * the stage 0.3 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Stage041 : BaseStage
{
	private bool isFail;

	private string answer;

	public override string QuestionString
	{
		get { return Word.Stage_Title [41]; }
	}
	public override string HintString
	{
		get { return "Pumpkin isn't fruit."; }
	} 
	
	public override void ResetStage()
	{
		answer = string.Empty;
		isFail = false;

		foreach(Transform childTf in m_view.transform)
		{
			if(childTf.GetChild(0) != null)
			{
				childTf.GetChild(0).gameObject.SetActive(true);
			}

			if(childTf.GetChild(1) != null)
			{
				childTf.GetChild(1).gameObject.SetActive(false);
			}
		}

	}
	
	public override void StartStage()
	{
		base.StartStage ();
	}
	
	public void OnUpFruit(BaseEventData eventData)
	{
		if(isFail)
			return;

		PointerEventData pointerData = (PointerEventData)eventData;
				
		GameObject goButton = pointerData.pointerEnter;

		// Only a fruit whose first child is still active counts, so a repeated tap on the same
		// fruit adds nothing.
		if(goButton.transform.GetChild(0) != null && goButton.transform.GetChild(0).gameObject.activeSelf )
		{
			goButton.transform.GetChild(0).gameObject.SetActive(false);

			if(goButton.transform.GetChild(1) != null )
			{
				goButton.transform.GetChild(1).gameObject.SetActive(true);
			}

			answer += goButton.transform.GetSiblingIndex().ToString();

		    // A third pick fails even during the pass delay. For example, "40" followed by "2"
		    // gives "402", so the pending DelayToPass is stopped. Order also matters: "04" never
		    // passes.
		    if(answer.Length >= 3)
			{
				isFail = true;
				StopCoroutine("DelayToPass");
				AnswerWrong();
				StartCoroutine("DelayToFail");
			}
			else if(answer == "40")
			{
				StartCoroutine("DelayToPass");
			}
		}
	}

	IEnumerator DelayToPass()
	{
		yield return new WaitForSeconds(1f);

		// Skips scoring if the view was closed during the wait.
		if(m_view.activeSelf)
		{
			AnswerRight();
		}
	}

	IEnumerator DelayToFail()
	{
		yield return new WaitForSeconds(0.3f);
		
		if(m_view.activeSelf)
		{
			ResetStage();
		}
	}


}
