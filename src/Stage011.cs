/*
 * Runs a two-finger puzzle. One orange sits over another and can be dragged aside, and the answer
 * is right only while both oranges are held down at once. Each orange's down and up handlers set
 * and clear its own flag. ResetStage clears both flags and returns the first orange to its
 * first-seen position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage011 : BaseStage
{
    public GameObject m_orangeFullImage1;

    bool isInit;
    Vector2 m_orangeFullImage1InitPos;
    bool isOrangeFullImage1Down;
    bool isOrangeFullImage2Down;

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[11];
        }
    }

    public override string HintString
    {
        get
        {
            return "A orange is overlapped. Tap the orange with 2 fingers at the same time.";
        }
    }

    public override void ResetStage()
    {
        if (!isInit)
        {
            isInit = true;
            m_orangeFullImage1InitPos = m_orangeFullImage1.GetComponent<RectTransform>().anchoredPosition;
        }
        m_orangeFullImage1.GetComponent<RectTransform>().anchoredPosition = m_orangeFullImage1InitPos;
        isOrangeFullImage1Down = false;
        isOrangeFullImage2Down = false;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    // 绑定事件  橙子1 拖拽事件
    public void OnOrangeFullImage1Drag(BaseEventData eventData)
    {
        // With more than one touch the drag is ignored, so placing a second finger does not pull
        // the top orange away.
        if(Input.touchCount>1)
        {
            return;
        }
        PointerEventData Ped = (PointerEventData)eventData;
        Vector2 delta = Ped.delta;
        m_orangeFullImage1.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_orangeFullImage1.GetComponent<RectTransform>().anchoredPosition.x + delta.x * (2272 / (float)Screen.height),
            m_orangeFullImage1.GetComponent<RectTransform>().anchoredPosition.y + delta.y * (2272 / (float)Screen.height));
    }

    //绑定事件  橙子1   按下和抬起事件
    public void OnOrangeFullImage1Down()
    {
        isOrangeFullImage1Down = true;
        // Both down handlers run the same check, so the pair passes whichever finger lands second.
        if (isOrangeFullImage1Down && isOrangeFullImage2Down)
        {
            AnswerRight();
        }
    }
    public void OnOrangeFullImage1Up()
    {
        // Because the flag is cleared on release, pressing one orange, lifting, and then pressing
        // the other does not pass.
        isOrangeFullImage1Down = false;
    }

    //绑定事件  橙子2   按下和抬起事件
    public void OnOrangeFullImage2Down()
    {
        isOrangeFullImage2Down = true;
        if (isOrangeFullImage1Down && isOrangeFullImage2Down)
        {
            AnswerRight();
        }
    }
    public void OnOrangeFullImage2Up()
    {
        isOrangeFullImage2Down = false;
    }

}
