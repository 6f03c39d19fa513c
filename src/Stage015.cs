/*
 * Passes the stage when the device lies screen down, read as an accelerometer z of at least 0.75
 * held for 0.2 s. DetectDirection polls once per frame while the view is active, and WaitToPass
 * makes the delayed AnswerRight call.
 */
using UnityEngine;
using System.Collections;

public class Stage015 : BaseStage {
    bool isPass;

    #region extand method

    public override string QuestionString {
        get {
            return Word.Stage_Title[15];
        }
    }

    public override string HintString {
        get {
            return "Phone screen down.";
        }
    }

    #endregion

    public override void ResetStage() {
        isPass = false;
    }

    public override void StartStage() {
        base.StartStage();
        StartCoroutine("DetectDirection");
    }

    IEnumerator DetectDirection() {

        while (m_view.activeSelf) {
            if (!Application.isEditor) {

                if (Input.acceleration.z >= 0.75f && !isPass) {
                    isPass = true;
                    StartCoroutine("WaitToPass");
                } else if (Input.acceleration.z < 0.75f && isPass) {
                    isPass = false;
                    StopCoroutine("WaitToPass");
                }
            } else {
                // The editor has no accelerometer, so it passes at once and ends the loop.
                StartCoroutine("WaitToPass");
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForEndOfFrame();
    }

    IEnumerator WaitToPass() {
        yield return new WaitForSeconds(0.2f);
        if (m_view.activeSelf) {
            AnswerRight();
        }
    }
}
