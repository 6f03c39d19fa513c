/*
 * Keeps the scene covered by a black panel until the player drags the lever down, then clears the
 * panel and passes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Stage_23 : Where is light switch.
/// </summary>
public class Stage023 : BaseStage
{
	public GameObject m_darkPanel;

	public override string QuestionString
	{
		get { return Word.Stage_Title[23]; }
	}

	public override string HintString
	{
		get { return "Find the lever"; }
	}
	
	/// <summary>
	/// 加载关卡前触发          
	/// 第一步
	/// </summary>
	public override void ResetStage()
	{
		m_darkPanel.GetComponent<Image>().color = Color.black;
	}
	
	/// <summary>
	/// 关卡开始时触发
	/// </summary>
	public override void StartStage()
	{
		base.StartStage();
	}

	public void OnLeverImageUp(BaseEventData eventData)
	{
		PointerEventData pointerEventData = (PointerEventData)eventData;
		// Screen y grows upward, so the release must end more than 100 pixels below the press: a
		// press at y 600 released at y 450 gives -150 and passes, while shorter or upward drags do
		// nothing.
		if (pointerEventData.position.y - pointerEventData.pressPosition.y < -100f)
		{
			m_darkPanel.GetComponent<Image>().color = Color.clear;
			AnswerRight(eventData);
		}
	}
}
