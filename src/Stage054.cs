/*
 * A three-letter word stage: key presses fill the slots of m_inputText left to right, Back clears
 * the last filled one, and done joins them and passes only on "TON", the same text the hint shows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage054 : BaseStage
{
    public Text[] m_inputText = new Text[3];
    string Answer = "TON";

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[54];
        }
    }

    public override string HintString
    {
        get
        {
            return "TON";
        }
    }

    public override void ResetStage()
    {
        IsShowPassExplain = false;
        foreach (Text txt in m_inputText)
            txt.text = null;
    }
    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnDoneBtnImageDown(BaseEventData eventData)
    {
        // Starting from null works: joining null and empty slots gives an empty string, so the
        // length checks below never see null.
        string inputString = null;
        foreach (Text txt in m_inputText)
        {
            inputString += txt.text;
        }

        Debug.Log(inputString + Answer);

        if (inputString == Answer)
            AnswerRight();
        else
        {
            AnswerWrong(eventData);
        }
    }

    public void OnKeyboardUp(BaseEventData eventData)
    {
        PointerEventData data = (PointerEventData)eventData;
        GameObject inputObj = data.pointerPress;


        if (inputObj.name == "Button Enter")
        {
            OnDoneBtnImageDown(eventData);
        }
        else if(inputObj.name == "Button Back")
        {
            
            string inputString = null;
            foreach (Text txt in m_inputText)
            {
                inputString += txt.text;
            }
            if (inputString.Length > 0)
            {
                // With one letter per slot, the joined length minus one is the last filled slot:
                // "TO" clears slot 1.
                m_inputText[inputString.Length -1].text = null;
            }
            return;
        }
        else
        {
            string inputString = null;
            foreach (Text txt in m_inputText)
            {
                inputString += txt.text;
            }
            // There are three slots, so a fourth letter is ignored; otherwise the length is the
            // index of the next empty slot.
            if (inputString.Length < 3)
            {
                m_inputText[inputString.Length].text = inputObj.transform.GetChild(0).GetComponent<Text>().text;
            }
        }
    }

}
