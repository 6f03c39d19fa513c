/*
 * A two-choice stage: the left bus handler passes and the right bus handler fails, and each reset
 * turns the pass explanation on.
 */
using UnityEngine;

public class Stage044 : BaseStage {

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[44];
        }
    }

    public override string HintString
    {
        get
        {
            return "The fact that you can't see the passenger doors.";
        }
    }

    public override void ResetStage()
    {
        // This is set again on every reset, not only the first.
        IsShowPassExplain = true;
    }
    public override void StartStage()
    {
        base.StartStage();
    }
    public void OnClickUpBusLeft()
    {
        AnswerRight();
    }
    public void OnClickUpBusRight()
    {
        AnswerWrong();
    }

}
