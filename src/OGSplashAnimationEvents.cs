/*
 * Drives the splash screen in one of two ways: through the Animator, or by enabling
 * OGSplashLeanTweenEvents and handing it this object for sounds and teardown. It also loads the
 * next scene in the background with activation held back. ActivateScene reads the async operation
 * set by LoadScene, so LoadScene has to run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class OGSplashAnimationEvents : MonoBehaviour
{ 
    public GameObject OGSplash;
    public AudioClip SFX_click;
    public AudioClip SFX_explosion;

    AudioSource audioSource;
    Animator animator;
    AsyncOperation async;

    OGSplashLeanTweenEvents leanTweenEvent;

    void Start ()
    {
        Init();
    }

    public void Init ()
    {
        Application.targetFrameRate = 60;
        // Click and explosion sounds share this one AudioSource, so playing either one replaces
        // the clip of the other.
        audioSource = gameObject.AddComponent<AudioSource>();
        // Keeps the splash object alive across the scene load so it can cover the switch until
        // SetDisable destroys it.
        DontDestroyOnLoad(OGSplash);
        animator = GetComponent<Animator>();

        // A value of 0 uses the Animator path. Any other value uses the tween path, which calls
        // back into this object through aniEvents.
        if (OGKey.SplashVersion == 0) {
            animator.enabled = true;
            // After 1 s the Animator's "animation" integer is set to 1.
            StartCoroutine(WaitSeconds(1.0f));
        }
        else {
            leanTweenEvent = GetComponent<OGSplashLeanTweenEvents>();
            leanTweenEvent.enabled = true;
            leanTweenEvent.aniEvents = this;
        }
    }

    // some function for play click SFX
    public void PlayClickSFX ()
    {
        audioSource.clip = SFX_click;
        audioSource.Play();
    }

    public void StopClickSFX ()
    {
        audioSource.Stop();
    }

    //------ some function for play click SFX ------

    // some function for play explosion SFX
    public void PlayExplosionSFX ()
    {
        audioSource.clip = SFX_explosion;
        audioSource.Play();
    }

    public void StopExplosionSFX ()
    {
        audioSource.Stop();
    }


    public void LoadScene (int level)
    {
        StartCoroutine(LoadSceneAsync(level));
    }

    public void SetDisable ()
    {
        OGSplash.SetActive(false);
        Destroy(OGSplash);
    }

    public void ActivateScene ()
    {
        // Freezes the Animator while the new scene activates. WaitingLoading sets the speed back
        // to 1 once async.isDone turns true.
        animator.speed = 0;
        async.allowSceneActivation = true;
        StartCoroutine("WaitingLoading");
    }




    IEnumerator WaitingLoading ()
    {
        while (true) {
            if (async.isDone) {
                animator.speed = 1;
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator WaitSeconds (float seconds)
    {
        yield return new WaitForSeconds(seconds);
        animator.SetInteger("animation", 1);
    }

    IEnumerator LoadSceneAsync (int level)
    {
        async = SceneManager.LoadSceneAsync(level);
        // With activation off, the load stops short of finishing and isDone stays false until
        // ActivateScene turns activation on.
        async.allowSceneActivation = false;

        yield return async;
    }
}
