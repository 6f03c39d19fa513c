/*
 * A timed button-order puzzle. ResetStage zeroes the counters on the green and yellow buttons,
 * restores the yellow sprites, rewinds the step counter and clears the clock. StartStage records
 * the start time, which Update turns into seconds and hundredths while Counting is true.
 * OnClickUpButton expects three green presses and then four yellow ones; the fourth yellow press
 * starts ChangeYellowButton, which shows white sprites for two seconds and then sets CanAnswer.
 * Only one more yellow press after that wins. Any other press scores wrong and resets the stage
 * half a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System;

public class Stage032 : BaseStage
{
	public GameObject YellowButtom;
	
	public Sprite YellowButtonSprite;
	public Sprite YellowButtonPressSprite;
	
	public Sprite WhiteButtonSprite;
	public Sprite WhitePressButtonSprite;
	
	public Text TimeText1;
	public Text TimeText2;

	private bool CanAnswer = false;
	
	/// <summary>
	/// Cleared after any scored press, so taps are ignored until the next reset sets it again.
	/// </summary>
	private bool isPlaying = false;
	
	private float startTime;
	
	/// <summary>
	/// The clock runs while this is true; only a correct answer clears it.
	/// </summary>
	private bool Counting = true;
	
	
	/// <summary>
	/// Step counter: values 1–3 expect green, 4–7 expect yellow, and 8 waits for the final yellow
	/// press.
	/// </summary>
	private int AnswerIndex = 1;
	
	public override string QuestionString
	{
		get { return Word.Stage_Title [32]; }
	}
	public override string HintString
	{
		get { return "Watch out the change of the color."; }
	} 
	
	
	public override void ResetStage()
	{
		for (int i = 0; i < m_view.transform.childCount; i++)
		{
			GameObject childGo = m_view.transform.GetChild(i).gameObject;
			// Each named button's counter text sits at child 0 of its child 0.
			if(childGo.name == "Green Button" || childGo.name == "Yellow Button")
			{
				childGo.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "0";
			}
		}
		
		// Stopping the coroutine prevents a pending sprite swap from setting CanAnswer after the
		// reset.
		StopCoroutine("ChangeYellowButton");
		Counting = true;
		
		SpriteState st = new SpriteState();
		YellowButtom.GetComponent<Image>().sprite = YellowButtonSprite;
		st.pressedSprite = YellowButtonPressSprite;
		
		YellowButtom.GetComponent<Button>().spriteState = st;
		
		CanAnswer = false;
		
		AnswerIndex = 1;
		
		isPlaying = true;
		
		TimeSpan t = TimeSpan.FromSeconds(0);
		TimeText1.text = string.Format("{0:D2}",t.Seconds);
		TimeText2.text = string.Format("{0:D2}",t.Milliseconds);
		SolutionReset();
	}
	
	public override void StartStage()
	{
		base.StartStage ();
		startTime = Time.time;
	}
	
	public void Update()
	{
		if(m_view.activeSelf && !IsGameOver && Counting)
		{
			
			// Elapsed time since StartStage. t.Seconds wraps at 60, so the display restarts after
			// a minute.
			TimeSpan t = TimeSpan.FromSeconds(Time.time - startTime);
			
			TimeText1.text = string.Format("{0:D2}",t.Seconds);
			TimeText2.text = string.Format("{0:D3}",t.Milliseconds);
			// Milliseconds are padded to three digits and the last one is dropped to show
			// hundredths. For example, 1.237 s displays as "01" and "23".
			TimeText2.text = TimeText2.text.Substring(0, TimeText2.text.Length - 1);
		}
	}
	
	public void OnClickUpButton(BaseEventData eventData)
	{
		if(!isPlaying)
		{
			return;
		}
		PointerEventData pointerData = (PointerEventData)eventData;
		GameObject parentGo = pointerData.pointerPress;
		Transform numberTrans = parentGo.transform.GetChild (0);
		numberTrans.gameObject.SetActive (true);
		Text numberText = numberTrans.GetChild (0).GetComponent<Text> ();
		// Depends on the counter text being a plain integer, which ResetStage sets to "0".
		int numberValue = int.Parse (numberText.text) + 1;
		
		numberText.text = string.Format ("{0:D}", numberValue);
		
		
		if ((AnswerIndex == 1 || AnswerIndex == 2 || AnswerIndex == 3 ) && parentGo.name == "Green Button" )
		{
			AnswerIndex ++;
		}
		else if ((AnswerIndex == 4 || AnswerIndex == 5 || AnswerIndex == 6 || AnswerIndex == 7) && parentGo.name == "Yellow Button" )
		{
			AnswerIndex ++;
			
			// Only the press that moves the counter to 8 starts the sprite swap.
			if(AnswerIndex == 8)
			{
				StopCoroutine("ChangeYellowButton");
				StartCoroutine("ChangeYellowButton");
			}
		}
		else if (AnswerIndex == 8 && parentGo.name == "Yellow Button" && CanAnswer)
		{
			isPlaying = false;
			AnswerRight(GameHelper.ToCanvasPoint(pointerData.position));
			Counting = false;
		}
		else
		{
			isPlaying = false;
			AnswerWrong(GameHelper.ToCanvasPoint(pointerData.position));
			// The delay lets the wrong-answer feedback play before ResetStage, which also sets
			// isPlaying back to true.
			LeanTween.delayedCall(0.5F, () => {
				ResetStage();
			});
		}
	}
	
	
	/// <summary>
	/// While the white sprite is shown, CanAnswer is still false, so a yellow press in those two
	/// seconds falls to the wrong branch.
	/// </summary>
	IEnumerator ChangeYellowButton()
	{
		SpriteState st = new SpriteState();
		YellowButtom.GetComponent<Image>().sprite = WhiteButtonSprite;
		st.pressedSprite = WhitePressButtonSprite;
		
		YellowButtom.GetComponent<Button>().spriteState = st;
		
		yield return new WaitForSeconds(2);
		
		
		YellowButtom.GetComponent<Image>().sprite = YellowButtonSprite;
		st.pressedSprite = YellowButtonPressSprite;
		
		YellowButtom.GetComponent<Button>().spriteState = st;
		
		CanAnswer = true;
	}
	
	
	public override void ShowSolutionAnimation()
	{
		StopCoroutine( "SolutionAni");
		StartCoroutine ( "SolutionAni");
	}
	
	/// <summary>
	/// Shows Sign Image, scales it from the zero scale set by SolutionReset up to 1.2, then back to
	/// 1, at 0.1 s per step.
	/// </summary>
	IEnumerator SolutionAni()
	{
		m_view.transform.FindChild ("Sign Image").gameObject.SetActive (true);
		
		yield return new WaitForSeconds (0.1f);
		
		LeanTween.scale (m_view.transform.FindChild ("Sign Image").gameObject, Vector3.one * 1.2f, 0.1f).setEase (LeanTweenType.easeOutSine);
		
		yield return new WaitForSeconds (0.1f);
		
		LeanTween.scale (m_view.transform.FindChild ("Sign Image").gameObject, Vector3.one * 1, 0.1f).setEase (LeanTweenType.easeInSine);
	}
	
	
	public override void SolutionReset()
	{
		m_view.transform.FindChild("Sign Image").gameObject.SetActive (false);
		
		m_view.transform.FindChild ("Sign Image").transform.localScale = Vector3.zero;
		
	}
}
