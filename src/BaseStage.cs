/*
 * Base for the puzzle stages. Subclasses supply the question text, the hint text and a reset, and
 * they report results through AnswerRight and AnswerWrong. IsGameOver gates both reports, so a run
 * accepts at most one correct answer and no answer at all after EndStage.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public  abstract class BaseStage :MonoBehaviour,IBaseStage {
    public GameObject m_view;
    [HideInInspector]
    public bool IsShowPassExplain;
    [HideInInspector]
    public bool IsShowPassAimation;

    public abstract string QuestionString { get; }
    public abstract string HintString { get; }
    public abstract void ResetStage();
    [HideInInspector]
    public bool IsQuestionExist = true;

    public bool IsGameOver { get; set; }

    /// <summary>
    /// Parses the first three characters of the GameObject's name, so a stage named "012..." gives
    /// 12. A shorter or non-numeric name throws.
    /// </summary>
    public int StageNum {
        get
        {
            return int.Parse(name.Substring(0, 3));
        }
    }

    public virtual void StartStage()
    {
        IsGameOver = false;
        m_view.SetActive(true);
    }
    public virtual void EndStage()
    {
        IsGameOver = true;
        // Stops stage coroutines such as delayed passes and light cycles, so they cannot fire
        // after the stage ends.
        StopAllCoroutines();
    }
    public void ContinueStage()
    {
        // Reset runs before start so that a coroutine a subclass starts in StartStage begins from
        // the reset state.
        ResetStage();
        StartStage();
        m_view.SetActive(true);
        IsGameOver = false;
    }
    public virtual void PauseStage() { }
    public virtual void ResumeStage() { }

    public void AnswerRight()
    {
        AnswerRight(Vector2.zero);
    }
    public void AnswerRight(BaseEventData data)
    {
        AnswerRight(GameHelper.ToCanvasPoint(((PointerEventData)data).position));
    }

    //答题正确
    public void AnswerRight(Vector2 imgPos)
    {
        if (IsGameOver) 
            return;
        // IsGameOver is set before the report, so a second correct event in the same run returns
        // at once.
        IsGameOver = true;
        og.GameMgr.AnswerCorrect(imgPos);
    }
    public void AnswerWrong()
    {
        AnswerWrong(Vector2.zero);
    }
    public void AnswerWrong(BaseEventData data)
    {
        AnswerWrong(GameHelper.ToCanvasPoint(((PointerEventData)data).position));
    }
    //答题错误
    public void AnswerWrong(Vector2 imgPos)
    {
        if (IsGameOver) return;
        // This leaves IsGameOver false, so mistakes can be reported again and again.
        og.GameMgr.AnswerMistake(imgPos);
    }
    public virtual void ShowSolutionAnimation()
    {
        
    }
    public virtual void SolutionReset()
    {
        
    }
}
