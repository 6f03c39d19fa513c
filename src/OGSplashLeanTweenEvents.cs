/*
 * Plays the splash sequence in code with LeanTween and timed waits instead of an Animator. The
 * sequence is finger clicks, then an explosion with smoke and blinks, then a loading bar that
 * fills while scene 1 loads in the background. aniEvents must be set before the first sound call,
 * since every stage uses it. The loading stage and the two load coroutines share the async field:
 * it is set when loading starts, released for activation later, and polled until done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// this class can replace animator animations.
/// it use leantween to play animations
/// </summary>
public class OGSplashLeanTweenEvents : MonoBehaviour
{
    public GameObject Smoke_1, Smoke_2, Smoke_3, Boy_1, Boy_2, Blink;
    public GameObject Play_1, Play_2, Play_3, Finger_1, Finger_2, Debris;
    public GameObject Explosion_1, Explosion_2;
    public GameObject Loading_text;
    public GameObject Loading_bar;
    AsyncOperation async;

    /// <summary>
    /// Assigned by OGSplashAnimationEvents.Init right after it enables this component. It is used
    /// for sounds and for the final SetDisable.
    /// </summary>
    public OGSplashAnimationEvents aniEvents {
        get;set;
    }

    // Use this for initialization
    void Start ()
    {
        StartCoroutine("OGSplash_Animation");
    }

    /// <summary>
    /// Each yield return StartCoroutine waits for that stage to finish, so the stages run strictly
    /// in order after a 0.5 s pause.
    /// </summary>
    IEnumerator OGSplash_Animation ()
    {
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(OGSplash_click());
        yield return StartCoroutine(OGSplash_explosion());
        yield return StartCoroutine(OGSplash_loading());
    }

    IEnumerator OGSplash_click ()
    {

        // Makes twelve presses. Each press waits 0.016 + 0.016 + 0.05 = 0.082 s, so the stage
        // lasts about 0.98 s. Tweens with duration 0 jump at once: the finger goes to -280 with
        // the pressed button shown, then back to -100.
        for (int i = 0; i < 12; i++) {
            yield return new WaitForSeconds(0.016f);
            aniEvents.PlayClickSFX();
            LeanTween.moveLocalY(Finger_1, -280f, 0);
            Play_1.SetActive(false);
            Play_2.SetActive(true);
            yield return new WaitForSeconds(0.016f);

            LeanTween.moveLocalY(Finger_1, -100f, 0);
            Play_1.SetActive(true);
            Play_2.SetActive(false);
            yield return new WaitForSeconds(0.05f);
            aniEvents.StopClickSFX();
        }

    }

    /// <summary>
    /// The explosion sound starts first, and 0.15 s later the sprites swap. The first explosion
    /// frame shows for 0.066 s before the second.
    /// </summary>
    IEnumerator OGSplash_explosion ()
    {
        yield return new WaitForSeconds(0.016f);
        aniEvents.PlayExplosionSFX();
        yield return new WaitForSeconds(0.15f);
        Boy_1.SetActive(false);
        Boy_2.SetActive(true);
        Explosion_1.SetActive(true);
        Finger_1.SetActive(false);
        Finger_2.SetActive(true);
        Loading_text.SetActive(true);
        Play_1.SetActive(false);
        Play_2.SetActive(false);
        Play_3.SetActive(true);

        yield return new WaitForSeconds(0.066f);
        Explosion_1.SetActive(false);
        Explosion_2.SetActive(true);

        yield return new WaitForSeconds(0.016f);
        Debris.SetActive(true);
        // Debris drops to y = -90 over 0.083 s while the three smoke sprites scale up over 0.583
        // s.
        LeanTween.moveLocalY(Debris, -90, 0.083f);
        Explosion_2.SetActive(false);
        Smoke_1.SetActive(true);
        LeanTween.scaleY(Smoke_1, 1f, 0.583f);

        Smoke_2.SetActive(true);
        LeanTween.moveLocalY(Smoke_2, 600f, 0.583f);
        LeanTween.scaleY(Smoke_2, 1f, 0.583f);

        Smoke_3.SetActive(true);
        LeanTween.scaleY(Smoke_3, 1f, 0.583f);

        yield return new WaitForSeconds(0.583f);
        // Cancels the finished move and scale tweens on these objects before the fade tweens start
        // on them.
        LeanTween.cancel(Debris);
        LeanTween.cancel(Smoke_1);
        LeanTween.cancel(Smoke_2);
        LeanTween.cancel(Smoke_3);

        // Fades each smoke image to alpha 0 over 0.833 s through its RectTransform. The sprites
        // are then hidden.
        LeanTween.alpha(Smoke_1.GetComponent<Image>().rectTransform, 0f, 0.833f);
        LeanTween.alpha(Smoke_2.GetComponent<Image>().rectTransform, 0f, 0.833f);
        LeanTween.alpha(Smoke_3.GetComponent<Image>().rectTransform, 0f, 0.833f);

        yield return new WaitForSeconds(0.833f);
        LeanTween.cancel(Smoke_1);
        LeanTween.cancel(Smoke_2);
        LeanTween.cancel(Smoke_3);

        Blink.SetActive(true);
        Smoke_1.SetActive(false);
        Smoke_2.SetActive(false);
        Smoke_3.SetActive(false);

        // Blinks on and off twice, 0.166 s per step.
        yield return new WaitForSeconds(0.166f);
        Blink.SetActive(false);
        yield return new WaitForSeconds(0.166f);
        Blink.SetActive(true);
        yield return new WaitForSeconds(0.166f);
        Blink.SetActive(false);
    }

    IEnumerator OGSplash_loading ()
    {
        // The bar fills over 1.5 s; the splash is destroyed when the fill completes or is cut short
        // below, after the new scene has activated.
        LeanTween.scaleX(Loading_bar, 1.0f, 1.5f).setOnComplete(() => {
            aniEvents.SetDisable();
        });
        // StartCoroutine runs LeanVerLoadSceneAsync up to its first yield at once, so async is
        // already set when this coroutine reaches its wait loop.
        StartCoroutine(LeanVerLoadSceneAsync(1));

        // 0.016 + 0.983 ≈ 1 s, plus two blink steps, means activation starts about 1.33 s into the
        // 1.5 s fill.
        yield return new WaitForSeconds(0.016f);
        yield return new WaitForSeconds(0.983f);
        Blink.SetActive(true);
        yield return new WaitForSeconds(0.166f);
        Blink.SetActive(false);
        yield return new WaitForSeconds(0.166f);
        StartCoroutine(LeanVerActivateScene());
        Blink.SetActive(true);
        yield return new WaitForSeconds(0.166f);
        Blink.SetActive(false);
        // Waits until the new scene is active, then stops the bar and runs its completion
        // callback, which destroys the splash, whether or not the fill had finished.
        while (!async.isDone) yield return new WaitForEndOfFrame();
        LeanTween.cancel(Loading_bar, true);


    }


    IEnumerator LeanVerActivateScene ()
    {
        // Pausing the bar keeps its fill from completing and running SetDisable while the new
        // scene is still activating.
        LeanTween.pause(Loading_bar);
        async.allowSceneActivation = true;
        while (true) {
            if (async.isDone) {
                LeanTween.resume(Loading_bar);
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator LeanVerLoadSceneAsync (int level)
    {
        // Loads with activation held back, matching the Animator path, until LeanVerActivateScene
        // releases it.
        async = SceneManager.LoadSceneAsync(level);
        async.allowSceneActivation = false;

        yield return async;
    }
}
