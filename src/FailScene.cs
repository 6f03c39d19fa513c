/*
 * Runs the out-of-lives screen. A gray heart fades over the full one, then four choices appear
 * around a frame that moves among them every 0.1 s until the stop button is pressed. OnViewEnable
 * resets the layout and starts WheelRunningAnimation. StopBtnClicked sets IsStopBtnClicked, which
 * ends the cycling loop, and StopPun acts on the last spinItem written by Spining. Index 1 refills
 * lives and resumes play, index 2 goes through VideoAnimation, and indices 0 and 3 set GotoNum
 * from the rewind extensions and start BackStages. BackStages animates the question list back to
 * that stage and restarts play there. Coroutines are started by string name, so each start first
 * stops any running copy of the same name.
 */
using UnityEngine;
using System.Collections;
using static OG;
using UnityEngine.UI;

public class FailScene : OGBaseScene
{
	public GameObject Heart;

	public GameObject StopBtn;
	public GameObject SpinBtn;

	public GameObject Video;
	public Text VideoTime;

	public GameObject m_LineGroup;
	/// <summary>
	/// Ends the cycling loop in WheelRunningAnimation; both enable and disable reset it to false so
	/// the next visit spins again.
	/// </summary>
	[HideInInspector]public bool IsStopBtnClicked;
	/// <summary>
	/// Tile index 0–3 last written by Spining; StopPun branches on it.
	/// </summary>
	[HideInInspector]public int spinItem;
	/// <summary>
	/// Stage number that BackStages rewinds to; only the rewind branches of StopPun set it.
	/// </summary>
	[HideInInspector]public int GotoNum;

	public Graphic[] comps;
	public Image GrayHeartImage;

	public Text FailSceneTitle;

	public RectTransform ChooseFrame;
	
	/// <summary>
	/// Pulse scales used by StopPun on the chosen tile and the frame: up to 1.2 over 0.2 s, then
	/// back to 1.
	/// </summary>
	private Vector3 ChooseZoomIn = new Vector3(1.2f,1.2f,1.2f);
	private Vector3 ChooseZoomOut = new Vector3(1f,1f,1f);

	public RectTransform R3;
	public RectTransform R2;
	public RectTransform WatchVideo;
	public RectTransform FreeLives;

	/// <summary>
	/// Child i of this group is the background of the tile that spinItem i selects, and it sits in
	/// the same corner as that tile: 0 R3, 1 FreeLives, 2 WatchVideo, 3 R2.
	/// </summary>
	public Transform SpinChoicesGroup;

	[HideInInspector]public int Best = 10;
	[HideInInspector]public int Normal = 50;
	[HideInInspector]public int Worst = 100;

	public void VideoBtnClicked()
	{
		StopCoroutine("VideoAnimation");
		StartCoroutine("VideoAnimation");
	}

	public void BackToStageClicked()
	{
		StopCoroutine("BackStages");
		StartCoroutine("BackStages");
	}

