/*
 * A trick counting stage: add and subtract change a displayed count, but done fails whatever the
 * count is, and the stage passes only through the OnXPointerUp handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage045 : BaseStage {
    public GameObject m_countText;
    int count;
    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[45];
        }
    }

    public override string HintString
    {
        get
        {
            return "Only For Geniuses.";
        }
    }

    public override void ResetStage()
    {
        IsShowPassExplain = false;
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
    /// <summary>
    /// The count is never read, so every press of done is wrong, even at zero.
    /// </summary>
    public void OnDoneBtnDown()
    {
        AnswerWrong();
    }
    public void OnXPointerUp()
    {
        AnswerRight();
    }
}
