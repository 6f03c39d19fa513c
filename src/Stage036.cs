/*
 * A drag stage where dragging the feet word onto the answer panel passes. Dragging the men image
 * only rotates it, and releasing it scores wrong. ResetStage records the word's start position on
 * the first call, then restores it and clears the rotation each time. isStageOver blocks further
 * drags after a pass.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage036 : BaseStage
{
	public GameObject m_FeetText;
	public GameObject m_answerPanel;
	public GameObject m_menImage;
	

	private Vector2 m_FeetTextInitPos;

	private bool isInit;

	private bool isStageOver;

	public override string QuestionString
	{
		get { return Word.Stage_Title [36]; }
	}

	public override string HintString
	{
		get { return "Put word of feet to word of shoulder"; }
	}
	public override void ResetStage()
	{
		if(!isInit)
		{
			isInit = true;
			m_FeetTextInitPos = m_FeetText.GetComponent<RectTransform>().anchoredPosition;
		}

		isStageOver = false;


		m_FeetText.GetComponent<RectTransform>().anchoredPosition = m_FeetTextInitPos;

		m_menImage.GetComponent<RectTransform> ().eulerAngles = Vector3.zero;
	}

	public override void StartStage()
	{
		base.StartStage ();
	}

	public void OnFeetTextDrag(BaseEventData eventData)
	{
		if(isStageOver)
			return;
		PointerEventData pointerData = (PointerEventData)eventData;

		Vector2 pointerDelta = pointerData.delta;
		
		// Converts the screen-pixel delta to layout units with the factor 2272 / Screen.height.
		m_FeetText.GetComponent<RectTransform>().anchoredPosition = 
			new Vector2(m_FeetText.GetComponent<RectTransform>().anchoredPosition.x + pointerDelta.x * (2272f / Screen.height),
			            m_FeetText.GetComponent<RectTransform>().anchoredPosition.y + pointerDelta.y * (2272f / Screen.height));

		// The test uses the pointer position, not the word's rectangle, so the finger itself must
		// be over the panel.
		if(RectTransformUtility.RectangleContainsScreenPoint(m_answerPanel.GetComponent<RectTransform>(), pointerData.position, Camera.main))
		{
			AnswerRight(GameHelper.ToCanvasPoint(pointerData.position));
			isStageOver = true;
		}

	}

	public void OnMenImageGroupDrag(BaseEventData eventData)
	{
		if(isStageOver)
			return;

		PointerEventData pointerData = (PointerEventData)eventData;

		Vector2 pointerDelta = pointerData.delta;

		// Turns a circular drag around the screen centre into degrees of rotation. For a pointer
		// in the top-right, a drag 10 px right and 4 px up gives -10 + 4 = -6, a clockwise turn.
		float value = Mathf.Sign(pointerData.position.y - Screen.height / 2f) * -pointerData.delta.x
					+ Mathf.Sign(pointerData.position.x - Screen.width / 2f) * pointerData.delta.y;

		m_menImage.GetComponent<RectTransform> ().eulerAngles = m_menImage.GetComponent<RectTransform> ().eulerAngles + Vector3.forward * value;
	}

	public void OnMenImageGroupUp(BaseEventData eventData)
	{
		// The image always snaps back on release, and the release is scored wrong even though
		// dragging it cannot pass.
		m_menImage.GetComponent<RectTransform> ().eulerAngles = Vector3.zero;

		AnswerWrong(eventData);
	}

}
