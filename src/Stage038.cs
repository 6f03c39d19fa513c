/*
 * A dot-drag stage. Dragging the dot word onto the answer panel snaps it into place and latches
 * isDargDot. Tapping the answer text after that passes, while tapping it earlier scores wrong.
 * ResetStage stores the dot's start position on the first call and restores it each time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/*--

	-- ans .
	
	
-- */
public class Stage038 : BaseStage
{
	public GameObject m_DotText;
	public GameObject m_answerPanel;

	private Vector2 m_DotTextInitPos;

	private bool isInit;

	private bool isDargDot;

	public override string QuestionString
	{
		get { return Word.Stage_Title [38]; }
	}

	public override string HintString
	{
		get { return "Use dot in question word to complete answer"; }
	}
	public override void ResetStage()
	{
		if(!isInit)
		{
			isInit = true;
			m_DotTextInitPos = m_DotText.GetComponent<RectTransform>().anchoredPosition;
		}

		isDargDot = false;
		// Re-enabled here because a successful drop turns it off, after which the dot no longer
		// receives pointer events.
		m_DotText.GetComponent<Text>().raycastTarget = true;

		m_DotText.GetComponent<RectTransform>().anchoredPosition = m_DotTextInitPos;
	}

	public override void StartStage()
	{
		base.StartStage ();
	}

	public void OnDotTextDrag(BaseEventData eventData)
	{
		if(isDargDot)
			return;
		PointerEventData pointerData = (PointerEventData)eventData;
		
		Vector2 pointerDelta = pointerData.delta;
		m_DotText.GetComponent<RectTransform>().anchoredPosition = 
			new Vector2(m_DotText.GetComponent<RectTransform>().anchoredPosition.x + pointerDelta.x * (2272f / Screen.height),
			            m_DotText.GetComponent<RectTransform>().anchoredPosition.y + pointerDelta.y * (2272f / Screen.height));

		// Hit-tests the pointer position, then tweens the dot to the panel's anchoredPosition over
		// 0.2 s and locks further dragging.
		if(RectTransformUtility.RectangleContainsScreenPoint(m_answerPanel.GetComponent<RectTransform>(), pointerData.position, Camera.main))
		{
			LeanTween.move(m_DotText.GetComponent<RectTransform>(), (Vector3)m_answerPanel.GetComponent<RectTransform>().anchoredPosition, 0.2f);
			isDargDot = true;
			m_DotText.GetComponent<Text>().raycastTarget = false;
		}
	}

	public void OnAnswerTextDown()
	{
		if(isDargDot)
		{
			AnswerRight();
		}
		else
		{
			AnswerWrong();
		}
	}


}
