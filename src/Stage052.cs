/*
 * A four-letter word stage: each key press fills the next empty slot of m_inputText, Back clears
 * the last filled slot, and done joins the slots and passes only on "BEAR".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage052 : BaseStage {
    public Text[] m_inputText = new Text[4];
    string Answer = "BEAR";

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[52];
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
        foreach (Text txt in m_inputText)
            txt.text = null;
    }
    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnDoneBtnImageDown(BaseEventData eventData)
    {
        // Concatenating onto a null start with null slots still gives a string, which is empty
        // when every slot is clear.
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
                // The joined length points at the last filled slot, given one letter per slot
                // filled from the left: "BE" has length 2, so slot 1 is cleared.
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
            if (inputString.Length < 4)
            {
                // The same length picks the next empty slot: after "BE", the letter goes into slot
                // 2.
                m_inputText[inputString.Length].text = inputObj.transform.GetChild(0).GetComponent<Text>().text;
            }
        }
    }

}