	/// <summary>
	/// StopPun leaves the chosen background centered at scale (4,7,0), so it is put back here. The
	/// first four children return to their corners at scale 1; any later children only get their
	/// scale reset.
	/// </summary>
	protected override void OnViewEnable()
	{
		SpinChoicesGroup.gameObject.SetActive(false);
		
		for(int i=0;i<SpinChoicesGroup.childCount;i++)
		{
			SpinChoicesGroup.GetChild(i).GetComponent<RectTransform>().localScale = Vector3.one;
			
			if(i == 0)
			{
				SpinChoicesGroup.GetChild(i).GetComponent<RectTransform>().localPosition = new Vector2(-200,200);
			}else if(i == 1)
			{
				SpinChoicesGroup.GetChild(i).GetComponent<RectTransform>().localPosition = new Vector2(200,200);
			}else if(i == 2)
			{
				SpinChoicesGroup.GetChild(i).GetComponent<RectTransform>().localPosition = new Vector2(200,-200);
			}else if(i == 3)
			{
				SpinChoicesGroup.GetChild(i).GetComponent<RectTransform>().localPosition = new Vector2(-200,-200);
			}
		}

		FailSceneTitle.text = "NO MORE LIVES";

		Heart.GetComponent<Image>().color = Color.white;
		// Alpha 0 here lets WheelRunningAnimation fade the gray heart in to full opacity over 1 s.
		GrayHeartImage.color = new Color(1f,1f,1f,0f);

		Heart.transform.GetChild(0).GetComponent<Image>().color = Color.white;
		R3.gameObject.SetActive(false);
		R2.gameObject.SetActive(false);
		FreeLives.gameObject.SetActive(false);
		WatchVideo.gameObject.SetActive(false);
		ChooseFrame.gameObject.SetActive(false);
		Heart.SetActive(true);
		Video.SetActive(false);
		SpinBtn.SetActive(false);
		StopBtn.SetActive(false);
		og.GameMgr.Scenes.Game.DisablePanel.SetActive(false);
		og.GameMgr.Stages.CurrStage.m_view.SetActive(false);
		IsStopBtnClicked = false;

		StopCoroutine("WheelRunningAnimation");
		StartCoroutine("WheelRunningAnimation");

	}

	protected override void OnViewDisable()
	{
		R3.gameObject.SetActive(false);
		R2.gameObject.SetActive(false);
		FreeLives.gameObject.SetActive(false);
		WatchVideo.gameObject.SetActive(false);
		ChooseFrame.gameObject.SetActive(false);
		Heart.SetActive(true);
		Video.SetActive(false);
		StopBtn.SetActive(false);
		SpinBtn.SetActive(false);
		og.GameMgr.Scenes.Game.DisablePanel.SetActive(false);
		og.GameMgr.Stages.CurrStage.m_view.SetActive(false);
		IsStopBtnClicked = false;
	}

	/// <summary>
	/// Maps a running counter onto a tile by remainder: 0 R3, 1 FreeLives, 2 WatchVideo, 3 R2. For
	/// example, i = 6 gives 6 % 4 = 2, so the frame moves onto WatchVideo and spinItem becomes 2.
	/// The only caller starts i at 1 and increments it, so the remainder is never negative.
	/// </summary>
	public void Spining(int i)
	{
		if (i % 4 == 0)
		{
			ChooseFrame.anchoredPosition = R3.anchoredPosition;
		}
		else if (i % 4 == 1)
		{
			ChooseFrame.anchoredPosition = FreeLives.anchoredPosition;
		}
		else if (i % 4 == 2)
		{
			ChooseFrame.anchoredPosition = WatchVideo.anchoredPosition;
		}
		else if (i % 4 == 3)
		{
			ChooseFrame.anchoredPosition = R2.anchoredPosition;
		}
		spinItem = i % 4;
	}

