/*
 * A number-entry stage driven by an on-screen keypad. OnKeyboardUp reads the released key from the
 * pointer event and submits, deletes the last character or appends a digit. OnDoneBtnImageDown
 * compares the text with the answer and, on a match, locks input with isStagePass and starts a
 * coroutine that slides the match images and then passes. ResetStage saves the images' starting
 * position once and restores it on each reset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public class Stage046 : BaseStage
{
    public GameObject m_inputText;
    public GameObject m_matchImages;
    bool isStagePass;
    bool isInit;
    Vector2 m_moveFromMatchImagesInitPos;
    const string Answer = "909";
    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[46];
        }
    }

    public override string HintString
    {
        get
        {
            return "Maximum nunber is 909";
        }
    }

    public override void ResetStage()
    {
        IsShowPassExplain = true;
        if (!isInit)
        {
            isInit = true;
            m_moveFromMatchImagesInitPos = m_matchImages.GetComponent<RectTransform>().anchoredPosition;
        }
        // Cancelling first keeps a slide still running from an earlier pass from moving the images
        // after they are put back.
        LeanTween.cancel(m_matchImages);
        m_matchImages.GetComponent<RectTransform>().anchoredPosition = m_moveFromMatchImagesInitPos;
        isStagePass = false;
        // Stopping by name works because the coroutine was started by name.
        StopCoroutine("PlayPassAnimation");
        m_inputText.GetComponent<Text>().text = string.Empty;
    }
    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnDoneBtnImageDown(BaseEventData eventData)
    {
        if (isStagePass)
            return;

        if (m_inputText.GetComponent<Text>().text == Answer)
        {
            isStagePass = true;
            StartCoroutine("PlayPassAnimation", eventData);
        }
        else
        {
            AnswerWrong();
        }
    }

    public void OnKeyboardUp(BaseEventData eventData)
    {
        if (isStagePass)
            return;

        PointerEventData data = (PointerEventData)eventData;
        GameObject inputObj = data.pointerPress;


        if (inputObj.name == "Button Enter")
        {
            OnDoneBtnImageDown(eventData);
        }
        else if (inputObj.name == "Button Back")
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

            // Digits are appended only while the text is under four characters, so the answer
            // "909" fits and a fifth key is ignored.
            if (inputString.Length < 4)
            {
                // A lone "0" is replaced, not extended: "0" then "9" gives "9", and another "0"
                // leaves it as "0".
                if (m_inputText.GetComponent<Text>().text == "0")
                {
                    if (inputObj.GetComponentInChildren<Text>().text != "0")
                        m_inputText.GetComponent<Text>().text = inputObj.GetComponentInChildren<Text>().text;
                }
                else
                {
                    m_inputText.GetComponent<Text>().text = inputString + inputObj.GetComponentInChildren<Text>().text;
                }
            }
        }
    }

    IEnumerator PlayPassAnimation(BaseEventData eventData)
    {
        LeanTween.move(m_matchImages.GetComponent<RectTransform>(), new Vector2(-958f, 107f), 1f).setEase(LeanTweenType.easeInOutSine);
        // The slide lasts one second; the two-second wait holds the moved images on screen before
        // passing.
        yield return new WaitForSeconds(2f);
        AnswerRight();
    }

}
