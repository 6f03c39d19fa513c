/*
 * A counting stage with the same controls as the other counter stages: add and subtract step an
 * integer by one and display it, reset sets it to zero, and done passes only at a count of 6.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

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

    public override void ResetStage()
    {
        count = 0;
        m_countText.GetComponent<Text>().text = count.ToString();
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
        // Any other count, including a negative one, is answered wrong.
        if (count != 6)
            AnswerWrong();
        else
            AnswerRight();
    }
}
