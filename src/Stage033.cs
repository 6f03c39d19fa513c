/*
 * A counter stage where add and subtract buttons change an integer shown in m_countText, and the
 * done button passes only when the value is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/*++ ans 1
		
	
--*/
public class Stage033 : BaseStage
{

	public GameObject m_countText;


	private int count = 0;

	public override string QuestionString
	{
		get { return Word.Stage_Title [33]; }
	}
	public override string HintString
	{
		get { return "Anser the question."; }
	} 

	
	public override void ResetStage()
	{
		IsShowPassExplain = true;

		count = 0;

		m_countText.GetComponent<Text>().text = count.ToString();
	}

	public override void StartStage()
	{
		base.StartStage ();
	}

	public void OnAddBtnDown()
	{
		count ++;
		m_countText.GetComponent<Text>().text = count.ToString();
	}

	public void OnSubBtnDown()
	{
		// There is no lower bound, so the count can go negative and is displayed that way.
		count --;
		m_countText.GetComponent<Text>().text = count.ToString();
	}

	public void OnDoneBtnDown()
	{
		if (count != 1)
		{
			AnswerWrong();
		}
		else
		{
			AnswerRight();
		}
	}

	
}
