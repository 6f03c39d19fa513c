/*
 * Holds only a wrong-answer handler; ResetStage just marks the question as present.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage004 : BaseStage
{
    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[4];
        }
    }

    public override string HintString
    {
        get
        {
            return "Think it’s something to do with the previous questions.";
        }
    }

    public override void ResetStage()
    {
        IsQuestionExist = true;
    }
    public override void StartStage()
    {
        base.StartStage();
    }
    public void OnWrongBtn(BaseEventData eventData)
    {
        PointerEventData Ped = (PointerEventData)eventData;
        GameObject go = Ped.pointerPress;
        // Reports at the anchored position of the object that received the press, read from
        // pointerPress.
        AnswerWrong( go.GetComponent<RectTransform>().anchoredPosition );
    }

}
