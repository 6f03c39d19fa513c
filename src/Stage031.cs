/*
 * A shake-to-reveal counting puzzle in which the player shakes the device to bring out hidden
 * apples, then picks the total number of apples. ResetStage picks random visible and hidden counts
 * and shows that many tree apples. On the first call only, it records the hidden apple images'
 * layout positions; every call then collapses those images to the origin and hides them.
 * StartStage restarts GameLoop, which adds up time spent above an acceleration threshold. After
 * half a second of shaking it tweens the apples back out, plays a sound and enables scoring. The
 * solution animation bobs a phone image up and down.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Stage031 : BaseStage
{
	public GameObject m_hideAppleImageGroup;
	public GameObject m_AppleTreeImageGroup;
	public RectTransform Phone;
	public GameObject SHAKE;
	public GameObject Arrow;
	
	private List<Vector2> initPos;
	private Vector3 lastAcceleration;
	private bool isInit;
	private float shakeCount;
	private int AppleNum;
	private int ShowAppleNum;
	private int HideAppleNum;

	private bool CanAnswer;

	public override string QuestionString
	{
		get { return Word.Stage_Title [31]; }
	}
	public override string HintString
	{
		get { return "Shake tree to find out apples."; }
	} 

	
	public override void ResetStage()
	{

		CanAnswer = false;

		// Random.Range with int arguments excludes the maximum, so ShowAppleNum is always 2 and
		// HideAppleNum is 1 or 2, giving AppleNum 3 or 4.
		ShowAppleNum = Random.Range (2,3);
		HideAppleNum = Random.Range (1,3);
		AppleNum = ShowAppleNum + HideAppleNum;
		
		// All hidden images stay in play, but only the first HideAppleNum are opaque; the rest get
		// alpha 0. For example, with HideAppleNum 2, children 0 and 1 show and child 2 is
		// invisible.
		for (int i=0;i<m_hideAppleImageGroup.transform.childCount;i++)
		{
			if (HideAppleNum > i)
			{
				m_hideAppleImageGroup.transform.GetChild(i).GetComponent<Image>().color = new Color(1,1,1,1);
			}
			else
			{
				m_hideAppleImageGroup.transform.GetChild(i).GetComponent<Image>().color = new Color(1,1,1,0);
			}
		}

		// Tree apples are switched by activation rather than alpha: children with an index below
		// ShowAppleNum are active.
		for (int i=0;i<m_AppleTreeImageGroup.transform.childCount;i++)
		{
			if (ShowAppleNum > i)
			{
				m_AppleTreeImageGroup.transform.GetChild(i).gameObject.SetActive(true);
			}
			else
			{
				m_AppleTreeImageGroup.transform.GetChild(i).gameObject.SetActive(false);
			}
		}


		// Positions must be captured before the loop below moves every apple to zero; capturing
		// them on a later reset would record the collapsed positions.
		if(!isInit)
		{
			isInit = true;
			initPos = new List<Vector2> ();
			foreach (Transform appleUI in m_hideAppleImageGroup.transform) 
			{
				initPos.Add (appleUI.GetComponent<RectTransform> ().anchoredPosition);
			}

		}


		// Every hidden apple starts from the anchor origin at full scale, which is where GameLoop
		// tweens it out from.
		foreach (Transform appleUI in m_hideAppleImageGroup.transform) 
		{
			appleUI.gameObject.SetActive (false);
			appleUI.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			appleUI.GetComponent<RectTransform>().localScale = Vector3.one;
		}

		shakeCount = 0;

		lastAcceleration = Input.acceleration;




		SolutionReset ();

	}

	public override void StartStage()
	{
		base.StartStage ();

		// Stopping by name first keeps only one GameLoop running when the stage is started again.
		StopCoroutine ("GameLoop");
		StartCoroutine ("GameLoop");
	}


	IEnumerator GameLoop()
	{


		Debug.Log ("Start GameLoop");
		while(m_view.activeSelf)
		{
				Debug.Log("!UNITY_EDITOR");
				Vector3 curAcceleration = Input.acceleration;
				// Magnitude is in units of gravity. shakeCount sums the frame times above 2.5 and
				// is not cleared between shakes, so the frames need not be consecutive.
				if (curAcceleration.magnitude > 2.5f)
			{
				shakeCount += Time.deltaTime;
				Debug.Log("Acceleration");
			}

			// At 60 fps, 30 qualifying frames give exactly 0.5, which is not enough; the 31st
			// frame brings the total to about 0.517 and triggers the reveal.
			if(shakeCount > 0.5f)
			{
				int index = 0;
				foreach (Transform appleUI in m_hideAppleImageGroup.transform) 
				{
					appleUI.gameObject.SetActive(true);
					// index lines up with initPos because both loops walk the same transform in
					// child order.
					LeanTween.move(appleUI.GetComponent<RectTransform>(),initPos[index],0.2f);
					index++;
				}

				Singleton<OGAudioMgr>.Instance.PlaySfx(og.GameMgr.Audio.BtnClickSFX);

				// Until this point, NumBtnClicked scores every press as wrong.
				CanAnswer = true;

				break;
			}

			yield return new WaitForEndOfFrame();
		}
		
	}

	public void NumBtnClicked(BaseEventData eventData)
	{
		PointerEventData pointerData = (PointerEventData)eventData;
		GameObject parentGo = pointerData.pointerPress;

		if(CanAnswer)
		{
			// The pressed object's first child holds the label, and it is compared as a string
			// with AppleNum.
			if (parentGo.transform.GetChild(0).GetComponent<Text>().text == AppleNum.ToString())
			{
				//Right
				AnswerRight();
				
			}
			else
			{
				AnswerWrong();
				//Wrong
			}
		}
		else
		{
			AnswerWrong();
		}
	}

	public override void ShowSolutionAnimation()
	{
		StopCoroutine ("SolutionAni");
		StartCoroutine ("SolutionAni");
	}

	/// <summary>
	/// Shows the phone and arrow and hides the SHAKE label, then moves the phone between y 90 and
	/// -50 three times at 0.3 s per leg before showing SHAKE again.
	/// </summary>
	IEnumerator SolutionAni()
	{
		float time = 0.3f;
		Phone.gameObject.SetActive (true);
		SHAKE.SetActive (false);
		Arrow.SetActive (true);
		yield return new WaitForSeconds (time);
		LeanTween.moveY (Phone.GetComponent<RectTransform>(), 90, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (time);
		LeanTween.moveY (Phone.GetComponent<RectTransform>(), -50, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (time);
		LeanTween.moveY (Phone.GetComponent<RectTransform>(), 90, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (time);
		LeanTween.moveY (Phone.GetComponent<RectTransform>(), -50, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (time);
		LeanTween.moveY (Phone.GetComponent<RectTransform>(), 90, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (time);
		LeanTween.moveY (Phone.GetComponent<RectTransform>(), -50, time).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds (time);
		SHAKE.SetActive (true);
	}

	public override void SolutionReset()
	{
		// Undoes SolutionAni: the phone returns to its local origin and is hidden, and the SHAKE
		// and Arrow visibility is restored.
		Phone.localPosition = Vector3.zero;
		Phone.gameObject.SetActive (false);
		SHAKE.SetActive (true);
		Arrow.SetActive (false);
	}
}
