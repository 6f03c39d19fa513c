/*
 * Runs a stage answered by reading the question itself: taps on the options count as wrong, and
 * the solution animation recolours "us" in the question text, then fills a highlight, an arrow, a
 * label and a second highlight in turn. ResetStage calls SolutionReset, so every load starts with
 * empty fills, the plain question text and the label hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Stage_21 : Which is furthest from us.
/// </summary>
public class Stage021 : BaseStage
{
	public GameObject m_HighLightHuman;
	public GameObject m_HighLightUS;
	public GameObject m_Arrow;
	public GameObject m_FurthestText;

	public override string QuestionString
	{
		get { return Word.Stage_Title[21]; }
	}

	public override string HintString
	{
		get { return "Beach is the furthest from the word \"us\"."; }
	}

	/// <summary>
	/// 加载关卡前触发          
	/// 第一步
	/// </summary>
	public override void ResetStage()
	{
		IsShowPassAimation = true;
		// 重置解决方法 
		SolutionReset();
	}
	
	/// <summary>
	/// 关卡开始时触发
	/// </summary>
	public override void StartStage()
	{
		base.StartStage();
	}
	
	/// <summary>
	/// 选项被点击的事件
	/// </summary>
	public void OnWrongBtnClicked(BaseEventData eventData)
	{
		// The cast assumes the handler is wired to a pointer event, and the tap position is passed
		// on so the wrong-answer feedback appears where the player touched.
		PointerEventData pointerData = (PointerEventData)eventData;
		AnswerWrong(pointerData.position);
	}

	/// <summary>
	/// The solution animation.
	/// </summary>
	public override void ShowSolutionAnimation()
	{
		// 显示解决方法动画
		this.StopCoroutine("SolutionAni");
		// Stopping by name first means a second request restarts the sequence instead of running
		// two copies that both add to the same fill amounts.
		this.StartCoroutine("SolutionAni");
	}
	
	/// <summary>
	/// 解决方法动画
	/// </summary>
	IEnumerator SolutionAni() 
	{
		m_view.transform.FindChild("Question Text").FindChild("Question").GetComponent<Text>().text = "Which is furthest from <color=#FFB607FF>us</color>?";
		// Each loop adds 0.05 and waits at least one frame, so this highlight fills in about 20
		// steps; the arrow and second highlight below add 0.03, about 34 steps each.
		while (m_HighLightUS.GetComponent<Image>().fillAmount < 1)
		{
			m_HighLightUS.GetComponent<Image>().fillAmount += 0.05f;
			yield return new WaitForSeconds(0.001f);
		}
		while (m_Arrow.GetComponent<Image>().fillAmount < 1)
		{
			m_Arrow.GetComponent<Image>().fillAmount += 0.03f;
			yield return new WaitForSeconds(0.001f);
		}
		m_FurthestText.SetActive(true);
		while (m_HighLightHuman.GetComponent<Image>().fillAmount < 1)
		{
			m_HighLightHuman.GetComponent<Image>().fillAmount += 0.03f;
			yield return new WaitForSeconds(0.001f);
		}
	}
	
	/// <summary>
	/// 重置关卡的解决方法
	/// </summary>
	public override void SolutionReset()
	{
		m_view.transform.FindChild("Question Text").FindChild("Question").GetComponent<Text>().text = "Which is furthest from us?";
		m_HighLightUS.GetComponent<Image>().fillAmount = 0;
		m_Arrow.GetComponent<Image>().fillAmount = 0;
		m_HighLightHuman.GetComponent<Image>().fillAmount = 0;
		m_FurthestText.SetActive(false);
	}
}
