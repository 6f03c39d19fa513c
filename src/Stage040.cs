/*
 * A counter stage where add and subtract buttons change an integer shown in m_countText, and the
 * done button passes only when the value is 3. OnYPointerUp scores wrong every time it is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/*++ ans 3
		
	
--*/
public class Stage040 : BaseStage
{

	
	public GameObject m_countText;


	
	private int count = 0;

	public override string QuestionString
	{
		get { return Word.Stage_Title [40]; }
	}
	public override string HintString
	{
		get { return "Tap gold axe and silver axe with 2 fingers at the same time."; }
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
		// There is no lower bound, so the count can go below zero.
		count --;
		m_countText.GetComponent<Text>().text = count.ToString();
	}
	
	public void OnDoneBtnDown()
	{
		if (count != 3)
		{
			AnswerWrong();
		}
		else
		{
			AnswerRight();
		}
	}
	
	public void OnYPointerUp()
	{
		AnswerWrong ();
	}
	
}
