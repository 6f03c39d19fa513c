/*
 * Lets the player reorder three number labels by dragging and drop a dot label into PassPanel,
 * then checks both when OK is pressed. The order lives in the labels' sibling indices under
 * m_view: OnDragNum changes indices as a label crosses x thresholds and slides the displaced
 * neighbour into its slot, and OnEndDragNum snaps the dragged label to the slot of its final
 * index. m_canMove is cleared at each drag end and set again when the snap tween completes, so new
 * drags are ignored while a label is still settling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Stage_28 : Move nums and move dot.
/// </summary>
public class Stage028 : BaseStage
{
	public RectTransform DotText;
	public RectTransform PassPanel;

	private bool m_canMove;
	private bool m_isOkToPass;
	private bool m_isInit;
	private Vector2 DotTextPos;
	private Vector2 leftSlotPos;
	private Vector2 middleSlotPos;
	private Vector2 rightSlotPos;

	public override string QuestionString
	{
		get { return Word.Stage_Title[28]; }
	}

	public override string HintString
	{
		get { return "Watch out the dot."; }
	}

	/// <summary>
	/// 加载关卡前触发          
	/// 第一步
	/// </summary>
	public void InitStage()
	{
		// This records each number's home slot by name: leftSlotPos belongs to "Num 5 Text",
		// middleSlotPos to 3 and rightSlotPos to 4. The slots are later used by sibling order, so
		// index 0 is the left slot, 1 the middle and 2 the right.
		foreach (Transform trans in m_view.transform)
		{
			if(trans.name == "Num 5 Text")
			{
				leftSlotPos = trans.GetComponent<RectTransform>().anchoredPosition;
			}
			else if(trans.name == "Num 3 Text")
			{
				middleSlotPos = trans.GetComponent<RectTransform>().anchoredPosition;
			}
			else if(trans.name == "Num 4 Text")
			{
				rightSlotPos = trans.GetComponent<RectTransform>().anchoredPosition;
			}
		}
		// The dot's home is recorded once so both ResetStage and a missed drop can return it
		// there.
		DotTextPos = DotText.anchoredPosition;
	}

	public override void ResetStage()
	{
		m_canMove = false;
		m_isOkToPass = false;
		if (!m_isInit)
		{
			m_isInit = true;
			InitStage();
		}
		Transform three = null;
		Transform four = null;
		foreach (Transform trans in m_view.transform)
		{
			if(trans.name == "Num 5 Text")
			{
				trans.GetComponent<RectTransform>().anchoredPosition = leftSlotPos;
			}
			else if(trans.name == "Num 3 Text")
			{
				trans.GetComponent<RectTransform>().anchoredPosition = middleSlotPos;
				three = trans;
			}
			else if(trans.name == "Num 4 Text")
			{
				trans.GetComponent<RectTransform>().anchoredPosition = rightSlotPos;
				four = trans;
			}
		}
		// Four is placed before three on purpose: from an order of 4, 3, 5, moving 4 to index 2
		// gives 3, 5, 4 and moving 3 to index 1 gives 5, 3, 4, whereas the reverse order of calls
		// would leave 3, 5, 4.
		if (four != null)
		{
			four.SetSiblingIndex(2);
		}
		if (three != null)
		{
			three.SetSiblingIndex(1);
		}
		DotText.anchoredPosition = DotTextPos;
	}
	
	/// <summary>
	/// 关卡开始时触发
	/// </summary>
	public override void StartStage()
	{
		base.StartStage();
		m_canMove = true;
	}

	public void OnDragNum(BaseEventData eventData)
	{
		if(!m_canMove)
		{
			return;
		}
		PointerEventData pointerEventData = (PointerEventData)eventData;
		Vector2 moveVector = pointerEventData.delta;
		GameObject dragObj = pointerEventData.pointerDrag;
		RectTransform numRect = dragObj.GetComponent<RectTransform>();

		dragObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(dragObj.GetComponent<RectTransform>().anchoredPosition.x + moveVector.x * (2272 / (float)Screen.height), dragObj.GetComponent<RectTransform>().anchoredPosition.y + moveVector.y * (2272 / (float)Screen.height));
		// Thresholds differ by direction: the left label takes the middle index once its x reaches
		// -85, but the middle one goes back left only below -150, so a label near that boundary
		// does not flip every frame. The right boundary is 150 both ways.
		int index = dragObj.transform.GetSiblingIndex();
		if (index == 0 && numRect.anchoredPosition.x >= -85f)
		{
			dragObj.transform.SetSiblingIndex(1);
			// After SetSiblingIndex(1) the label that was in the middle has shifted to index 0, so
			// GetChild(0) is that neighbour and it slides to the left slot's x.
			Transform child = m_view.transform.GetChild(0);
			if (child != null)
			{
				LeanTween.moveX(child.GetComponent<RectTransform>(),leftSlotPos.x,0.1f);
			}
		}
		else if (index == 1 && numRect.anchoredPosition.x < -150f)
		{
			dragObj.transform.SetSiblingIndex(0);
			Transform child = m_view.transform.GetChild(1);
			if (child != null)
			{
				LeanTween.moveX(child.GetComponent<RectTransform>(),middleSlotPos.x,0.1f);
			}
		}
		else if (index == 1 && numRect.anchoredPosition.x >= 150f)
		{
			dragObj.transform.SetSiblingIndex(2);
			Transform child = m_view.transform.GetChild(1);
			if (child != null)
			{
				LeanTween.moveX(child.GetComponent<RectTransform>(),middleSlotPos.x,0.1f);
			}
		}
		else if (index == 2 && numRect.anchoredPosition.x < 150f)
		{
			dragObj.transform.SetSiblingIndex(1);
			Transform child = m_view.transform.GetChild(2);
			if (child != null)
			{
				LeanTween.moveX(child.GetComponent<RectTransform>(),rightSlotPos.x,0.1f);
			}
		}
	}

	public void OnEndDragNum(BaseEventData eventData)
	{
		m_canMove = false;
		PointerEventData pointerEventData = (PointerEventData)eventData;
		GameObject dragObj = pointerEventData.pointerDrag;
		RectTransform numRect = dragObj.GetComponent<RectTransform>();

		Vector2 pos;
		// Index 0, 1 or any other value maps to the left, middle or right slot, so the label is
		// always snapped to one of the three recorded positions.
		if (dragObj.transform.GetSiblingIndex() == 0)
		{
			pos = leftSlotPos;
		}
		else if (dragObj.transform.GetSiblingIndex() == 1)
		{
			pos = middleSlotPos;
		}
		else
		{
			pos = rightSlotPos;
		}
		LeanTween.move(numRect, pos, 0.1f).setOnComplete(()=> 
                                                         {
			m_canMove = true;
		});
	}

	public void OnDragDotText(BaseEventData eventData)
	{
		if(!m_canMove)
		{
			return;
		}
		PointerEventData pointerEventData = (PointerEventData)eventData;
		Vector2 moveVector = pointerEventData.delta;
		GameObject dragObj = pointerEventData.pointerDrag;
		// Uses the same screen-to-canvas scaling as the number drag.
		dragObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(dragObj.GetComponent<RectTransform>().anchoredPosition.x + moveVector.x * (2272 / (float)Screen.height), dragObj.GetComponent<RectTransform>().anchoredPosition.y + moveVector.y * (2272 / (float)Screen.height));
	}

	public void OnEndDragDotText(BaseEventData eventData)
	{
		m_canMove = false;
		PointerEventData pointerEventData = (PointerEventData)eventData;
		GameObject dragObj = pointerEventData.pointerDrag;
		RectTransform dotRect = dragObj.GetComponent<RectTransform>();

		// The drop is judged by the release point: inside PassPanel the dot tweens to PassPanel's
		// anchored position and enables the pass, outside it returns home and disables it.
		bool isContains = RectTransformUtility.RectangleContainsScreenPoint(PassPanel, pointerEventData.position, Camera.main);
		if (isContains)
		{
			LeanTween.move(dotRect, PassPanel.anchoredPosition, 0.1f).setOnComplete(()=> 
			                                                                        { 
				m_canMove = true;
				m_isOkToPass = true;
			});
		}
		else
		{
			LeanTween.move(dotRect, DotTextPos, 0.1f).setOnComplete(()=> 
 	                                                                { 
				m_canMove = true;
				m_isOkToPass = false;
			});
		}
	}

	public void OnOkButtonClick(BaseEventData eventData)
	{
		// The check reads names at sibling indices 0, 1 and 2, so it passes only for the order 3,
		// 4, 5 with the dot already dropped; the starting order 5, 3, 4 fails.
		if (m_isOkToPass 
		    && m_view.transform.GetChild(0).name == "Num 3 Text" 
		    && m_view.transform.GetChild(1).name == "Num 4 Text"
		    && m_view.transform.GetChild(2).name == "Num 5 Text")
		{
			AnswerRight(GameHelper.ToCanvasPoint(((PointerEventData)eventData).position));
		}
		else
		{
			AnswerWrong(GameHelper.ToCanvasPoint(((PointerEventData)eventData).position));
		}
	}
}
