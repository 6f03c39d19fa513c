/*
 * Counter puzzle: add and subtract buttons step a count shown in m_countText, and the done button
 * accepts only a count of 4. Reset sets the count back to 0.
 */
using UnityEngine;

public class Stage072 : BaseStage {
	
	private const int CircleNum = 4;
	
	public GameObject m_countText;
	
	private int count;
	
	
	public override string QuestionString {
		get { return Word.Stage_Title[72]; }
	}
	public override string HintString {
		get { return "2 holes"; }
	}
	
	public override void ResetStage() {
		IsShowPassExplain = false;
		count = 0;
		m_countText.GetComponent<UnityEngine.UI.Text>().text = count.ToString();
	}
	
	public override void StartStage() {
		base.StartStage();
	}
	
	public void OnAddBtnDown(){
		count++;
		m_countText.GetComponent<UnityEngine.UI.Text>().text = count.ToString();
	}
	public void OnSubBtnDown(){
		// There is no lower bound, so the count can go negative.
		count--;
		m_countText.GetComponent<UnityEngine.UI.Text>().text = count.ToString();
	}
	
	public void OnDoneBtnDown() {
		if (count != CircleNum)
			AnswerWrong();
		else
			AnswerRight();
	}
}
