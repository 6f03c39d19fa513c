/*
 * Passes once the device's z acceleration stays at or above 0.75 for 0.2 seconds while the stage
 * view is showing. DetectDirection polls each frame and starts or stops WaitToPass as the reading
 * crosses that value, with isPass recording whether the timer is running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Stage_30 : Phone keep back to Sun.
/// </summary>
public class Stage030 : BaseStage
{
    bool isPass;

    public override string QuestionString
    {
        get { return Word.Stage_Title[30]; }
    }

    public override string HintString
    {
        get { return "Keep your phone back to sun."; }
    }

	/// <summary>
	/// 加载关卡前触发          
	/// 第一步
	/// </summary>
	public override void ResetStage()
	{
        isPass = false;
	}
	
	/// <summary>
	/// 关卡开始时触发
	/// </summary>
	public override void StartStage()
	{
		base.StartStage();
        StartCoroutine("DetectDirection");
	}

    IEnumerator DetectDirection()
    {
        while (m_view.activeSelf)
        {
            // In the editor the tilt check is skipped: the timer starts once and the loop exits.
            if (!Application.isEditor)
            {
                if (Input.acceleration.z >= 0.75f && !isPass)
                {
                    isPass = true;
                    StartCoroutine("WaitToPass");
                }
                else if (Input.acceleration.z < 0.75f && isPass)
                {
                    isPass = false;
                    StopCoroutine("WaitToPass");
                }
            }
            else 
            {
                StartCoroutine("WaitToPass");
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForEndOfFrame();
    }

    IEnumerator WaitToPass()
    {
        yield return new WaitForSeconds(0.2f);
        // Checking the view again stops a pass if the stage was left during the 0.2 seconds.
        if(m_view.activeSelf){
            AnswerRight();
        }
    }
}
