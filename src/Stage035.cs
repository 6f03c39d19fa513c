/*
 * Has no interactive logic of its own; reset only sets the base flags to show the pass explanation
 * and to mark that no question is present.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage035 : BaseStage
{

	public override string QuestionString
	{
		get { return Word.Stage_Title [35]; }
	}
	public override string HintString
	{
		get { return "Just a math equation"; }
	} 

	
	public override void ResetStage()
	{
		IsShowPassExplain = true;
		IsQuestionExist = false;
	}

	public override void StartStage()
	{
		base.StartStage ();
	}
}
