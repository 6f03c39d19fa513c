/*
 * Runs a road puzzle. The road is dragged horizontally only, and sliding it more than 200 units
 * left of the chicken answers right. A release within 50 units of the start reports a wrong answer
 * and snaps the road back; a larger move leaves it where it was dropped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Stage008 : BaseStage
{
    public GameObject m_Road;
    public GameObject m_Chicken;

    bool m_isInit;
    Vector2 m_RoadImagePos;
    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[8];
        }
    }

    public override string HintString
    {
        get
        {
			return "Move the road towards the chicken and beyond.";
        }
    }

    public void InitStage()
    {
        m_RoadImagePos = m_Road.GetComponent<RectTransform>().anchoredPosition;
    }
    public override void ResetStage()
    {
        if (!m_isInit)
        {
            m_isInit = true;
            InitStage();
        }
        m_Road.GetComponent<RectTransform>().anchoredPosition = m_RoadImagePos;
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    // 绑定事件  马路 拖拽事件
    public void OnDropRoad(BaseEventData eventData)
    {
        RectTransform tr_Rd = m_Road.GetComponent<RectTransform>();
        RectTransform tr_ch = m_Chicken.GetComponent<RectTransform>();
        PointerEventData Ped = (PointerEventData)eventData;
        Vector2 sizeData = m_view.GetComponent<RectTransform>().rect.size;
        Vector2 delta = Ped.delta;
        // The horizontal delta is scaled by the view's width over the screen width, turning screen
        // pixels into view units. Vertical movement is ignored.
        tr_Rd.anchoredPosition = new Vector2(tr_Rd.anchoredPosition.x + delta.x * (sizeData.x / (float)Screen.width), tr_Rd.anchoredPosition.y);
        // With the chicken at x 0, the road must go below x -200. Drag events after a pass are
        // ignored by the IsGameOver check in AnswerRight.
        if (tr_Rd.anchoredPosition.x < tr_ch.anchoredPosition.x - 200)
        {
            AnswerRight(GameHelper.ToCanvasPoint( Ped.position ));
        }
    }

    //绑定事件 马路 抬起事件
    public void OnClickUpRoad(BaseEventData eventData)
    {
        float distance = Mathf.Abs(m_Road.GetComponent<RectTransform>().anchoredPosition.x - m_RoadImagePos.x);
        if (distance <= 50)
        {
            AnswerWrong( GameHelper.ToCanvasPoint( ((PointerEventData)eventData).position ) );
            m_Road.GetComponent<RectTransform>().anchoredPosition = m_RoadImagePos;
        }
    }
}
