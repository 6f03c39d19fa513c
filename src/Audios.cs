/*
 * Unity component holding audio clip references for music, answer feedback, countdown, clicks,
 * clapping and backstage.
 */
using UnityEngine;

public class Audios : MonoBehaviour
{
    public AudioClip BGM;
    public AudioClip WrongSFX;
    public AudioClip HeartCountDownSFX;
    public AudioClip BtnClickSFX;
    public AudioClip ClappingSFX;
    public AudioClip BackStage;
    public AudioClip RightSFX;
}
