/*
 * Timed puzzle in which the numbers 1 to 9 must be tapped in order within 30 seconds. Update
 * redraws the countdown from startTime each frame. A wrong tap costs 3 seconds by moving startTime
 * back. Running out marks the answer wrong and restarts the clock after half a second. Nine
 * correct taps give the right answer.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage071 : BaseStage {

	public GameObject NumberGroup;
	public Text TimeText1;
	public Text TimeText2;
	public Text TextSubstract3;
	private int AnswerNum;
	private float startTime;
	private Color32 Normal = new Color32(236,71,48,255);
	private Color32 Tapped = new Color32(176,227,38,255);
	private bool isWrong;
	
	
	
	public override string QuestionString {
		get { return Word.Stage_Title[71]; }
	}
	public override string HintString {
		get { return string.Empty; }
	}
	
	public override void ResetStage() {
		IsShowPassExplain = false;
		for (int i = 0; i < NumberGroup.transform.childCount; ++i) {
			NumberGroup.transform.GetChild(i).GetComponent<Text>().color = Normal;
		}
		AnswerNum = 0;
		TimeSpan t = TimeSpan.FromSeconds( 0 );
		TimeText1.text=string.Format("{0}", t.Seconds);
		TimeText2.text=string.Format("{0:D3}", t.Milliseconds);
		TextSubstract3.gameObject.SetActive (false);
	}
	
	public override void StartStage() {
		base.StartStage();
		startTime = Time.time;
	}
	
	public void Update() {
		if (m_view.activeSelf && !IsGameOver && !isWrong) {
			// Remaining time is 30 minus elapsed. Milliseconds are formatted to three digits and
			// then trimmed to two, so 12.345 seconds left shows "12" and "34".
			TimeSpan t = TimeSpan.FromSeconds( (30 - (Time.time - startTime)));
			TimeText1.text=string.Format("{0}", t.Seconds);
			TimeText2.text=string.Format("{0:D3}", t.Milliseconds);
			TimeText2.text = TimeText2.text.Substring(0, TimeText2.text.Length - 1);
			// A negative span has negative Seconds, so overshoot between frames is caught too.
			// isWrong then halts further checks until WaitTime resets the clock.
			if ((t.Seconds == 0 && t.Milliseconds < 10) || t.Seconds < 0){
				isWrong = true;
				AnswerWrong();
				StopCoroutine("WaitTime");
				StartCoroutine("WaitTime");
			}
		}
	}

	/* 按钮按下 */
	public void OnNumberPointerUp(BaseEventData eventData)
	{
		// An already-tapped or out-of-order number is not AnswerNum + 1, so it counts as a
		// mistake.
		PointerEventData pointdata = (PointerEventData)eventData;
		GameObject numberObj = pointdata.pointerPress;
		int objNum = int.Parse (numberObj.GetComponent<Text> ().text);
		if ( objNum == AnswerNum + 1) {
			AnswerNum ++;
			numberObj.GetComponent<Text> ().color = Tapped;
		} else {
			StopCoroutine("Mistake");
			StartCoroutine("Mistake");
			startTime -= 3;
		}
		if (AnswerNum == 9)
			AnswerRight ();
	}
	
	IEnumerator WaitTime() {
		yield return new WaitForSeconds(0.5f);
		startTime = Time.time;
		isWrong = false;
	}
	IEnumerator Mistake() {
		TextSubstract3.gameObject.SetActive (true);
		OGCommonAnimations.Instance.ShakeGameObject(og.GameMgr.Stages.GameGroup.gameObject,0.3f,0.3f);
		OGCommonAnimations.Instance.ShakeGameObject(og.GameMgr.Scenes.Game.m_UIGroup,0.3f,0.3f);
		yield return new WaitForSeconds(0.5f);
		TextSubstract3.gameObject.SetActive (false);
	}
}
