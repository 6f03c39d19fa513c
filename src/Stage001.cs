/*
 * Runs a match-and-candle puzzle. Rubbing the match over the matchbox lights it, and dragging the
 * lit match over the candle lights the candle. Tapping the candle answers right only once the
 * candle is lit. ResetStage clears dragCount, both fired flags, both flames and the match
 * position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage001 : BaseStage
{
    public GameObject m_matchImage;
    public GameObject m_matcboxImage;
    public GameObject m_candleImage;

    Vector2 m_matchImageInitPos;
    int dragCount;
    bool isMatchFired;
    bool isCandleFired;
    bool isInit;

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[1];
        }
    }

    public override string HintString
    {
        get
        {
			return "Drag the match to light the candle. The flaming candle is the hotter one.";
        }
    }

    public override void ResetStage()
    {
        
        // The match's starting position is captured on the first reset only, so later resets
        // return it there and not to where it was dropped.
        if (!isInit)
        {
            isInit = true;
            m_matchImageInitPos = m_matchImage.GetComponent<RectTransform>().anchoredPosition;
        }
        dragCount = 0;
        isMatchFired = false;
        isCandleFired = false;
        m_matchImage.GetComponent<RectTransform>().anchoredPosition = m_matchImageInitPos;
        m_matchImage.transform.FindChild("Fire Image").gameObject.SetActive(false);
        m_candleImage.transform.FindChild("Fire Image").gameObject.SetActive(false);
        m_matchImage.SetActive(true);
        
    }

    public override void StartStage()
    {
        base.StartStage();
    }

    // 绑定事件  match 拖拽事件
    public void OnMatchImageDrag(BaseEventData eventData)
    {
        PointerEventData Ped = (PointerEventData)eventData;
        Vector2 delta = Ped.delta;
        // The pointer delta is scaled by 2272 divided by the screen height. On a 1136-pixel-tall
        // screen, a 10-pixel move shifts the match 20 units.
        m_matchImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_matchImage.GetComponent<RectTransform>().anchoredPosition.x + delta.x * (2272 / (float)Screen.height),
            m_matchImage.GetComponent<RectTransform>().anchoredPosition.y + delta.y* (2272 / (float)Screen.height));
        // The candle test runs before the match-lighting test, so the event that lights the match
        // cannot also light the candle.
        if (isMatchFired && RectTransformUtility.RectangleContainsScreenPoint(m_candleImage.GetComponent<RectTransform>(), Ped.position, Camera.main))
        {
            m_candleImage.transform.FindChild("Fire Image").gameObject.SetActive(true);
            isCandleFired = true;
        }
        if (RectTransformUtility.RectangleContainsScreenPoint(m_matcboxImage.GetComponent<RectTransform>(), Ped.position, Camera.main))
        {
            dragCount++;
        }
        // dragCount counts drag events made with the pointer over the matchbox, not distance, so
        // the 51st such event lights the match.
        if (dragCount > 50)
        {
            m_matchImage.transform.FindChild("Fire Image").gameObject.SetActive(true);
            isMatchFired = true;
        }
    }

    // 绑定事件  match 抬起事件
    public void OnMatchImageUp()
    {
        // Once the candle is lit, the match is hidden on release, which leaves the candle as the
        // tap target.
        if (isCandleFired)
        {
            m_matchImage.SetActive(false);
        }
    }

    // 绑定事件  候烛 按下事件
    public void OnCandleImageDown(BaseEventData baseEventData)
    {
        if (isCandleFired)
        {
            AnswerRight(baseEventData);
        }
        else
        {
            AnswerWrong(baseEventData);
        }
    }
}
