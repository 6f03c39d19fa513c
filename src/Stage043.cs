using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Counter stage whose only accepted answer is 6.
/// </summary>
public class Stage043 : BaseStage
{
    public GameObject m_countText;
    int count;

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[43];
        }
    }

    public override string HintString
    {
        get
        {
            return "What's fruit weight?";
        }
    }

    /// <summary>
    /// Only the field is cleared here, so the label keeps its last value until the next button
    /// press.
    /// </summary>
    public override void ResetStage()
    {
        count = 0;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnAddBtnDown()
    {
        count++;
        m_countText.GetComponent<Text>().text = count.ToString();
    }

    public void OnSubBtnDown()
    {
        count--;
        m_countText.GetComponent<Text>().text = count.ToString();
    }

    public void OnDoneBtnDown()
    {
        // 6 is the only accepted answer.
        if (count != 6)
            AnswerWrong();
        else
            AnswerRight();
    }
}
