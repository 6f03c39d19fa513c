/*
 * Shows a pants picture whose answer is explained by an animation: the front view shrinks and
 * moves left, a back view slides out beside it, then numbered markers appear one at a time.
 * SolutionReset puts every piece back so the animation can be replayed from the start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Stage_24 : Pants have how may holes.
/// </summary>
public class Stage024 : BaseStage
{
    const int pantsHoles = 5;
    public RectTransform Pants;
    public RectTransform PantsBack;
    public Transform SolutionNumberGroup;

    public override string QuestionString
    {
        get { return Word.Stage_Title[24]; }
    }

    public override string HintString
    {
        get { return "2 holes"; }
    }

    /// <summary>
    /// 加载关卡前触发          
    /// 第一步
    /// </summary>
    public override void ResetStage()
    {
        // 需要显示解决方法按钮
        IsShowPassExplain = true;

        // 问题能否显示
        IsQuestionExist = true;

        // 显示通关动画
        IsShowPassAimation = true;
    }

    /// <summary>
    /// 关卡开始时触发
    /// </summary>
    public override void StartStage()
    {
        base.StartStage();
    }

    /// <summary>
    /// The solution animation.
    /// </summary>
    public override void ShowSolutionAnimation()
    {
        // 显示解决方法动画
        StopCoroutine("SolutionAni");
        // Stopping by name first restarts the sequence rather than running two copies that start
        // the same tweens again.
        StartCoroutine("SolutionAni");
    }

    IEnumerator SolutionAni()
    {
        float time = 0.3f;
        LeanTween.scale(Pants, new Vector3(0.655f, 0.655f, 0.655f), time).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveX(Pants, -243f, time).setEase(LeanTweenType.easeInOutSine);
        // Each wait matches the 0.3-second tween, so the back view appears only after the front
        // view has finished moving.
        yield return new WaitForSeconds(time);
        PantsBack.gameObject.SetActive(true);
        LeanTween.moveX(PantsBack, 377f, time).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(time);
        // Markers are revealed in child order, one every 0.3 seconds, so three children take 0.9
        // seconds.
        for (int i = 0; i < SolutionNumberGroup.transform.childCount; ++i) 
        {
            SolutionNumberGroup.transform.GetChild (i).gameObject.SetActive (true);
            yield return new WaitForSeconds (time);
        }
    }

    /// <summary>
    /// 重置关卡的解决方法
    /// </summary>
    public override void SolutionReset()
    {
        Pants.localPosition = new Vector3(0, 70, 0);
        Pants.localScale = Vector3.one;
        PantsBack.gameObject.SetActive(false);
        // The back view starts hidden at x -243, the spot the front view moves to, so it seems to
        // slide out from behind it towards 377.
        PantsBack.localPosition = new Vector3(-243, 70, 0);
        for (int i = 0; i < SolutionNumberGroup.transform.childCount; ++i) 
        {
            SolutionNumberGroup.transform.GetChild (i).gameObject.SetActive (false);
        }
    }
}
