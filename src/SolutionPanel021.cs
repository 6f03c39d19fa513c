/*
 * Solution panel for stage 21 that animates nothing: SolutionScene displays GetSolutionText, and
 * the named coroutine finishes after one frame.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel021 : SolutionStagePanel
{
  public override string GetSolutionText() {
    return "Human is the furthest object from \"us\" in the question.";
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
