/*
 * A word-entry stage with an on-screen letter keypad: key releases append a letter, delete the
 * last one or submit, and submitting passes only when the text equals "CHICAGO".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage050 : BaseStage
{
    public Text m_inputText;
    string Answer = "CHICAGO";
    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[50];
        }
    }

    public override string HintString
    {
        get
        {
            return "NBA BULL";
        }
    }

    public override void ResetStage()
    {
        IsShowPassExplain = false;
        m_inputText.GetComponent<Text>().text = null;
    }
    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnDoneBtnImageDown(BaseEventData eventData)
    {
        // The comparison is exact and case-sensitive, so "Chicago" is wrong.
        if (m_inputText.GetComponent<Text>().text == Answer)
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


        // Keys are told apart by GameObject name; any key not named Enter or Back counts as a
        // letter.
        if (inputObj.name == "Button Enter")
        {
            OnDoneBtnImageDown(eventData);
        }
        else if(inputObj.name == "Button Back")
        {
            
            string inputString = m_inputText.GetComponent<Text>().text;
            if (inputString.Length > 0)
            {
                m_inputText.GetComponent<Text>().text = inputString.Substring(0, inputString.Length - 1);                
            }
            return;
        }
        else
        {
            string inputString = m_inputText.GetComponent<Text>().text;

            // Up to ten letters are accepted, so the seven-letter answer fits with room to spare.
            if (inputString.Length < 10)
            {
                // As on the number keypads, a text of exactly "0" is replaced rather than
                // extended.
                if (m_inputText.GetComponent<Text>().text == "0")
                {
                    // The key's label is read from its first child's Text, so each key's label
                    // must be that first child.
                    if (inputObj.transform.GetChild(0).GetComponent<Text>().text != "0")
                        m_inputText.GetComponent<Text>().text = inputObj.transform.GetChild(0).GetComponent<Text>().text;
                }
                else
                {
                    m_inputText.GetComponent<Text>().text = inputString + inputObj.transform.GetChild(0).GetComponent<Text>().text;
                }
            }
        }
    }
}
