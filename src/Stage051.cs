/*
 * A stage with no input or answer handling of its own: it gives the title and hint, and each reset
 * turns the pass explanation off.
 */
using UnityEngine;

public class Stage051 : BaseStage {
    
    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[51];
        }
    }

    public override string HintString
    {
        get
        {
            return "Find the next pattern";
        }
    }

    public override void ResetStage()
    {
        IsShowPassExplain = false;
    }
    public override void StartStage()
    {
        base.StartStage();
    }
}
