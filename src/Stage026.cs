/*
 * Solved in two steps: the skirt must first be dragged away, and only then can the boy be dragged
 * into PassPanel to pass. A looping coroutine jiggles the boy while he is not held; dragging him
 * sets m_isPressBoy and cancels his tweens, and a wrong release tweens him back and clears the
 * flags. ResetStage restores positions, alpha and scale, and captures the home positions once
 * through InitStage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Stage_26 : Drag skirt and drag boy urinal.
/// </summary>
public class Stage026 : BaseStage
{
	public Image GirlsSkirtImage;
	public GameObject PeeBoyImage;
	public RectTransform PassPanel;

	private bool m_canMove;
	private bool m_isMoveOutSkirt;
	private bool m_isPressBoy;

	private bool m_isInit;
	private Vector2 m_PeeBoyImagePos;
	private Vector2 m_GirlsSkirtImagePos;
	private Vector2 m_GirlsSkirtImageOnFloorPos;

	public override string QuestionString
	{
		get { return Word.Stage_Title[26]; }
	}

	public override string HintString
	{
		get { return "Take off the girls skirt."; }
	}
	
	/// <summary>
	/// 加载关卡前触发          
	/// 第一步
	/// </summary>
	public void InitStage()
	{
		m_PeeBoyImagePos = PeeBoyImage.GetComponent<RectTransform>().anchoredPosition;
		m_GirlsSkirtImagePos = GirlsSkirtImage.GetComponent<RectTransform>().anchoredPosition;
		// The floor position is fixed here rather than read from the scene; the skirt tweens there
		// once it is dragged off.
		m_GirlsSkirtImageOnFloorPos = new Vector2(230, -450);
	}

	public override void ResetStage()
	{
		GirlsSkirtImage.color = new Color(GirlsSkirtImage.color.r, GirlsSkirtImage.color.g, GirlsSkirtImage.color.b, 1);
		m_canMove = false;
		m_isMoveOutSkirt = false;
		m_isPressBoy = false;
		if (!m_isInit)
		{
			m_isInit = true;
			InitStage();
		}
		PeeBoyImage.GetComponent<RectTransform>().anchoredPosition = m_PeeBoyImagePos;
		// Very short tweens restore alpha and scale, undoing the fade and shrink of an earlier
		// pass.
		LeanTween.alpha(PeeBoyImage.GetComponent<RectTransform>(), 1,0.01f);
		LeanTween.scale(PeeBoyImage.GetComponent<RectTransform>(), new Vector3(1, 1, 1), 0.01f);
		GirlsSkirtImage.GetComponent<RectTransform>().anchoredPosition = m_GirlsSkirtImagePos;
		GirlsSkirtImage.GetComponent<RectTransform>().localRotation = Quaternion.Euler(Vector3.zero);
	}
	
	/// <summary>
	/// 关卡开始时触发
	/// </summary>
	public override void StartStage()
	{
		base.StartStage();
		m_canMove = true;
		StopCoroutine("BoyShake");
		StartCoroutine("BoyShake");
	}

	IEnumerator BoyShake()
	{
		// The loop never ends by itself; StartStage and a successful drop stop it by name. While
		// the boy is held it waits a frame, otherwise it makes two 5-unit nudges of 0.05 seconds
		// each way and pauses 0.5 seconds, a 0.7-second cycle.
		while(true)
		{
			if (m_isPressBoy)
			{
				yield return new WaitForEndOfFrame();
			}
			else
			{
				for (int i = 0; i < 2; i++)
				{
					LeanTween.move(PeeBoyImage.GetComponent<RectTransform>(), m_PeeBoyImagePos + new Vector2(5f, 5f), 0.05f);
					yield return new WaitForSeconds(0.05f);
					LeanTween.move(PeeBoyImage.GetComponent<RectTransform>(), m_PeeBoyImagePos, 0.05f);
					yield return new WaitForSeconds(0.05f);
				}
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	public void OnDrapGirlsSkirtImage(BaseEventData eventData)
	{
		if (m_isMoveOutSkirt)
		{
			return;
		}
		PointerEventData pointerEventData = (PointerEventData)eventData;
		Vector2 moveVector = pointerEventData.delta;
		GameObject dragObj = pointerEventData.pointerDrag;
		// The drag delta is in screen pixels and is scaled by 2272 divided by the screen height;
		// on a 1136-pixel-high screen a 10-pixel move shifts the skirt 20 units.
		dragObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(dragObj.GetComponent<RectTransform>().anchoredPosition.x + moveVector.x * (2272 / (float)Screen.height), dragObj.GetComponent<RectTransform>().anchoredPosition.y + moveVector.y * (2272 / (float)Screen.height));
	}

	public void OnClickUpGirlsSkirtImage(BaseEventData eventData)
	{
		if (m_isMoveOutSkirt)
		{
			AnswerWrong(GameHelper.ToCanvasPoint(((PointerEventData)eventData).position));
			return;
		}
		PointerEventData pointerEventData = (PointerEventData)eventData;
		GameObject dragObj = pointerEventData.pointerDrag;
		// Only a release more than 10 pixels from the press counts as removing the skirt; a
		// shorter drag is treated as a tap, counts as wrong and snaps the skirt back home.
		if (Vector2.Distance(pointerEventData.pressPosition, pointerEventData.position) > 10f)
		{
			m_isMoveOutSkirt = true;
			LeanTween.move(dragObj.GetComponent<RectTransform>(), m_GirlsSkirtImageOnFloorPos, 0.1f);
			LeanTween.rotateLocal(dragObj, Vector3.forward * 29.46f, 0.1f);
		}
		else 
		{
			AnswerWrong(GameHelper.ToCanvasPoint(pointerEventData.position));
			dragObj.GetComponent<RectTransform>().anchoredPosition = m_GirlsSkirtImagePos;
		}
	}

	public void OnDragBoy(BaseEventData eventData)
	{
		if (!m_canMove)
		{
			return;
		}
		// Cancelling the boy's tweens stops the current jiggle from fighting the drag, and
		// m_isPressBoy keeps the coroutine from starting new ones.
		LeanTween.cancel(PeeBoyImage);
		m_isPressBoy = true;
		PointerEventData pointerEventData = (PointerEventData)eventData;
		Vector2 moveVector = pointerEventData.delta;
		GameObject dragObj = pointerEventData.pointerDrag;
		dragObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(dragObj.GetComponent<RectTransform>().anchoredPosition.x + moveVector.x * (2272 / (float)Screen.height), dragObj.GetComponent<RectTransform>().anchoredPosition.y + moveVector.y * (2272 / (float)Screen.height));
	}

	public void OnClickUpBoy(BaseEventData eventData)
	{
		PointerEventData pointerEventData = (PointerEventData)eventData;
		GameObject dragObj = pointerEventData.pointerDrag;
		RectTransform boyRect = dragObj.GetComponent<RectTransform>();

		// Dragging stays blocked after release until the return tween completes; on a pass it
		// stays blocked.
		m_canMove = false;
		// The release point is tested against PassPanel in screen space with the main camera, and
		// the drop passes only if the skirt is already off.
		bool isContains = RectTransformUtility.RectangleContainsScreenPoint(PassPanel, pointerEventData.position, Camera.main);
		if (m_isMoveOutSkirt && isContains)
		{
			StopCoroutine("BoyShake");
			LeanTween.alpha(boyRect, 0, 0.3f);
			LeanTween.scale(boyRect, new Vector3(0.5f, 0.5f, 0.5f), 0.3f);
			LeanTween.move(boyRect, PassPanel.anchoredPosition, 0.3f).setOnComplete(()=> 
			                                                                        {
				AnswerRight(GameHelper.ToCanvasPoint(pointerEventData.position));
			});
		}
		else
		{
			AnswerWrong(GameHelper.ToCanvasPoint(pointerEventData.position));
			LeanTween.move(boyRect, m_PeeBoyImagePos, 0.1f).setOnComplete(()=> 
			                                                              {
				m_canMove = true;
				m_isPressBoy = false;
			});
		}
	}
}
