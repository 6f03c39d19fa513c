/*
 * Tests that play every stage through the host and check the solution scene for the stages that
 * have a panel. Each test starts a game at one stage with NewGame, presses play, and then sends
 * text command lines through Do, which returns the current screen as text. Play runs a
 * ';'-separated script one line at a time. Errors reads the error entries in StandIn.Logs, so each
 * test can check that its own steps logged no new errors. Apples counts the visible apples on
 * stage 031; a script line can use that count, and one test checks it directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job 14: every stage class solved and failed through the host, and every solution panel shown
/// by the solution scene.
/// </summary>
public class StageTests : GameTest
{
	/// <summary>
	/// The stage alone at position 1: the wrong move (lines split by ';') takes a life, then the
	/// right lines, played from where the wrong move left the stage, move the position on. A
	/// scene-wired answer is the tap on BaseStage.AnswerRight / AnswerWrong itself.
	/// </summary>
	[Theory]
	[InlineData(1, "OnMatchImageDrag 0 0 1 0 *52; OnCandleImageDown 0 0", "OnCandleImageDown 0 0")]
	[InlineData(2, "OnDropLift 0 100 0 10 *7; OnDropClickUp 0 100", "OnWrongBtnClicked 0 0 m_LiftBtnImage")]
	[InlineData(3, "OnDropElephantWord 0 0 5 5", "AnswerWrong")]
	[InlineData(4, "AnswerRight", "OnWrongBtn 0 0 Question Text")]
	[InlineData(5, "OnClickNum Num 20; OnClickNum Num 14; OnClickNum Num 9; OnClickNum Num 43; OnClickNum Num 45; OnClickNum Num 10", "OnClickNum Num 14")]
	[InlineData(6, "AnswerRight", "OnPointerUpText 0 0")]
	[InlineData(7, "OnLiftDownBtnImageDown", "AnswerWrong")]
	[InlineData(8, "OnDropRoad 0 0 -140 0 *10", "OnClickUpRoad 0 0")]
	[InlineData(9, "OnDropCigarettesOff 0 0 5 0 *30", "OnPointerUpNoSign 0 0")]
	[InlineData(10, "OnAddTextClick NumText *10; OnDoneBtnClick NumText", "OnDoneBtnClick NumText")]
	[InlineData(11, "OnOrangeFullImage1Down; OnOrangeFullImage2Down", "AnswerWrong")]
	[InlineData(12, "AnswerRight", "AnswerWrong")]
	[InlineData(13, "hold 0 0; OnPriceImageDrag 100 0 50 0 m_priceRImage; hold; OnPriceTextDown 20; OnPriceTextDown 4", "OnPriceTextDown 20; OnPriceTextDown 10")]
	[InlineData(14, "OnClickUpWordText 0 0; OnClickTherePanel 0 0; OnClickUpWordText 0 0; OnClickUpWordText 0 0 *3", "OnClickUpWordText 0 0; OnClickTherePanel 0 0")]
	[InlineData(15, "tilt 0 0 1; tilt 0 0 -1", "AnswerWrong")]
	[InlineData(16, "OnClickTherePanel 0 0; OnClickUpWordText 0 0; OnClickUpWordText 0 0; OnClickTopPanel 0 0; OnClickRightPanel 0 0", "OnClickUpWordText 0 0; OnClickTherePanel 0 0; OnClickUpWordText 0 0")]
	[InlineData(17, "OnObjectDrag 0 0 5 5 Stage Text; OnObjectDrag 0 0 5 5 Object 1; OnObjectDrag 0 0 5 5 Object 2; OnObjectDrag 0 0 5 5 Object 3; OnObjectDrag 0 0 5 5 Object 4", "OnObjectUp 0 0 Object 1")]
	[InlineData(18, "OnDragWord 0 0 5 5 m_QuestionText2; OnEndDragWord 0 0 m_QuestionText2", "AnswerWrong")]
	[InlineData(19, "OnAddBtnDown *7; OnDoneBtnDown; wait 3", "OnDoneBtnDown")]
	[InlineData(20, "OnLeverImageUp 200 0 150 0 *4", "AnswerWrong")]
	[InlineData(21, "AnswerRight", "OnWrongBtnClicked 0 0")]
	[InlineData(22, "background; foreground", "OnPointerUpImage 0 0")]
	[InlineData(23, "OnLeverImageUp 0 -200 0 -150", "AnswerWrong")]
	[InlineData(24, "AnswerRight", "AnswerWrong")]
	[InlineData(25, "OnNumButtonDown 0 0 Num 0; OnEnterButtonDown 0 0", "OnNumButtonDown 0 0 Num 1; OnEnterButtonDown 0 0; OnResetButtonDown 0 0")]
	[InlineData(26, "OnDrapGirlsSkirtImage 0 0 20 0 GirlsSkirtImage; OnClickUpGirlsSkirtImage 0 0 20 0 GirlsSkirtImage; OnDragBoy 0 0 5 5 PeeBoyImage; OnClickUpBoy 0 0 PeeBoyImage", "OnClickUpGirlsSkirtImage 0 0 GirlsSkirtImage")]
	[InlineData(27, "AnswerRight", "AnswerWrong")]
	[InlineData(28, "OnDragNum 0 0 40 0 Num 5 Text *2; OnEndDragNum 0 0 Num 5 Text; OnDragDotText 0 0 5 5 DotText; OnEndDragDotText 0 0 DotText; OnOkButtonClick 0 0", "OnOkButtonClick 0 0")]
	[InlineData(29, "OnCandleImageDown 0 0 Candle 1; OnCandleImageDown 0 0 Candle 2", "OnCandleImageDown 0 0 Candle 1; OnCandleImageUp 0 0 Candle 1")]
	[InlineData(30, "tilt 0 0 1; tilt 0 0 -1", "AnswerWrong")]
	[InlineData(31, "tilt 0 0 3; tilt 0 0 -1; NumBtnClicked 0 0 Num {apples}", "NumBtnClicked 0 0 Num 5")]
	[InlineData(32, "OnClickUpButton 0 0 Green Button *3; OnClickUpButton 0 0 Yellow Button *4; OnClickUpButton 0 0 Yellow Button", "OnClickUpButton 0 0 Yellow Button")]
	[InlineData(33, "OnAddBtnDown; OnDoneBtnDown", "OnDoneBtnDown")]
	[InlineData(34, "OnMouseImageDrag 0 0 5 5 m_mouseImage; tilt 0 1 0; tilt 0 0 -1", "OnMouseImageUp 0 0 m_mouseImage")]
	[InlineData(35, "AnswerRight", "AnswerWrong")]
	[InlineData(36, "OnFeetTextDrag 0 0 5 5 m_FeetText", "OnMenImageGroupDrag 600 600 5 5 m_menImage; OnMenImageGroupUp 600 600 m_menImage")]
	[InlineData(37, "AnswerRight", "AnswerWrong")]
	[InlineData(38, "OnDotTextDrag 0 0 5 5 m_DotText; OnAnswerTextDown", "OnAnswerTextDown")]
	[InlineData(39, "OnKeyboardUp 0 0 Button 0; OnKeyboardUp 0 0 Button 6; OnKeyboardUp 0 0 Button 3; OnKeyboardUp 0 0 Button 7; OnKeyboardUp 0 0 Button Enter", "OnKeyboardUp 0 0 Button Enter")]
	[InlineData(40, "OnAddBtnDown *3; OnDoneBtnDown", "OnYPointerUp")]
	[InlineData(41, "OnUpFruit 0 0 m_view 5; OnUpFruit 0 0 m_view 1", "OnUpFruit 0 0 m_view 2; OnUpFruit 0 0 m_view 3; OnUpFruit 0 0 m_view 4")]
	[InlineData(42, "OnAddBtnDown *14; OnDoneBtnDown", "OnDoneBtnDown")]
	[InlineData(43, "OnAddBtnDown *6; OnDoneBtnDown", "OnDoneBtnDown")]
	[InlineData(44, "OnClickUpBusLeft", "OnClickUpBusRight")]
	[InlineData(45, "OnXPointerUp", "OnDoneBtnDown")]
	[InlineData(46, "OnKeyboardUp 0 0 Button 9; OnKeyboardUp 0 0 Button 0; OnKeyboardUp 0 0 Button 9; OnKeyboardUp 0 0 Button Enter", "OnKeyboardUp 0 0 Button Enter")]
	[InlineData(47, "OnAddBtnDown *20; OnDoneBtnDown", "OnDoneBtnDown")]
	[InlineData(48, "OnKeyboardUp 0 0 Button 1; OnKeyboardUp 0 0 Button 5; OnKeyboardUp 0 0 Button 0; OnKeyboardUp 0 0 Button 5; OnKeyboardUp 0 0 Button Enter", "OnDoneBtnImageDown 0 0")]
	[InlineData(49, "OnClickDownMatch 0 0 m_QusImage; OnMoveMatch 0 0 5 5 m_QusImage; OnClickUpMatch 0 0 m_QusImage", "OnPointerUpImage 0 0")]
	[InlineData(50, "OnKeyboardUp 0 0 Button C; OnKeyboardUp 0 0 Button H; OnKeyboardUp 0 0 Button I; OnKeyboardUp 0 0 Button C; OnKeyboardUp 0 0 Button A; OnKeyboardUp 0 0 Button G; OnKeyboardUp 0 0 Button O; OnKeyboardUp 0 0 Button Enter", "OnKeyboardUp 0 0 Button Enter")]
	[InlineData(51, "AnswerRight", "AnswerWrong")]
	[InlineData(52, "OnKeyboardUp 0 0 Button B; OnKeyboardUp 0 0 Button E; OnKeyboardUp 0 0 Button A; OnKeyboardUp 0 0 Button R; OnKeyboardUp 0 0 Button Enter", "OnKeyboardUp 0 0 Button Enter")]
	[InlineData(53, "AnswerRight", "AnswerWrong")]
	[InlineData(54, "OnKeyboardUp 0 0 Button T; OnKeyboardUp 0 0 Button O; OnKeyboardUp 0 0 Button N; OnKeyboardUp 0 0 Button Enter", "OnKeyboardUp 0 0 Button Enter")]
	[InlineData(55, "OnWordPointerDown 0 0 0 0 3 Tile; OnWordPointerUp 0 0; OnWordPointerDown 0 0 0 0 A Tile; OnWordPointerUp 120 0; OnWordPointerDown 0 0 0 0 1 Tile; OnWordPointerUp 240 0; OnWordPointerDown 0 0 0 0 V Tile; OnWordPointerUp 240 0; OnWordPointerDown 0 0 0 0 A Tile; OnWordPointerUp 360 0; OnWordPointerDown 0 0 0 0 1 Tile; OnWordPointerUp 480 0; OnWordPointerDown 0 0 0 0 V Tile; OnWordPointerUp 480 0; OnWordPointerDown 0 0 0 0 A Tile; OnWordPointerUp 600 0; OnDoneBtnPointerDown", "OnWordPointerDown 0 0 0 0 1 Tile; OnWordPointerUp 0 0; OnDoneBtnPointerDown")]
	[InlineData(56, "OnDragKiwi 0 0 5 5 A Kiwi 1; OnPointerUpKiwi 0 0 A Kiwi 1; OnDragKiwi 400 0 5 5 A Kiwi 2; OnPointerUpKiwi 400 0 A Kiwi 2", "OnPointerUpKiwi 0 0 A Kiwi 1; OnPointerUpKiwi 0 0 A Kiwi 2")]
	[InlineData(68, "AnswerRight", "AnswerWrong")]
	[InlineData(69, "AnswerRight", "AnswerWrong")]
	[InlineData(70, "OnAddBtnDown *8; OnDoneBtnDown", "OnDoneBtnDown")]
	[InlineData(71, "OnNumberPointerUp 0 0 Num 1; OnNumberPointerUp 0 0 Num 2; OnNumberPointerUp 0 0 Num 3; OnNumberPointerUp 0 0 Num 4; OnNumberPointerUp 0 0 Num 5; OnNumberPointerUp 0 0 Num 6; OnNumberPointerUp 0 0 Num 7; OnNumberPointerUp 0 0 Num 8; OnNumberPointerUp 0 0 Num 9", "wait 30")]
	[InlineData(72, "OnAddBtnDown *4; OnDoneBtnDown", "OnDoneBtnDown")]
	[InlineData(73, "OnBCDBtnPointerUp 0 0 B; OnBCDBtnPointerUp 0 0 C; OnBCDBtnPointerUp 0 0 D; OnDoneBtnPointerUp", "OnDoneBtnPointerUp")]
	[InlineData(74, "AnswerRight", "AnswerWrong")]
	[InlineData(75, "AnswerRight", "AnswerWrong")]
	[InlineData(80, "AnswerRight", "AnswerWrong")]
	[InlineData(81, "AnswerRight", "AnswerWrong")]
	public void StageAnswers(int id, string right, string wrong)
	{
		// The id selects the stage that is played alone, so the stage number the game reports
		// starts at 1 whatever the id is.
		NewGame(id);
		Do("PlayButtonClicked");
		// The number of error entries already logged is taken as a baseline, so the final check
		// only looks at errors raised by this test's own lines.
		int errors = Errors().Length;
		// The wrong lines run first. The right lines then start from the state the wrong move
		// left, so each right script must still work after a failed attempt.
		string screen = Play(wrong);
		// After the wrong move the stage must still be 1 with life at 4; if the stage moved on, or
		// the life count differs, the assert fails and shows the screen text.
		Assert.True(Db.life == 4 && Db.CurStageNum == 1, screen);
		screen = Play(right);
		// Life must still be 4 after the right lines, so the correct answer costs no further life
		// while the stage number moves on to 2.
		Assert.True(Db.CurStageNum == 2 && Db.life == 4, screen);
		// Skip drops the entries counted before play began, so only new error lines are compared
		// with an empty array, and any new error fails the test.
		Assert.Equal(new string[0], Errors().Skip(errors));
	}

	/// <summary>
	/// The stage's solution through the game: GameMgr.PopupSolutionScene shows the solution scene,
	/// which loads the stage's panel from Resources, shows its text and plays its animation.
	/// </summary>
	[Theory]
	[InlineData(9, "Rub off the tip with your finger")]
	[InlineData(17, "including the instruction itself!")]
	[InlineData(19, "6 holes. The shirt")]
	[InlineData(21, "Human is the furthest object")]
	[InlineData(24, "the apple is hidden on the tree")]
	[InlineData(31, "Shake your device until all the apples")]
	[InlineData(32, "wait for the white button to change back")]
	[InlineData(37, "Hana is the suspect.")]
	[InlineData(56, "Arrange the highlighted oranges accordingly.")]
	[InlineData(80, "ment 3 must be true.")]
	[InlineData(81, "There are 3 holes.")]
	public void SolutionPanelShows(int id, string text)
	{
		// The game has to be started at the stage and play pressed before the solution popup is
		// asked for, because the popup belongs to the stage now being played.
		NewGame(id);
		Do("PlayButtonClicked");
		int errors = Errors().Length;
		// The extra "wait 1" line gives the panel's animation time to run before the screen text
		// is captured.
		string screen = Do("PopupSolutionScene", "wait 1");
		// The scene is found by type in the loaded objects, so this assumes only one SolutionScene
		// is active at a time.
		var scene = Object.FindObjectOfType<SolutionScene>();
		// The panel is looked up among the children of m_solutionStagePanel, where the scene puts
		// the panel it loaded for the stage.
		var panel = scene.m_solutionStagePanel.GetComponentInChildren<SolutionStagePanel>();
		// The expected class name is built from the id padded to three digits, so id 9 gives
		// "SolutionPanel009" and id 56 gives "SolutionPanel056". This catches a scene that loads
		// the wrong stage's panel.
		Assert.True(Host.Showing(scene) && screen.Contains(text) && panel.GetType().Name == "SolutionPanel" + id.ToString("000"), screen);
		Assert.Equal(new string[0], Errors().Skip(errors));
		// The hand rubs and ends below the cigarette; the phone shakes and SHAKE shows again.
		if (panel is SolutionPanel009 p9) Assert.Equal(new Vector2(-70, -190), p9.m_Hand.GetComponent<RectTransform>().anchoredPosition);
		// For stage 031, the shake text must be active again and the phone image must be back at a
		// y position of -70 once the animation has run.
		if (panel is SolutionPanel031 p31) Assert.True(p31.m_ShakeText.activeSelf && p31.m_PhoneImage.GetComponent<RectTransform>().anchoredPosition.y == -70);
	}

	/// <summary>Stage 031 played again after a shake shows only the tree's apples until the next shake.</summary>
	[Fact]
	public void ShakenApplesHiddenWhenPlayedAgain()
	{
		NewGame(31);
		// The two tilt lines shake the device on stage 031. Going home and pressing play again
		// restarts the stage on the same object state.
		Play("PlayButtonClicked; tilt 0 0 3; tilt 0 0 -1; HomeBtnClicked; PlayButtonClicked");
		// The test expects exactly two apples. Apples also counts fallen apples that are still
		// opaque, so any shaken apples left visible from the first play would raise this number.
		Assert.Equal(2, Apples());
	}

	/// <summary>
	/// An entry counts as an error only if its text starts with "Error"; warnings and other log
	/// lines are ignored.
	/// </summary>
	static string[] Errors() => StandIn.Logs.Where(l => l.StartsWith("Error")).ToArray();

	// Runs the ';'-separated lines, failing on one the host could not carry out; "{apples}" is the
	// number of apples stage 031 shows.
	static string Play(string lines)
	{
		// Splitting an empty string gives one empty line, so Do is always called at least once and
		// screen is never returned unset.
		string screen = "";
		foreach (var line in lines.Split(';'))
		{
			// The apple count is worked out just before each line runs, so it reflects what
			// earlier lines did. On stage 031, "tilt 0 0 3; tilt 0 0 -1" shakes first, and only
			// then does "{apples}" become the number now showing. Apples is called even for lines
			// without the placeholder and returns 0 on other stages.
			screen = Do(line.Replace("{apples}", Apples().ToString()));
			// A screen starting with "! " marks a line the host could not carry out. The assert
			// message gives the failing line and the screen, and the rest of the script is
			// skipped.
			Assert.False(screen.StartsWith("! "), line + "\n" + screen);
		}
		// Only the screen after the last line is returned; callers check it against the stage
		// state that the last line left.
		return screen;
	}

	// The apples stage 031 shows: those on the tree and the fallen ones that are not clear.
	static int Apples()
	{
		var stage = Host.CurrentStage() as Stage031;
		// Any stage other than Stage031, or no current stage at all, gives 0, so "{apples}"
		// becomes "0" in scripts for other stages.
		if (stage == null) return 0;
		// Cast over the group's transform walks only its direct children. Tree apples count when
		// active, while fallen apples must also have an image alpha above zero, so fully faded
		// ones are left out.
		return stage.m_AppleTreeImageGroup.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf)
			+ stage.m_hideAppleImageGroup.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf && t.GetComponent<Image>().color.a > 0);
	}
}
