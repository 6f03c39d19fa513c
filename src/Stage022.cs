/*
 * Passes the stage when the player leaves the app and comes back while the stage view is showing,
 * and a tap on the image counts as wrong unless a pass is already pending. Both the
 * resume-from-pause callback and ResumeStage clear isGameRunning before starting DelayToPass, so
 * only the first of them triggers a pass per reset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Stage_22 : Disappearing elephant.
/// </summary>
public class Stage022 : BaseStage
{
	private bool isGameRunning;
	private bool isPassing;

	public override string QuestionString
	{
		get { return Word.Stage_Title[22]; }
	}

	public override string HintString
	{
		get { return "Power off app. Now you don't see the elephant"; }
	}

	/// <summary>
	/// 加载关卡前触发          
	/// 第一步
	/// </summary>
	public override void ResetStage()
	{
		isGameRunning = true;

		StopCoroutine("DelayToPass");
		isPassing = false;
	}
	
	/// <summary>
	/// 关卡开始时触发
	/// </summary>
	public override void StartStage()
	{
		base.StartStage();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(m_view.activeSelf && isGameRunning && !pauseStatus)
		{
			isGameRunning = false;

			//一定要关掉前一个在运行的协同程序，要不然可能会导致在场景切换中又去调用ResetStage函数，然后调用了下面的DelayToPass协同程序  
			StopCoroutine("DelayToPass");
			StartCoroutine("DelayToPass");
		}
	}

	public override void ResumeStage()
	{
		base.ResumeStage();
		if (isGameRunning)
		{
			isGameRunning = false;
			StopCoroutine("DelayToPass");
			StartCoroutine("DelayToPass");
		}
	}
	
	IEnumerator DelayToPass()
	{
		isPassing = true;
		// The view is checked after the 0.6-second wait, so a stage that was hidden during that
		// time is not passed.
		yield return new WaitForSeconds(0.6f);
		if(m_view.activeSelf){
			AnswerRight();
		}
	}

	public void OnPointerUpImage(BaseEventData eventData)
	{
		if(isPassing)
			return;
		AnswerWrong(eventData);
	}
}
