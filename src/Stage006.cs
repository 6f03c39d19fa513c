/*
 * The only handler here reports a wrong answer and passes the pointer event through, so the
 * mistake is marked where the text was released; there is no state to reset.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage006 : BaseStage
{
    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[6];
        }
    }

    public override string HintString
    {
        get
        {
            return "Tap the word 'anywhere'.";
        }
    }

    public override void ResetStage()
    {
       
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnPointerUpText(BaseEventData data)
    {
        AnswerWrong(data);
    }
}
