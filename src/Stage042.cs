/*
 * A counting stage: the add and subtract buttons step an integer up or down by one and show it in
 * the text object, ResetStage returns it to zero, and the done button passes only when the count
 * is exactly 14.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage042 : BaseStage
{
    public GameObject m_countText;
    int count;
    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[42];
        }
    }

    public override string HintString
    {
        get
        {
            return "What's animal weight?";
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
        // There is no lower limit, so the count can go below zero.
        count--;
        m_countText.GetComponent<Text>().text = count.ToString();
    }

    public void OnDoneBtnDown()
    {
        if (count != 14)
            AnswerWrong();
        else
            AnswerRight();
    }
    
}