	IEnumerator WheelRunningAnimation() 
	{
		// Duration of each button pulse tween; training mode shortens it to 0.2 s, and that value
		// also carries into the stop-button pulses below.
		float time = 0.4f;
		int i = 1;
		int j = 1;

		LeanTween.alpha(GrayHeartImage.GetComponent<RectTransform>(),1f,1).setEase(LeanTweenType.easeInOutSine);
		yield return new WaitForSeconds(2);

		Heart.SetActive(false);

		FailSceneTitle.text = "DECIDE YOUR FATE";

		SpinChoicesGroup.gameObject.SetActive(true);
		R3.gameObject.SetActive(true);
		R2.gameObject.SetActive(true);
		FreeLives.gameObject.SetActive(true);
		WatchVideo.gameObject.SetActive(true);

		SpinBtn.SetActive(true);
		// During training the coroutine waits on the spin button, pulsing it until SpinBtnClicked
		// clears and saves the flag. Once it has been saved as false, later visits go straight to
		// spinning.
		if(Data.GameDb.SpinTraining == true)
		{
			time = 0.2f;

			SpinBtn.SetActive(true);

			while(Data.GameDb.SpinTraining == true)
			{

				yield return new WaitForSeconds(0.1f);
				j++;

				// j advances once per 0.1 s. A remainder of 2 scales the button up and 4 scales it
				// back down, so for example j = 12 grows it and j = 14 shrinks it, one pulse per
				// second.
				if (j % 10 == 2)
				{
					LeanTween.scale(SpinBtn.GetComponent<RectTransform>(),new Vector3(1.2f,1.2f,1.2f),time).setEase(LeanTweenType.easeInOutSine);
				}else if(j % 10 == 4)
				{
					LeanTween.scale(SpinBtn.GetComponent<RectTransform>(),new Vector3(1f,1f,1f),time).setEase(LeanTweenType.easeInOutSine);
				}
			}

		}
		SpinBtn.SetActive(false);

		yield return new WaitForSeconds(0.3f);

		ChooseFrame.gameObject.SetActive(true);
		StopBtn.SetActive(true);
		// The flag is checked right after the wait and before the next Spining call. So spinItem
		// stays on the tile that was showing when stop was pressed. The first tile shown is i = 1,
		// FreeLives.
		while (IsStopBtnClicked == false)
		{
			Spining(i);
			i++;
			yield return new WaitForSeconds(0.1f);
			if (i % 10 == 2)
			{
				LeanTween.scale(StopBtn.GetComponent<RectTransform>(),new Vector3(1.2f,1.2f,1.2f),time).setEase(LeanTweenType.easeInOutSine);
			}else if(i % 10 == 4)
			{
				LeanTween.scale(StopBtn.GetComponent<RectTransform>(),new Vector3(1f,1f,1f),time).setEase(LeanTweenType.easeInOutSine);
			}
		}
	}

	public void SpinBtnClicked()
	{
		Data.GameDb.SpinTraining = false;
		Data.GameDb.SaveToDisk();
	}


	/// <summary>
	/// The flag is set before StopPun starts so the cycling loop exits without moving the frame
	/// again.
	/// </summary>
	public void StopBtnClicked() 
	{
		IsStopBtnClicked = true;

		StopCoroutine("StopPun");
		StartCoroutine("StopPun");
	}


