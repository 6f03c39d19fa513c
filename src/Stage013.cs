/*
 * Runs a stage where the player tears a price label off with a two-finger spread and taps price
 * buttons until the total is exactly 24. Either step may come first: both handlers start the
 * delayed pass once the label is torn and the total is 24. The isPassing flag set by DelayShowPass
 * makes both handlers ignore input until the next reset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage013 : BaseStage {
    public GameObject m_priceRImage;
    public GameObject m_priceText;
    public GameObject m_pricePiceImage;

    private Vector2 m_priceRImageInitPos;


    private bool isInit = false;
    private bool isPriceTeared;
    private int priceCount;
    private bool isPassing;

    #region extand method

    public override string QuestionString {
        get {
            return Word.Stage_Title[13];
        }
    }

    public override string HintString {
        get {
            return "tear out the label";
        }
    }

    #endregion
    public override void ResetStage() {
        if (!isInit) {
            isInit = true;
            // The label's start position is captured only on the first reset, before any drag has
            // moved it, so later resets can put it back.
            m_priceRImageInitPos = m_priceRImage.GetComponent<RectTransform>().anchoredPosition;
        }
        m_priceRImage.GetComponent<RectTransform>().anchoredPosition = m_priceRImageInitPos;
        m_priceRImage.GetComponent<Image>().color = Color.white;
        m_priceRImage.SetActive(true);
        m_pricePiceImage.SetActive(false);
        isPriceTeared = false;
        priceCount = 0;
        m_priceText.GetComponent<Text>().text = "$" + priceCount.ToString();
        StopCoroutine("DelayShowPass");
        isPassing = false;
    }

    public override void StartStage() {
        base.StartStage();
    }

    public void OnPriceImageDrag(BaseEventData eventData) {
        if (isPassing) {
            return;
        }

        if (Input.touchCount != 2) {
            return;
        }

        // Rejects pinches: if the two touches are now closer together than when they first touched
        // down, the drag is ignored.
        if ((Input.GetTouch(0).position - Input.GetTouch(1).position).magnitude - (Input.GetTouch(0).rawPosition - Input.GetTouch(1).rawPosition).magnitude < 0) {
            return;
        }


        PointerEventData pointdata = (PointerEventData)eventData;
        Vector2 delta = pointdata.delta;
        if (!isPriceTeared) {
            // The screen-pixel delta is scaled by 2272 / Screen.height into anchored units; on a
            // 1136-pixel-tall screen a 10 px move shifts the label 20 units.
            m_priceRImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(m_priceRImage.GetComponent<RectTransform>().anchoredPosition.x + delta.x * (2272f / Screen.height), m_priceRImage.GetComponent<RectTransform>().anchoredPosition.y + delta.y * (2272f / Screen.height));
        }

        // The first accepted spread marks the label torn and snaps it onto the torn-piece image in
        // 0.1 s, then swaps the label for the piece. Later drags skip both blocks.
        if (!isPriceTeared) {
            isPriceTeared = true;
            LeanTween.move(m_priceRImage.GetComponent<RectTransform>(), m_pricePiceImage.GetComponent<RectTransform>().anchoredPosition, 0.1f).setOnComplete(() => {
                m_priceRImage.SetActive(false);
                m_pricePiceImage.SetActive(true);
            });
        }

        if (priceCount == 24 && isPriceTeared) {
            StopCoroutine("DelayShowPass");
            StartCoroutine("DelayShowPass");
        }
    }

    public void OnPriceTextDown(int price) {
        if (isPassing) {
            return;
        }

        priceCount += price;
        // Only an exact 24 passes. Overshooting, e.g. 20 + 5 = 25, resets the total to 0 and
        // counts as a wrong answer; totals below 24 keep accumulating.
        if (priceCount == 24 && isPriceTeared) {
            StopCoroutine("DelayShowPass");
            StartCoroutine("DelayShowPass");
        } else if (priceCount > 24) {
            priceCount = 0;
            AnswerWrong();
        }
        m_priceText.GetComponent<Text>().text = "$" + priceCount.ToString();
    }

    IEnumerator DelayShowPass() {
        isPassing = true;
        yield return new WaitForSeconds(0.75f);
        AnswerRight();
    }

}
