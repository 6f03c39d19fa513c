/*
 * Multiple-choice puzzle with three toggle options, B, C and D, each showing a tick while
 * selected. The done button gives the right answer only when all three are selected, and reset
 * clears them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage073 : BaseStage {
	public GameObject TickB;
	public GameObject TickC;
	public GameObject TickD;
	private bool BSelected = false;
	private bool CSelected = false;
	private bool DSelected = false;
	
	public override string QuestionString {
		get { return Word.Stage_Title[73]; }
	}
	public override string HintString {
		get { return string.Empty; }
	}
	
	public override void ResetStage() {
		IsShowPassExplain = false;
		BSelected = false;
		CSelected = false;
		DSelected = false;
		TickB.SetActive (BSelected);
		TickC.SetActive (CSelected);
		TickD.SetActive (DSelected);
	}
	
	public override void StartStage() {
		base.StartStage();
	}
	
	/* 做完按钮 */
	public void OnDoneBtnPointerUp() {
		if (BSelected == true && CSelected == true && DSelected == true)
			AnswerRight ();
		else
			AnswerWrong ();
	}
	/* 选项按下 */
	public void OnBCDBtnPointerUp(BaseEventData eventData)
	{
		// The option is identified by the first letter of the pressed object's name, and any other
		// letter changes nothing. Each press toggles the option, so a second press deselects it.
		PointerEventData pointdata = (PointerEventData)eventData;
		GameObject optionObj = pointdata.pointerPress;
		if (optionObj.name.Substring(0,1) == "B") {
			BSelected = !BSelected;
			TickB.SetActive (BSelected);
		} else if (optionObj.name.Substring(0,1) == "C") {
			CSelected = !CSelected;
			TickC.SetActive (CSelected);
		} else if (optionObj.name.Substring(0,1) == "D") {
			DSelected = !DSelected;
			TickD.SetActive (DSelected);
		}
	}
}
