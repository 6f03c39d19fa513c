/*
 * A drag-then-flip stage. The player drags the mouse image onto the input panel, then turns the
 * device until acceleration y reaches 0.75. ResetStage stores the image's starting layout position
 * once and restores it on each call. StartStage launches DetectDirection, which polls every frame.
 * Once isDrag is latched, it answers right 0.2 s after the tilt crosses the threshold. In the
 * editor the tilt check is skipped and the drop alone passes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System;

public class Stage034 : BaseStage
{

	public GameObject m_mouseImage;
	public GameObject m_inputPanel;

	private Vector2 m_mouseImageInitPos;

	/// <summary>
	/// Tracks whether the tilt is currently above the threshold, so only a fresh crossing can
	/// trigger a pass.
	/// </summary>
	private bool isUpsideDown;

	/// <summary>
	/// Latched when the image reaches the panel; from then on, further drag events are ignored.
	/// </summary>
	private bool isDrag;

	private bool isInit;

	public override string QuestionString
	{
		get { return Word.Stage_Title [34]; }
	}
	public override string HintString
	{
		get { return "Phone screen up side down."; }
	} 

	
	public override void ResetStage()
	{
		isUpsideDown = false;
		isDrag = false;

		if(!isInit)
		{
			isInit = true;
			m_mouseImageInitPos = m_mouseImage.GetComponent<RectTransform>().anchoredPosition;
		}

		m_mouseImage.GetComponent<RectTransform>().anchoredPosition = m_mouseImageInitPos;
	}

	public override void StartStage()
	{
		base.StartStage ();

		StartCoroutine ("DetectDirection");
	}

	IEnumerator DetectDirection()
	{
		while(m_view.activeSelf)
		{
			if (!Application.isEditor) 
			{
				// This is edge detection. If the device is already tilted before the drop,
				// isUpsideDown is already true, so the player must tilt it back below 0.75 and up
				// again to pass.
				if(Input.acceleration.y >= 0.75f && !isUpsideDown)
				{
					
					isUpsideDown = true;
					if(isDrag)
					{
						yield return new WaitForSeconds(0.2f);
						AnswerRight();
					}
				}
				else if(Input.acceleration.y < 0.75f && isUpsideDown)
				{
					isUpsideDown = false;
				}
			} 
			else
			{
				if(isDrag)
				{
					isUpsideDown = true;

					yield return new WaitForSeconds(0.2f);
					AnswerRight();
					break;
				}
			}
			
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForEndOfFrame();
	}

	public void OnMouseImageDrag(BaseEventData eventData)
	{
		if(isDrag)
			return;
		PointerEventData pointerData = (PointerEventData)eventData;

		// Drags are ignored while the dragged object's scale is not exactly one.
		if(pointerData.pointerDrag.GetComponent<RectTransform>().localScale != Vector3.one)
			return;

		Vector2 pointerDelta = pointerData.delta;

		// The pixel delta is scaled by 2272 / Screen.height. On a 1136-pixel-tall screen, for
		// example, each pixel of movement shifts the image by 2 units.
		m_mouseImage.GetComponent<RectTransform>().anchoredPosition = 
			new Vector2(m_mouseImage.GetComponent<RectTransform>().anchoredPosition.x + pointerDelta.x * (2272f / Screen.height),
			            m_mouseImage.GetComponent<RectTransform>().anchoredPosition.y + pointerDelta.y * (2272f / Screen.height));

		// The hit test uses Input.mousePosition rather than the event position. Once inside, the
		// image snaps to the panel's anchoredPosition in 0.1 s.
		if(RectTransformUtility.RectangleContainsScreenPoint(m_inputPanel.GetComponent<RectTransform>(), Input.mousePosition, Camera.main))
		{
			LeanTween.move(m_mouseImage.GetComponent<RectTransform>(), m_inputPanel.GetComponent<RectTransform>().anchoredPosition,0.1f);
			isDrag = true;
		}

	}

	public void OnMouseImageUp(BaseEventData eventData)
	{
		PointerEventData pointerData = (PointerEventData)eventData;
		if(pointerData.pointerPress.GetComponent<RectTransform>().localScale != Vector3.one)
			return;
		
		// A release at exactly the press position, meaning a tap with no movement, scores wrong.
		if(pointerData.pressPosition.Equals(pointerData.position))
		{
			AnswerWrong(eventData);
		}

	}
}
