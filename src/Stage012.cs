/*
 * Runs a traffic-light stage. StartStage starts a looping coroutine that keeps red for 6 seconds,
 * then shows green for 2 and yellow for 1 before returning to red, a 9-second cycle.
 */
using UnityEngine;
using System.Collections;

public class Stage012 : BaseStage
{
    public GameObject m_LightGreenImage;
    public GameObject m_LightYellowImage;
    public GameObject m_LightRedImage;

    public override string QuestionString
    {
        get
        {
            return Word.Stage_Title[12];
        }
    }

    public override string HintString
    {
        get
        {
            return "Tap the light quickly until it changes to green.";
        }
    }

    public override void ResetStage()
    {
        // The coroutine is stopped by name because it was started by name. The lights are then
        // forced back to red, so a restart begins with the full 6-second red phase.
        StopCoroutine("ChangeLight");
        m_LightRedImage.SetActive(true);
        m_LightYellowImage.SetActive(false);
        m_LightGreenImage.SetActive(false);
    }

    public override void StartStage()
    {
        base.StartStage();
        // The cycle runs until ResetStage stops it by name or StopAllCoroutines in EndStage ends
        // it.
        StartCoroutine("ChangeLight");
    }

    IEnumerator ChangeLight()
    {
        while (true)
        {
            yield return new WaitForSeconds(6f);
            m_LightRedImage.SetActive(false);
            m_LightYellowImage.SetActive(false);
            m_LightGreenImage.SetActive(true);
            yield return new WaitForSeconds(2f);
            m_LightRedImage.SetActive(false);
            m_LightYellowImage.SetActive(true);
            m_LightGreenImage.SetActive(false);
            yield return new WaitForSeconds(1f);
            m_LightRedImage.SetActive(true);
            m_LightYellowImage.SetActive(false);
            m_LightGreenImage.SetActive(false);
        }
    }
}
