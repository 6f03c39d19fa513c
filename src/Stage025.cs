/*
 * Passes when the number typed on the keypad is exactly "00". Keys append their own label text to
 * the display, ResetStage and the reset button set it back to "0", and a correct entry plays a
 * short slide of a second zero label before AnswerRight.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Stage_25 : Maximum number.
/// </summary>
public class Stage025 : BaseStage
{
	public GameObject m_inputText;
	public GameObject m_zeroText;

	private bool isInit = false;
	private Vector3 m_zeroTextInitPos;

	public override string QuestionString
	{
		get { return Word.Stage_Title[25]; }
	}

	public override string HintString
	{
		get { return "Infinity is maximum"; }
	}
	
	/// <summary>
	/// 加载关卡前触发          
	/// 第一步
	/// </summary>
	public override void ResetStage()
	{
		m_inputText.GetComponent<Text>().text = "0";

		m_zeroText.SetActive (false);
		// The zero label's starting position is captured only on the first reset, so later resets
		// can undo the slide that PlayPassAnimation applies.
		if (!isInit) {
			isInit = true;
			m_zeroTextInitPos = m_zeroText.GetComponent<RectTransform>().anchoredPosition;
		}
		m_zeroText.GetComponent<RectTransform> ().anchoredPosition = m_zeroTextInitPos;
	}
	
	/// <summary>
	/// 关卡开始时触发
	/// </summary>
	public override void StartStage()
	{
		base.StartStage();
	}

	public void OnNumButtonDown(BaseEventData eventData)
	{
		PointerEventData pointerEventData = (PointerEventData)eventData;
		// Input stops once the display holds 15 characters.
		if (m_inputText.GetComponent<Text> ().text.Length > 14) {
			return;
		}
		// A leading "0" is replaced by any other digit, so "0" then 7 shows "7", while pressing 0
		// on "0" appends and gives "00".
		if (m_inputText.GetComponent<Text> ().text == "0" && pointerEventData.pointerEnter.GetComponent<Text> ().text != "0") {
			m_inputText.GetComponent<Text> ().text = pointerEventData.pointerEnter.GetComponent<Text> ().text;
			return;
		} 
		m_inputText.GetComponent<Text> ().text += pointerEventData.pointerEnter.GetComponent<Text> ().text;
	}

	public void OnEnterButtonDown(BaseEventData eventData)
	{
		if (m_inputText.GetComponent<Text> ().text == "00") {
			StartCoroutine("PlayPassAnimation",eventData);
		} else {
			AnswerWrong(eventData);
		}
	}
	
	public void OnResetButtonDown(BaseEventData eventData)
	{
		m_inputText.GetComponent<Text> ().text = "0";
	}

	IEnumerator PlayPassAnimation(BaseEventData eventData)
	{
		m_inputText.GetComponent<Text> ().text = "0";
		m_zeroText.SetActive (true);
		// The zero label moves 10 units right over 0.5 seconds, and the wait of the same length
		// lets the move finish before the stage is passed.
		LeanTween.move (m_zeroText.GetComponent<RectTransform> (), m_zeroText.GetComponent<RectTransform> ().anchoredPosition + Vector2.right * 10f, 0.5f);
		yield return new WaitForSeconds (0.5f);
		AnswerRight(eventData);
	}
}
