/*
 * A stage with no input or answer handling of its own: it supplies the title and an empty hint,
 * and each reset turns the pass explanation off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class Stage053 : BaseStage
{

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[53];
        }
    }

    public override string HintString
    {
        get
        {
            return string.Empty;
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