	/// <summary>
	/// Logs the chosen index with a three-digit stage label, e.g. stage 7 becomes "Stage007". Each
	/// branch then pulses the chosen tile and frame, hides the other tiles, and over 0.3 s moves
	/// the tile to the center at scale 2 while stretching its background. After 1.5 s it acts on
	/// the choice.
	/// </summary>
	IEnumerator StopPun() 
	{
		OG.GoogleAnalytics.BasicEvent("FailScene","Spin" + spinItem, "Stage" + og.GameMgr.Stages.StageNum.ToString("000"), 1);
		
		StopBtn.SetActive(false);
		float time = 0.3f;
		if (spinItem == 1)
		{
			ChooseFrame.anchoredPosition = FreeLives.anchoredPosition;

			LeanTween.scale(FreeLives,ChooseZoomIn,0.2f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(ChooseFrame,ChooseZoomIn,0.2f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.2f);

			LeanTween.scale(FreeLives,ChooseZoomOut,0.2f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(ChooseFrame,ChooseZoomOut,0.2f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.2f);

			R3.gameObject.SetActive(false);
			R2.gameObject.SetActive(false);
			FreeLives.gameObject.SetActive(true);
			WatchVideo.gameObject.SetActive(false);
			ChooseFrame.gameObject.SetActive(false);

			
			
			LeanTween.move(FreeLives,Vector3.zero,time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(FreeLives, new Vector3(2,2,2), time).setEase(LeanTweenType.easeInOutSine);

			LeanTween.move(SpinChoicesGroup.GetChild(1).GetComponent<RectTransform>(),Vector3.zero,time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(SpinChoicesGroup.GetChild(1).GetComponent<RectTransform>(), new Vector3(4,7,0), time).setEase(LeanTweenType.easeInOutSine);

			yield return new WaitForSeconds(1.5f);
			// Same steps as ReviveGame, inlined; the tile and frame are put back at scale 1 and in
			// their corner for the next visit only after a further 0.01 s.
			Data.GameDb.life = GameDb.NewPlayerLife;
			og.GameMgr.Scenes.Game.Revive();
			og.GameMgr.GoToGameScene();
			og.GameMgr.Play();
			og.GameMgr.Scenes.Game.DisablePanel.SetActive(false);

			yield return new WaitForSeconds(0.01f);

			FreeLives.localScale = new Vector3(1,1,1);
			ChooseFrame.localScale = new Vector3(1,1,1);
			FreeLives.localPosition = new Vector2(200,200);
		}
		else if (spinItem == 2)
		{
			ChooseFrame.anchoredPosition = WatchVideo.anchoredPosition;

			LeanTween.scale(WatchVideo,ChooseZoomIn,0.2f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(ChooseFrame,ChooseZoomIn,0.2f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.2f);

			LeanTween.scale(WatchVideo,ChooseZoomOut,0.2f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(ChooseFrame,ChooseZoomOut,0.2f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.2f);

			R3.gameObject.SetActive(false);
			R2.gameObject.SetActive(false);
			FreeLives.gameObject.SetActive(false);
			WatchVideo.gameObject.SetActive(true);
			ChooseFrame.gameObject.SetActive(false);

			
			LeanTween.move(WatchVideo,Vector3.zero,time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(WatchVideo, new Vector3(2,2,2), time).setEase(LeanTweenType.easeInOutSine);

			LeanTween.move(SpinChoicesGroup.GetChild(2).GetComponent<RectTransform>(),Vector3.zero,time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(SpinChoicesGroup.GetChild(2).GetComponent<RectTransform>(), new Vector3(4,7,0), time).setEase(LeanTweenType.easeInOutSine);


			yield return new WaitForSeconds(1.5f);
			
			// The video path hands off to VideoAnimation and restores the tile's layout
			// immediately, without waiting for it.
			StopCoroutine("VideoAnimation");
			StartCoroutine("VideoAnimation");

			WatchVideo.localScale = new Vector3(1,1,1);
			ChooseFrame.localScale = new Vector3(1,1,1);
			WatchVideo.localPosition = new Vector2(200,-200);

		}
		else if (spinItem == 0)
		{
			ChooseFrame.anchoredPosition = R3.anchoredPosition;

			LeanTween.scale(R3,ChooseZoomIn,0.2f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(ChooseFrame,ChooseZoomIn,0.2f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.2f);

			LeanTween.scale(R3,ChooseZoomOut,0.2f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(ChooseFrame,ChooseZoomOut,0.2f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.2f);

			R3.gameObject.SetActive(true);
			R2.gameObject.SetActive(false);
			FreeLives.gameObject.SetActive(false);
			WatchVideo.gameObject.SetActive(false);
			ChooseFrame.gameObject.SetActive(false);

			LeanTween.move(R3,Vector3.zero,time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(R3, new Vector3(2,2,2), time).setEase(LeanTweenType.easeInOutSine);

			LeanTween.move(SpinChoicesGroup.GetChild(0).GetComponent<RectTransform>(),Vector3.zero,time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(SpinChoicesGroup.GetChild(0).GetComponent<RectTransform>(), new Vector3(4,7,0), time).setEase(LeanTweenType.easeInOutSine);



			yield return new WaitForSeconds(1.5f);
			// Rewind three stages, e.g. stage 10 goes to 7 and stage 4 to 2; the recording is
			// stopped after BackStages has been started.
			GotoNum = Data.GameDb.CurStageNum.StageNumRewind3();
			StopCoroutine("BackStages");
			StartCoroutine("BackStages");

			R3.localScale = new Vector3(1,1,1);
			ChooseFrame.localScale = new Vector3(1,1,1);
			R3.localPosition = new Vector2(-200,200);
			Singleton<OGVideo>.Instance.StopRecording();
		}
		else if (spinItem == 3)
		{
			ChooseFrame.anchoredPosition = R2.anchoredPosition;

			LeanTween.scale(R2,ChooseZoomIn,0.2f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(ChooseFrame,ChooseZoomIn,0.2f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.2f);

			LeanTween.scale(R2,ChooseZoomOut,0.2f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(ChooseFrame,ChooseZoomOut,0.2f).setEase(LeanTweenType.easeInOutSine);
			yield return new WaitForSeconds(0.2f);

			R3.gameObject.SetActive(false);
			R2.gameObject.SetActive(true);
			FreeLives.gameObject.SetActive(false);
			WatchVideo.gameObject.SetActive(false);
			ChooseFrame.gameObject.SetActive(false);

			LeanTween.move(R2,Vector3.zero,time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(R2, new Vector3(2,2,2), time).setEase(LeanTweenType.easeInOutSine);

			LeanTween.move(SpinChoicesGroup.GetChild(3).GetComponent<RectTransform>(),Vector3.zero,time).setEase(LeanTweenType.easeInOutSine);
			LeanTween.scale(SpinChoicesGroup.GetChild(3).GetComponent<RectTransform>(), new Vector3(4,7,0), time).setEase(LeanTweenType.easeInOutSine);

			yield return new WaitForSeconds(1.5f);
			// Rewind two stages, e.g. stage 10 goes to 8 and stage 3 to 2.
			GotoNum = Data.GameDb.CurStageNum.StageNumRewind2();
			StopCoroutine("BackStages");
			StartCoroutine("BackStages");
			R2.localScale = new Vector3(1,1,1);
			ChooseFrame.localScale = new Vector3(1,1,1);
			R2.localPosition = new Vector2(-200,-200);
			Singleton<OGVideo>.Instance.StopRecording();
		}

	}
	
	/// <summary>
	/// Resets life to the new-player amount, revives, and returns to the game scene, which is now
	/// playing.
	/// </summary>
	void ReviveGame()
	{
		Data.GameDb.life = GameDb.NewPlayerLife;
		og.GameMgr.Scenes.Game.Revive();
		og.GameMgr.GoToGameScene();
		og.GameMgr.Play();
		og.GameMgr.Scenes.Game.DisablePanel.SetActive(false);
	}


	/// <summary>
	/// With an ad video available, ReviveGame runs as soon as ShowVideo returns. Otherwise an alert
	/// is shown, and its dismissal callback revives whatever button index it gets.
	/// </summary>
	IEnumerator VideoAnimation()
	{
		if(Singleton<OGAdMgr>.Instance.HasVideo())
		{
			Singleton<OGAdMgr>.Instance.ShowVideo();
			ReviveGame();
		}
		else
		{
			string title_ = Word.Alert.NoSpinAdTitle;
			string message_ = Word.Alert.NoSpinAdMessage;
			string btn_ = Word.Alert.NoSpinAdButton;

			OnAlertDismissedDelegate noVideoAlertCallback = (btnIdx_) =>
			{
				ReviveGame();
			};
			
			NativeHelper.ShowAlert(title_, message_, btn_, noVideoAlertCallback);
		}

		yield return new WaitForSeconds(0.01f);
	}

	/// <summary>
	/// Shows the rewind overlay and the line effect, steps the question list back one stage at a
	/// time, then fades everything out. It then resets lives and restarts play at GotoNum.
	/// </summary>
	IEnumerator BackStages()
	{
		og.GameMgr.Scenes.Game.m_QImageCircle.gameObject.SetActive(true);

		float time = 1.0f;
		int nowNum = Data.GameDb.CurStageNum;
		og.GameMgr.Scenes.Game.m_QImageRewind.localScale = Vector3.zero;
		og.GameMgr.Scenes.Game.m_QImageRewind.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
		og.GameMgr.QImageFadeIn();
		og.GameMgr.Scenes.Game.m_QImage.GetComponent<Image>().color = new Color32(217, 217, 217, 255);

		time = 0.3f;
		LeanTween.scale(og.GameMgr.Scenes.Game.m_QImageRewind, Vector3.one, time).setEase(LeanTweenType.easeInOutSine);

		Singleton<OGAudioMgr>.Instance.PlaySfx(og.GameMgr.Audio.BackStage);

		yield return new WaitForSeconds (time);
		StartCoroutine ("LineShow", 4);
		yield return new WaitForSeconds (0.5f);
		time = 0.1f;



		// QList index k belongs to stage k + 1, so in step i, QList[i-2] arrives and QList[i-1]
		// leaves. For example, nowNum 10 and GotoNum 7 give steps i = 10, 9, 8, each lasting 0.1
		// s. If GotoNum is not below nowNum, e.g. stage 2 with Rewind3, no step runs.
		for (int i = nowNum; i > GotoNum; i--)
		{

			for (int j = 0; j < (i - 1); j++)
			{
				// The arriving item moves to (0,-105) and shows its text, and it grows to 3 only
				// on the final step. Every item before it shifts 200 to the right.
				if (j == (i - 2))
				{
					if (i == (GotoNum + 1))
					{
						LeanTween.scale(og.GameMgr.QList[j].GetComponent<RectTransform>(), new Vector3(3, 3, 3), time).setEase(LeanTweenType.easeInOutSine);
					}
					LeanTween.move(og.GameMgr.QList[j].GetComponent<RectTransform>(), new Vector3(0, -105, 0), time).setEase(LeanTweenType.easeInOutSine);
					LeanTween.textAlpha(og.GameMgr.QList[j].transform.GetChild(0).GetComponent<RectTransform>(), 1f, time).setEase(LeanTweenType.easeInOutSine);
				}
				else
				{
					LeanTween.moveX(og.GameMgr.QList[j].GetComponent<RectTransform>(), og.GameMgr.QList[j].GetComponent<RectTransform>().localPosition.x + 200, time).setEase(LeanTweenType.easeInOutSine);
				}
			}
			// Walks from the end of the list down to i - 1. The leaving item returns to scale 1 at
			// (400,-85), colored by whether its stage is solved. Every later item shifts 200 to
			// the right.
			for (int j = og.GameMgr.QList.Length - 1; j > (i - 2); j--)
			{

				if (j == (i - 1))
				{
					LeanTween.scale(og.GameMgr.QList[j].GetComponent<RectTransform>(), new Vector3(1, 1, 1), time).setEase(LeanTweenType.easeInOutSine);
					LeanTween.move(og.GameMgr.QList[j].GetComponent<RectTransform>(), new Vector3(400, -85f, 0), time).setEase(LeanTweenType.easeInOutSine);
					if (Data.GameDb.stageDatas[j].IsSolved == false)
					{

						LeanTween.textColor(og.GameMgr.QList[j].transform.GetChild(0).GetComponent<RectTransform>(), og.GameMgr.NotPlayColor, time).setEase(LeanTweenType.easeInOutSine);
					}
					else
					{
						LeanTween.textColor(og.GameMgr.QList[j].transform.GetChild(0).GetComponent<RectTransform>(), og.GameMgr.PassedColor, time).setEase(LeanTweenType.easeInOutSine);
					}
				}
				else
				{
					LeanTween.moveX(og.GameMgr.QList[j].GetComponent<RectTransform>(), og.GameMgr.QList[j].GetComponent<RectTransform>().localPosition.x + 200, time).setEase(LeanTweenType.easeInOutSine);

				}
			}
			yield return new WaitForSeconds(time);
		}

		// After the last step the rewind image, the backdrop and every question item fade over 0.3
		// s, then the lines are hidden and LineShow is stopped.
		yield return new WaitForSeconds(1.5f);
		LeanTween.color(og.GameMgr.Scenes.Game.m_QImageRewind, new Color32(255, 255, 255, 0), 0.3f).setEase(LeanTweenType.easeInOutSine);

		Singleton<OGAudioMgr>.Instance.StopSFX(og.GameMgr.Audio.BackStage);

		og.GameMgr.GoToGameScene();
		// MiddleNumInList is set here so SortQuestionList at the end arranges the list around the
		// new stage.
		og.GameMgr.MiddleNumInList = GotoNum;
		time = 0.3f;
		LeanTween.color(og.GameMgr.Scenes.Game.m_QImage.GetComponent<RectTransform>(), new Color32(217, 217, 217, 0), time).setEase(LeanTweenType.easeInOutSine);
		for (int i = 0; i < og.GameMgr.QList.Length; i++)
		{
			og.GameMgr.QList[i].transform.GetChild(0).GetComponent<Text>().CrossFadeAlpha(0f, 0.3f, true);
			LeanTween.color(og.GameMgr.QList[i].GetComponent<RectTransform>(), new Color32(255, 255, 255, 0), time).setEase(LeanTweenType.easeInOutSine);
		}
		yield return new WaitForSeconds(time);
		for (int i = 0; i < m_LineGroup.transform.childCount; i++)
		{
			m_LineGroup.transform.GetChild(i).gameObject.SetActive(false);
		}
		StopCoroutine("LineShow");
		og.GameMgr.Scenes.Game.m_QImageRewind.localScale = Vector3.zero;
		og.GameMgr.m_isGameActive = true;
		og.GameMgr.Scenes.Game.m_QImage.SetActive(false);
		og.GameMgr.Scenes.Game.DisablePanel.SetActive(false);
		Data.GameDb.life = GameDb.NewPlayerLife;
		// EndStage is called while StageNum still names the stage being left.
		og.GameMgr.Stages.CurrStage.EndStage();
		// Play resumes at GotoNum, the stage the chosen rewind stopped the animation on.
		Data.GameDb.CurStageNum = GotoNum;
		og.GameMgr.Stages.StageNum = Data.GameDb.CurStageNum;
		og.GameMgr.Play();
		og.GameMgr.Scenes.Game.DisablePanel.SetActive(false);

		og.GameMgr.Scenes.Game.m_QImageCircle.gameObject.SetActive(false);

		// m_LifeGroup needs at least five children, each with a child icon. Each icon is shown,
		// recentered and made opaque white.
		for (int i = 0; i < 5; i++)
		{
			og.GameMgr.Scenes.Game.m_LifeGroup.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
			og.GameMgr.Scenes.Game.m_LifeGroup.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localPosition = Vector3.zero;
			og.GameMgr.Scenes.Game.m_LifeGroup.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = Color.white;
		}

		og.GameMgr.SortQuestionList();
	}

	/// <summary>
	/// BackStages passes T = 4, so every line is placed and shown four times over. Each pass puts a
	/// line at a random x on y = 0 and shakes it with a random strength from 0.5 to 1.3, with T as
	/// the last argument. It then waits 0.3–0.8 s before the next line.
	/// </summary>
	IEnumerator LineShow(float T) 
	{
		for (int j = 0; j < T; j++)
		{

			for (int i = 0; i < m_LineGroup.transform.childCount; i++)
			{
				m_LineGroup.transform.GetChild(i).GetComponent<RectTransform>().localPosition = new Vector3(Random.Range(600, -600), 0, 0);
				Singleton<OGCommonAnimations>.Instance.ShakeGameObject(m_LineGroup.transform.GetChild(i).gameObject, Random.Range(0.5f, 1.3f), T);

				m_LineGroup.transform.GetChild(i).gameObject.SetActive(true);
				yield return new WaitForSeconds(Random.Range(0.3f, 0.8f));
			}
		}
	}



}
