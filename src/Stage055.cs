/*
 * A tile-placing stage: pressing an original letter tile clones it into m_WordGroup, dragging
 * moves the topmost tile, and dropping it over one of the frames in m_FrameGroup snaps it there
 * and records which letter landed in which frame. BANANA holds two flags per frame, and done
 * passes only when all twelve are true. The pointer-down, drag and pointer-up handlers rely on the
 * tile being worked on being the last child of m_WordGroup, and EndStage destroys every clone.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class Stage055 : BaseStage
{
    public GameObject m_WordGroup;
    public GameObject m_FrameGroup;
    /// <summary>
    /// There is one row per frame in m_FrameGroup order, each with two flags that the drop rules
    /// below set.
    /// </summary>
    bool[][] BANANA = new bool[6][]{new bool[2],new bool[2],new bool[2],new bool[2],new bool[2],new bool[2]};
    int ClosestFrame = 0;
    int TrueCount = 0;
    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[55];
        }
    }

    public override string HintString
    {
        get
        {
            return string.Empty;
        }
    }

    public override void EndStage()
    {
        base.EndStage();
        foreach (Transform child in m_WordGroup.transform)
        {
            // Only tiles tagged "Clone" are destroyed, so the originals remain for the next
            // attempt.
            if (child.tag == "Clone")
                Destroy(child.gameObject);
        }
    }

    public override void ResetStage()
    {
        IsShowPassExplain = false;
        ResetBANANA();
    }

    public void ResetBANANA()
    {
        for (int i = 0; i < BANANA.Length; i++)
        {
            for (int j = 0; j < BANANA[i].Length; j++)
            {
                BANANA[i][j] = false;
            }
        }
        TrueCount = 0;
    }
    public override void StartStage()
    {
        base.StartStage();
    }

    public void OnWordPointerDown(BaseEventData eventData)
    {

        PointerEventData data = (PointerEventData)eventData;
        GameObject onClickObj = data.pointerEnter;
        // This is skipped while more than one finger touches the screen, so a second touch cannot
        // start a second tile.
        if (Input.touchCount <= 1)
        {
            if (onClickObj.tag != "Clone")
            {
                // The original stays put; the copy is the one that gets dragged and placed.
                GameObject newObj = Instantiate(onClickObj);
                newObj.transform.SetParent(m_WordGroup.transform);
                newObj.GetComponent<RectTransform>().localPosition = onClickObj.GetComponent<RectTransform>().anchoredPosition;
                newObj.transform.localScale = Vector3.one;
                newObj.tag = "Clone";
                newObj.transform.SetAsLastSibling();
            }
            else
            {
                onClickObj.transform.SetAsLastSibling();
            }
        }
    }

    public void OnWordDrag(BaseEventData eventData)
    {
        PointerEventData data = (PointerEventData)eventData;
        Vector2 moveDis = data.delta;
        // The dragged tile is taken to be m_WordGroup's last child, which pointer-down made it.
        GameObject moveObj = m_WordGroup.transform.GetChild(m_WordGroup.transform.childCount - 1).gameObject;
        moveObj.transform.SetAsLastSibling();
        if (Input.touchCount <= 1)
        {
            moveObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(moveObj.GetComponent<RectTransform>().anchoredPosition.x + moveDis.x* (2272f/ Screen.height), moveObj.GetComponent<RectTransform>().anchoredPosition.y + moveDis.y * (2272f / Screen.height));
        }
    }

    public void OnWordPointerUp(BaseEventData eventData)
    {
        PointerEventData data = (PointerEventData)eventData;
        GameObject moveObj = m_WordGroup.transform.GetChild(m_WordGroup.transform.childCount - 1).gameObject;
        for (int i = 0; i < m_FrameGroup.transform.childCount; i++)
        {
            if (RectTransformUtility.RectangleContainsScreenPoint(m_FrameGroup.transform.GetChild(i).GetComponent<RectTransform>(), data.position, Camera.main))
            {
                // Disabling the dropped tile's EventTrigger stops its own pointer handlers from
                // firing once it has been placed.
                moveObj.GetComponent<EventTrigger>().enabled = false;
                ClosestFrame = i;
                // MoveToFrame reads ClosestFrame, which is set just above; stopping first leaves
                // only the newest move coroutine running.
                StopCoroutine("MoveToFrame");
                StartCoroutine("MoveToFrame", moveObj);



                switch (i)
                {
                    // Frame 0 needs two drops: a tile whose name starts with "1" sets the first
                    // flag, and one starting with "3" sets the second; any other tile clears both.
                    case 0:
                        if (moveObj.name.Substring(0, 1) == "1")
                        {
                            BANANA[i][0] = true;
                        }
                        else if (moveObj.name.Substring(0, 1) == "3")
                        {
                            BANANA[i][1] = true;
                        }
                        else
                        {
                            BANANA[i][0] = false;
                            BANANA[i][1] = false;
                        }
                        break;
                    // Frames 1, 3 and 5 take one tile whose name starts with "A", which sets both
                    // flags at once.
                    case 1:
                    case 3:
                    case 5:
                        if (moveObj.name.Substring(0, 1) == "A")
                        {
                            BANANA[i][0] = true;
                            BANANA[i][1] = true;
                        }
                        else
                        {
                            BANANA[i][0] = false;
                            BANANA[i][1] = false;
                        }
                        break;
                    // Frames 2 and 4 need both a "1" tile and a "V" tile; for frame 2, these two
                    // drops set BANANA[2] to {true, true}.
                    case 2:
                    case 4:
                        if (moveObj.name.Substring(0, 1) == "1")
                        {
                            BANANA[i][0] = true;
                        }
                        else if (moveObj.name.Substring(0, 1) == "V")
                        {
                            BANANA[i][1] = true;
                        }
                        else
                        {
                            BANANA[i][0] = false;
                            BANANA[i][1] = false;
                        }
                        break;
                }
            }
        }
    }

    public void OnDoneBtnPointerDown()
    {
        // Counted afresh on each press, so an earlier failed Done does not add to this one.
        TrueCount = 0;
        for (int i = 0; i < BANANA.Length; i++)
        {
            for (int j = 0; j < BANANA[i].Length; j++)
            {
                if (BANANA[i][j])
                    TrueCount++;
            }
        }
        
        // Twelve is six frames times two flags, so a single unset flag fails.
        if (TrueCount != 12)
            AnswerWrong();
        else
            AnswerRight();
    }

    IEnumerator MoveToFrame(GameObject moveObj)
    {
        LeanTween.move(moveObj.GetComponent<RectTransform>(), m_FrameGroup.transform.GetChild(ClosestFrame).GetComponent<RectTransform>().anchoredPosition, 0.3f).setEase(LeanTweenType.easeInOutSine);
        // The wait matches the 0.3-second tween.
        yield return new WaitForSeconds(0.3f);
    }
}
