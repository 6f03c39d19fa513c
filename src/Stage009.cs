/*
 * Runs a rub-away puzzle. Each drag event over the cigarette lowers its alpha, and once it is
 * nearly transparent the smoke sprite is swapped and a 0.6-second delayed pass starts. isPassing
 * stops pointer-up from reporting a wrong answer while that pass is pending. A hand animation
 * demonstrates the rubbing, and SolutionReset, called from ResetStage, hides it again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage009 : BaseStage
{
    public GameObject m_CigarettesImage;
    public Image SmokesImage;
    public Sprite SmokesSprite;
    public Sprite SmokesNoSprite;
    public RectTransform Hand;

    bool isPassing;

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[9];
        }
    }

    public override string HintString
    {
        get
        {
            return "Rub the ‘smoke’ that seems to come from the cigarette.";
        }
    }

    public override void ResetStage()
    {
        // Stopping the pending pass first means a reset cannot be followed by a stale correct
        // answer.
        StopCoroutine("DelayToPass");
        isPassing = false;
        m_CigarettesImage.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        SmokesImage.sprite = SmokesSprite;
        SolutionReset();//重置演示动画
    }

    public override void StartStage()
    {
        base.StartStage();
    }


    // 绑定事件  香烟 拖拽事件
    public void OnDropCigarettesOff(BaseEventData eventData)
    {
        Image cigarettesImage = m_CigarettesImage.GetComponent<Image>();
        // Alpha falls by 2/255 per event above 0.9 and by 20/255 at or below it. From full
        // opacity, 13 events reach 229/255 and 11 more reach 9/255, so about 24 events clear the
        // cigarette.
        if (cigarettesImage.color.a <= 0.9f)
        {
            cigarettesImage.color = new Color(1, 1, 1, cigarettesImage.color.a - (20f / 255f));
        }
        else
        {
            cigarettesImage.color = new Color(1, 1, 1, cigarettesImage.color.a - (2f / 255f));
        }
        // Alpha is forced to exactly 0; later drags keep entering this branch and restart the
        // delayed pass.
        if (cigarettesImage.color.a <= 0.1f)
        {
            cigarettesImage.color = new Color(1, 1, 1, 0);
            SmokesImage.sprite = SmokesNoSprite;
            StopCoroutine("DelayToPass");
            // The string form lets StopCoroutine cancel it by name. The coroutine runs at once up
            // to its first wait, so isPassing is set before this handler returns.
            StartCoroutine("DelayToPass", eventData);
        }
    }
    IEnumerator DelayToPass(BaseEventData eventData)
    {
        isPassing = true;
        yield return new WaitForSeconds(0.6f);
        // The pass only counts if the stage's view is still shown after the wait.
        if (m_view.activeSelf)
        {
            AnswerRight(eventData);
        }
    }
    // 绑定事件  不拉到烟圈 抬起事件
    public void OnPointerUpNoSign(BaseEventData eventData)
    {
        if(isPassing)
        {
            return;
        }
        AnswerWrong(eventData);
    }

    public override void ShowSolutionAnimation()
    {
       
        StopCoroutine("SolutionAni");
        StartCoroutine("SolutionAni");
    }

    /// <summary>
    /// Swings the hand between x -450 and x -350 three times, at 0.3 seconds per move, then drops
    /// it to y -470.
    /// </summary>
    IEnumerator SolutionAni()
    {
        Hand.gameObject.SetActive(true);
        float t = 0.3f;
        LeanTween.moveX(Hand, -450,t).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(t);
        LeanTween.moveX(Hand, -350, t).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(t);
        LeanTween.moveX(Hand, -450, t).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(t);
        LeanTween.moveX(Hand, -350, t).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(t);
        LeanTween.moveX(Hand, -450, t).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(t);
        LeanTween.moveX(Hand, -350, t).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(t);
        LeanTween.moveY(Hand, -470, t).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(t);
    }

    public override void SolutionReset()
    {
        Hand.localPosition = new Vector3(-400, -390, 0);
        Hand.gameObject.SetActive(false);
    }
}
