/*
 * Pressing the down button scales it to 1.5 times over 0.2 seconds and back over 0.2 seconds, then
 * answers right; ResetStage restores its scale.
 */
using UnityEngine;
using System.Collections;

public class Stage007 : BaseStage
{
    public GameObject m_liftBtnDownImage;

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[7];
        }
    }

    public override string HintString
    {
        get
        {
            return "Press the down-arrow button.";
        }
    }

    public override void ResetStage()
    {
        m_liftBtnDownImage.GetComponent<RectTransform>().localScale = Vector3.one;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    // 绑定事件  down电梯按钮 按下事件
    public void OnLiftDownBtnImageDown()
    {
        // Repeated presses start overlapping coroutines, but the IsGameOver check in AnswerRight
        // counts only the first one to finish.
        StartCoroutine("PlayLiftBtnAnimation");
    }
    IEnumerator PlayLiftBtnAnimation()
    {
        LeanTween.scale(m_liftBtnDownImage, Vector3.one * 1.5f, 0.2f).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.2f);
        LeanTween.scale(m_liftBtnDownImage, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.2f);
        AnswerRight();
    }

}
