/*
 * Stage 24 panel: returns the solution sentence for SolutionScene's text field and runs a
 * one-frame coroutine so the start and stop overrides have something to name.
 */
using UnityEngine;
using System.Collections;


public class SolutionPanel024 : SolutionStagePanel
{
  public override string GetSolutionText() {
    return "This is the solution of this question, the apple is hidden on the tree. Sometimes, seeing is deceiving.";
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
