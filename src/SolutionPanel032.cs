/*
 * For stage 32 only the text matters; PlaySolutionAnimation starts a coroutine that ends after one
 * end-of-frame wait.
 */
using UnityEngine;
using System.Collections;


public class SolutionPanel032 : SolutionStagePanel
{
  public override string GetSolutionText() {
    return "After 7th tap, wait for the white button to change back to yellow. Tricky one!";
  }

  public override void PlaySolutionAnimation() {
    StartCoroutine ("PlayAnimation");
  }

  public override void StopSolutionAnimation() {
    StopCoroutine ("PlayAnimation");
  }

  IEnumerator PlayAnimation() {
    yield return new WaitForEndOfFrame ();
  }
}
