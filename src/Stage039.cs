/*
 * A time-entry stage. Digit keys build a string of up to four characters shown through a "__:__"
 * mask, the back key clears the whole entry, and enter passes only when the string is "0637".
 * isStagePass blocks all keys after a pass.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage039 : BaseStage
{

	public GameObject m_inputText;

	private string answerString;

	private bool isStagePass;

	public override string QuestionString
	{
		get { return Word.Stage_Title [39]; }
	}

	public override string HintString
	{
		get { return "Plus 42 minutes to the time from left to right, you'll know the answer."; }
	}

	public override void ResetStage()
	{

		IsShowPassExplain = true;

		isStagePass = false;

		answerString = string.Empty;

		m_inputText.GetComponent<Text>().text = "__:__";
	}

	public override void StartStage()
	{
		base.StartStage ();
	}

	public void OnKeyboardUp(BaseEventData eventData)
	{
		if(isStagePass)
			return;
		PointerEventData pointerData = (PointerEventData)eventData;
		GameObject btnObj = pointerData.pointerPress;

		if (btnObj.name == "Button Enter") 
		{
			if(answerString == "0637")
			{
				AnswerRight();
				isStagePass = true;
			}
			else
			{
				AnswerWrong();
			}

		}
		else if(btnObj.name == "Button Back")
		{
			// Back clears the entire entry rather than removing the last digit.
			answerString = string.Empty;
			m_inputText.GetComponent<Text>().text = "__:__";
		}
		else
		{
			// Extra keys past four characters are ignored. For example, after the keys 0, 6 and 3
			// the display reads "06:3_".
			if(answerString.Length < 4)
			{
				answerString += btnObj.GetComponentInChildren<Text>().text;

				switch(answerString.Length)
				{
				case 1:
					m_inputText.GetComponent<Text>().text = answerString[0] + "_:__";
					break;
				case 2:
					// The empty string between the two chars matters, because char + char would
					// add them as numbers instead of joining them.
					m_inputText.GetComponent<Text>().text = answerString[0] + "" + answerString[1] + ":__";
					break;
				case 3:
					m_inputText.GetComponent<Text>().text = answerString[0] + "" + answerString[1] + ":" + answerString[2] + "_";
					break;
				case 4:
					m_inputText.GetComponent<Text>().text = answerString[0] + "" + answerString[1] + ":" + answerString[2] + "" + answerString[3];
					break;
				}
			}


		}


	}
}
