/*
 * Solution panel for stage 31: bobs a phone image up and down as a shake cue, then reveals the
 * shake label, driven through the SolutionStagePanel overrides.
 */
using UnityEngine;
using System.Collections;


public class SolutionPanel031 : SolutionStagePanel
{
  public GameObject m_PhoneImage;
  public GameObject m_ShakeText;

  public override string GetSolutionText() {
    return "Shake your device until all the apples on the tree dropped, then count.";
  }

  public override void PlaySolutionAnimation() {
    StartCoroutine ("PlayAnimation");
  }

  public override void StopSolutionAnimation() {
    StopCoroutine ("PlayAnimation");
  }

  /// <summary>
  /// Shows the phone, hides the label and waits 0.3 s, then runs three up-down cycles between y =
  /// 70 and y = -70 at 0.3 s per leg; the label appears after about 2.1 s.
  /// </summary>
  IEnumerator PlayAnimation() {
    float time = 0.3f;
    m_PhoneImage.gameObject.SetActive (true);
    m_ShakeText.SetActive(false);
    yield return new WaitForSeconds(time);
    LeanTween.moveY(m_PhoneImage.GetComponent<RectTransform>(), 70, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    LeanTween.moveY(m_PhoneImage.GetComponent<RectTransform>(), -70, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    LeanTween.moveY(m_PhoneImage.GetComponent<RectTransform>(), 70, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    LeanTween.moveY(m_PhoneImage.GetComponent<RectTransform>(), -70, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    LeanTween.moveY(m_PhoneImage.GetComponent<RectTransform>(), 70, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    LeanTween.moveY(m_PhoneImage.GetComponent<RectTransform>(), -70, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    m_ShakeText.SetActive(true);
    yield return new WaitForEndOfFrame ();
  }
}
