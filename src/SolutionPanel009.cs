/*
 * Solution panel for stage 9: returns the solution sentence and animates a hand rubbing back and
 * forth, started and stopped by name through the SolutionStagePanel overrides.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel009 : SolutionStagePanel
{
  public GameObject m_Hand;

  public override string GetSolutionText() {
    return "Rub off the tip with your finger several times to extinguish the cigarette.";
  }

  public override void PlaySolutionAnimation() {
    StartCoroutine ("PlayAnimation");
  }

  /// <summary>
  /// Stops further steps only; a LeanTween already started finishes on its own.
  /// </summary>
  public override void StopSolutionAnimation() {
    StopCoroutine ("PlayAnimation");
  }

  /// <summary>
  /// Three round trips between x = -140 and x = -70 at 0.3 s per leg (1.8 s), then the hand drops
  /// to y = -190.
  /// </summary>
  IEnumerator PlayAnimation() {
    float time = 0.3f;
    LeanTween.moveX(m_Hand.GetComponent<RectTransform>(), -140, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    LeanTween.moveX(m_Hand.GetComponent<RectTransform>(), -70, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    LeanTween.moveX(m_Hand.GetComponent<RectTransform>(), -140, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    LeanTween.moveX(m_Hand.GetComponent<RectTransform>(), -70, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    LeanTween.moveX(m_Hand.GetComponent<RectTransform>(), -140, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    LeanTween.moveX(m_Hand.GetComponent<RectTransform>(), -70, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForSeconds(time);
    LeanTween.moveY(m_Hand.GetComponent<RectTransform>(), -190, time).setEase(LeanTweenType.easeInOutSine);
    yield return new WaitForEndOfFrame();
  }
}
