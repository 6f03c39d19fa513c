/*
 * Stage 37 panel: a fixed solution string for SolutionScene plus a no-op animation that completes
 * after one frame.
 */
using UnityEngine;
using System.Collections;

public class SolutionPanel037 : SolutionStagePanel
{
  public override string GetSolutionText() {
    return "Hana is the suspect. \"H\" is the initial for Hana.";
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
