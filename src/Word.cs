/*
 * Holds the game's fixed English text as static tables: the guide's opening lines, the player's
 * reply choices, alert dialog strings, and per-stage question titles, explanations, hint lists and
 * share-image links. There are no methods, so callers read the fields directly, and the static
 * initializers build every array before the class is first used. Stage_Title, Stage_Explain and
 * Stage_Hint line up by index, so one stage index reads a matching title, explanation and hint
 * list. Index 0, for example, gives the "hottest" question with its three candle-and-match hints.
 * The tables differ in length, so each index must be checked against the array it actually reads.
 */
using UnityEngine;

/// <summary>
/// A static class cannot be instantiated, so every field here is one shared copy for the whole app,
/// and a change made through any reference is seen by every reader.
/// </summary>
public static class Word {
	#region Cunning says

	/// <summary>
	/// Thirteen guide lines in reading order, index 0 to 12. Tags such as &lt;b&gt;, &lt;i&gt; and
	/// &lt;color=...&gt; are Unity rich-text markup, so the text element showing them needs rich
	/// text enabled or the tags print literally. The figures in the text (200 starting points, one
	/// lost per trick, 30 questions, 140 for Genius) are only words; nothing in this class ties
	/// them to game values. readonly fixes only the array reference: its elements can still be
	/// reassigned at runtime.
	/// </summary>
	public static readonly string[] Cunning = {
		"Well done!",
		"Allow me to brief you on the <color=#FFB607FF>goal</color> of this game.",
		"Oh, my name is <b>Cunning</b>. I'm your friendly guide.",
		"This is a game about <color=#FFB607FF><i>not</i></color> being tricked.",
		"You will start off with <color=#FFB607FF>200</color> IQ points.",
		"Every time you are being tricked, you lose <color=#FFB607FF>one</color> IQ point.",
		"Life's never fair :) Allow me to continue.",
		"This game has <b>30</b> questions (for now).",
		"You are a <b>Genius</b> if you have <color=#FFB607FF>140</color> IQ points left after the test.",
		"So ... are you ready to find out your <color=#FFB607FF>Creativity IQ</color>?",
		"Okay, take a deep breath ...",
		"(<i>massaging</i>) ...",
		"Okay, you are ready! Let's go!",
	};

	#endregion


	#region Player says

	/// <summary>
	/// Jagged array of three reply pairs, Player[0] to Player[2], each with exactly two choices at
	/// [i][0] and [i][1]. For example, Player[1][1] is "That's not Fair!", and Player[3] or a third
	/// choice such as Player[0][2] throws IndexOutOfRangeException.
	/// </summary>
	public static readonly string[][] Player = new string[][] {
		new string [] { "I'm listening.", "Who's this?" },

		new string [] { "Fair enough.", "That's not Fair!"},

		new string [] { "Bring it on, man!", "No, I'm not ready." }
	};
	#endregion

	#region Game Alert Text

	/// <summary>
	/// Dialog texts grouped as a title, a message and one or two button labels per dialog. Unlike
	/// the arrays above, these fields are neither readonly nor const, so any code can reassign them
	/// at runtime and every later read sees the new text.
	/// </summary>
	public static class Alert
	{
		/// <summary>
		/// Plain no-video dialog: none of these three strings holds a format placeholder, so they
		/// can be shown without string.Format.
		/// </summary>
		public static string NoAdTitle       = "No Ads for Now";
		public static string NoAdMessage     = "Sorry, there are no video ads available now, please try again later.";
		public static string NoAdButton      = "Okay";

		/// <summary>
		/// Variant of the no-video dialog whose message mentions lives. The 5 is literal text
		/// rather than a {0} placeholder, so it does not follow any value passed at runtime.
		/// </summary>
		public static string NoSpinAdTitle   = "No Ads for Now";
		public static string NoSpinAdMessage = "Sorry, there are no video ads available now. We will add 5 lifves for you !";
		public static string NoSpinAdButton  = "Okay";

		/// <summary>
		/// Offer dialog for coins, with Button1 as the decline label and Button2 as the accept
		/// label, the same order used by the WatchHint and ResetGame pairs below.
		/// </summary>
		public static string GetCoinsTitle    = "Need more Coins?";
		/// <summary>
		/// Composite format string: string.Format(GetCoinsMessage, 50) yields "Simply watch a video
		/// &amp; earn 50 coins?". Formatting it with no argument throws FormatException, because
		/// {0} has nothing to bind to.
		/// </summary>
		public static string GetCoinsMessage  = "Simply watch a video & earn {0} coins?";
		public static string GetCoinsButton1   = "No Thanks";
		public static string GetCoinsButton2  = "Watch a Video";

		/// <summary>
		/// Both the title and the message take {0}, and each needs its own string.Format call with
		/// the same count: with 50 the title reads "50 Coins Added".
		/// </summary>
		public static string AddCoinsTitle    = "{0} Coins Added";
		/// <summary>
		/// With 50 passed in, this message ends in "your 50 coins!"; the rest of the sentence is
		/// fixed text.
		/// </summary>
		public static string AddCoinsMessage  = "Thanks for watcing! Here is your {0} coins!";
		public static string AddCoinsButton   = "Great";

		/// <summary>
		/// Same pattern for lives: string.Format(AddLifeTitle, 3) gives "3 Life Added". Only the
		/// number changes, and the surrounding words stay as written.
		/// </summary>
		public static string AddLifeTitle    = "{0} Life Added";
		/// <summary>
		/// Formatted with the same count as the title; string.Format(AddLifeMessage, 3) places 3
		/// just before "life for you!".
		/// </summary>
		public static string AddLifeMessage  = "Thanks for supporting us, we have added {0} life for you!";
		public static string AddLifeButton   = "Great";

		/// <summary>
		/// Hint purchase dialog; only the message below carries placeholders, and the title and
		/// buttons are shown as they are.
		/// </summary>
		public static string WatchHintTitle   = "Out of Ideas?";
		/// <summary>
		/// Takes two arguments, with {0} as the coin cost and {1} as the hint count.
		/// string.Format(WatchHintMessage, 30, 1) gives "Spend 30 coins for 1 Hint?", and passing
		/// only one argument throws FormatException.
		/// </summary>
		public static string WatchHintMessage = "Spend {0} coins for {1} Hint?";
		public static string WatchHintButton1  = "Later";
		public static string WatchHintButton2 = "Sure";

		/// <summary>
		/// Confirmation dialog for wiping progress, where Button1 declines and Button2 accepts. The
		/// ResetGameConfirm strings below hold the follow-up text.
		/// </summary>
		public static string ResetGameTitle      = "Reset Your Progress";
		public static string ResetGameMessage    = "Are you sure? Once it's done, there is no way back!";
		public static string ResetGameButton1   = "No, thanks";
		public static string ResetGameButton2   = "Sure";

		/// <summary>
		/// Follow-up dialog for a completed reset. It has no placeholders, so these strings can be
		/// displayed directly.
		/// </summary>
		public static string ResetGameConfirmTitle   = "Game Reset";
		public static string ResetGameConfirmMessage = "Already reset the game for you!";
		public static string ResetGameConfirmButton  = "Okay";

		/// <summary>
		/// Dialog for a pack that is already finished. Its message points to the reset in settings,
		/// which matches the ResetGame texts above, and none of the three strings takes format
		/// arguments.
		/// </summary>
		public static string PackClearTitle	 = "Pack Clear";
		public static string PackClearMessage	 = "You've already finished this pack. Try another pack or reset the game process in Setting!";
		public static string PackClearButton	 = "Okay";
	}

	#endregion

	#region Question

	/// <summary>
	/// Question title per stage, 81 entries (index 0 to 80). Blank lines split the first 49 into
	/// one block of 7 and then blocks of 6, the next 30 are mostly empty strings, and the last two
	/// close the table. Stage_Hint also has 81 entries in the same order: Stage_Title[74] is the
	/// "Who murdered 9?" question and Stage_Hint[74] holds its "Who ate number 9?" hint. Some
	/// titles contain \n, which breaks the line wherever the text is shown.
	/// </summary>
	public static readonly string[] Stage_Title =
	{
		"Which one is the hottest?",
		"Take the lift up.",
		"Put this elephant into the fridge.",
		"What's the highest floor the lift can reach?",
		"Tap in this order.",
		"Tap anywhere.",
		"Take the lift down.",

		"Help the chicken cross the road.",
		"This is a non-smoking area.",
		"How many owls are there?",
		"Tap 2 oranges at the same time.",
		"Press the red light as soon as it appears to lose lives.",
		"Please pay exact.",

		"Follow the instructions carefully.",
		"Hide the Elephant.",
		"Do the opposite.",
		"Put everything into the box.",
		"Complete the statement!",
		"How many holes are there?",

		"Turn off the light.",
		"Which is furthest from us?",
		"Hide the Elephant.",
		"Turn on the light.",
		"What's the least possible number of holes for this short?",
		"Enter the highest possible number.",

		"Tom got to pee! Help him find the nearest washroom.",
		"Which cup is the biggest?",
		"Rearrange to make up the lowest possible value.",
		"Today is my second birthday.",
		"Find a shade for the hottie from the harsh sunlight!",
		"How many apples are there?",

		"URGENT!\nClick the green button 3 times, then the yellow button 5 times.",
		"Answer the question.",
		"Cheer the boy up!",
		"7+7÷7+7×7-7=?",
		"Put the feet on the shoulder.",
		"Your friend has been killed. She left a message, \"TGBUJMH\", on the PC screen. Who's the murderer?",

		"A bat and a ball cost $5.40.. The bat costs one dollar more than the ball, how much is the ball?",
		"Based on the sequence, what time should the red clock show?",
		"Find y.",
		"Cut the vegetables from the small one the big one.",
		"How heavy they are?",
		"What's the answer?",

		"Which direction is this New York bus going?",
		"Find x.",
		"Guess the highest possible number by changing the position of only one match.",
		"How many oranges are there?",
		"By changing the position of two matches, guess the highest possible number.",
		"Move one match to make 3 cubes instead of 4.",

		"",
		"Find the next pattern.",
		"",
		"",
		"",
		"",
		"Slide two oranges to form a square.",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"What number is X?",
		"",
		"",
		"Which line is parrallel to line A?",
		"",
		"Find Number 1-8 \nWho murdered 9?",
		"",
		"",
		"",
		"",

		"Which statement here is true?",
		"How many holes are there?",
	};

	/// <summary>
	/// Explanation per stage, indexed like Stage_Title but with 75 entries, so valid indexes run 0
	/// to 74. Index 74 is the last entry and matches title 74. The literal text "Stage_Explain"
	/// fills indexes 49 to 73. Example: index 34 pairs the "7+7÷7+7×7-7=?" title with the worked
	/// result 7 + 1 + 49 - 7 = 50, because division and multiplication are evaluated before
	/// addition and subtraction.
	/// </summary>
	public static readonly string[] Stage_Explain =
	{
		"You found the hotter one!\nSweet Lord, that's hot!!",
		"You dragged the lift up!\n\" 3rd Floor, The Smarty-Pants Section\"",
		"The elephant is now in the fridge!\nNow that's what I call \"An elephant in a fridge\".",
		"Wow, your memory capacity is so nice!\n\"7th Floor, The Genius Club\"",
		"We are just testing your memory.",
		"Finally! 答案藏在標題裡",
		"\"5th Floor, Nothing Special\"",

		"That's one lazy chicken!",
		"If the cigarette is not lighted up, it's not considered smoking.",
		"You found all of awls. Now it's your turn to hide!",
		"Raise your hands if you tried tapping the word \"orange\".",
		"This is not a stage for jaywalkers.",
		"If only we can tear tags in real life...",

		"Good boy!! Here is a cookie.",
		"You didn't see that coming, did you?\n(Elephant slowly move away, with footprint)",
		"GIve me back my cookie!!",
		"Well, the question itself is part of everything, at least we will like to think so.",
		"Your grammar teacher is so proud!",
		"There are 6 holes in total. A shirt has originally 4 holes, plus 1 torn hole in front and 1 more at the back.",

		"I hope you didn't get shocked!",
		"Tree is the furthest object from the word \"us\" in the instruction.",
		"要解釋關掉app等於是看不到大象\n關掉 app，眼不見為淨！\nOut of sight, out of mind.",
		"Now who turned the light off?!\n(The switch slowly goes back)",
		"There are 4 holes in this shorts, 2 at the bottom, 1 on top, and 1 in front (it's zipped).",
		"To infinity...and beyond!!",

		"God, I miss wearing a diaper.",
		"Hey, hey, hey! My eyes are up here!",
		"Hey, that's my spot!",
		"Hmm, ice cream flavor~",
		"She should just borrow one of the shades from Grey.",
		"Sometimes, seeing is deceiving.",

		"Yup, sometimes it's tricky.",
		"1 equal to 5, that's why 5 equal to 1.",
		"Do not try it with your crying baby at home!",
		"7 + (7÷7) + (7×7) - 7 = 50",
		"You turned him like a human whirlwind!",
		"Wait, so who is he?!",

		"Shut up! $2,2 for a ball?\nI believe you must be used to dragging the dot everywhere.",
		"Plus 42 minutes to the time from left to right, so the answer is 06:37.",
		"Follow this pattern (6 - 2) x 2 = 8, so (6 - 5) x 3 = 3.",
		"So what's the differents between fruit and vegetable?",
		"How do they manage to keep a cat and a dog on the same scale?",
		"Banana!!",

		"The entrance door should be on the right side of the bus, so the bus is traveling to the left.",
		"46 - 35 = 11, 35 - 24 = 11, 24 - ? = 11. The answer is 13.",
		"909 is the highest possible number!",
		"1+3+6+10 共十顆\n用分層圖表示答案\n\"Hey Apple!\"",
		"There is a place next to 5. That's why the highest possible number is 1505.",
		"解釋只要轉動中間的一根火柴，\n就能夠把四個變成三個。\nHappy April Fools!!",

		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",
		"Stage_Explain",

		"7. Because 7, 8 (rhythm with ate), 9.",
	};

	/// <summary>
	/// Hints per stage as a jagged array of 81 inner arrays, aligned with Stage_Title. Inner
	/// lengths vary from one to three, so reading a later hint needs a Length check: Stage_Hint[0]
	/// has three elements, while Stage_Hint[2] has one and Stage_Hint[2][1] throws
	/// IndexOutOfRangeException. Some slots between hints hold empty strings, as Stage_Hint[36][1]
	/// and Stage_Hint[79][1] do. Hint texts quote the numbers from their stage: Stage_Hint[34][1]
	/// repeats the 7 + (7÷7) + (7×7) - 7 = 50 working shown in Stage_Explain[34].
	/// </summary>
	public static readonly string[] [] Stage_Hint =
	{
		new string[] { "A microwave needs electricity to get hot, what does a candle need?", "Is there any fire nearby?", "Drag the match to light the candle. The lighted candle is the hottest one."},

		new string[] { "Ignore the buttons.", "Bring the lift up, as high as possible.", "Drag the lift upwards."},

		new string[] { "hint1" },

		new string[] { "Did you pay attention to the previous stage? Try going back to the previous stage.", "Here's a clue, the building has less than 9 floors.", "The highest floor the lift can reach is 7th Floor." },

		new string[] { "If you can't remember the order, better write it down before you tap it.\n",
			"Memorize the order from 20, 14, 9, 43, 45, 10 before you start tapping.", 
			"Memorize the order from 20, 14, 9, 43, 45, 10 before you start tapping."},

		new string[] { "Think outside of the box, or button.", "It's got nothing to do with the buttons.", "Tap the word \"anywhere\"." },

		new string[] { "Ignore the lift.", "Press the down button beside the lift." },

		new string[] { "hint1" },

		new string[] { "Think about how to extinguish the cigarette with your finger.", "Think about how to stop smoking.", "Rub off the cigarette tip with your finger several times to extinguish the cigarette." },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "Patience is a virtue. Be patient.", "Tap the light immediately when it turns green."},

		new string[] { "Unfortunately, there isn't a 50 cent button. Think of something else.",
			"Shhhhh, maybe there are some ways to alter the price tag without being noticed?",
			"Tear the label in half with two fingers to make the price become $24. Then enter the correct price."},

		new string[] { "For Tap Here, tap anywhere on the board. For Tap There, tap anywhere but the board."},

		new string[] { "hint1" },

		new string[] { "If we ask you to tap Here, tap anywhere but the board. For Tap There, tap anywhere on the board. Same rule for the others.",
			"If we ask you to tap Here, tap anywhere but the board. For Tap There, tap anywhere on the board. Same rule for the others.",
			"If we ask you to tap Here, tap anywhere but the board. For Tap There, tap anywhere on the board. Same rule for the others."},

		new string[] { 
			"Have you left out the instruction? :)",
			"If everything is in the box, there should be nothing left except the box.",
			"Put everything into the box, including the instruction itself!"},

		new string[] { "hint1" },

		new string[] { "Think about how you are going to wear this shirt.", "What's the possible number of holes in the back?", "6 holes. The shirt has originally 4 holes, plus one in front and one more at the back."},

		new string[] { "hint1" },

		new string[] { "It's not a science question.", "The keyword is \"us\". Comon, think from another perspective.", "Human is the furthest object from the \"us\" in the question."},

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "Think again, what's the least possible number of holes on the back of the short?", 
			"Look who has forgotten to zip up!", 
			"4 holes. 1 on top, 2 on the bottom, 1 in front, and none behind (least number of holes)."},

		new string[] { "What number can be bigger than 999,999,999,999,999?", "It's only 2 digits.", "Enter two zero (00) to make infinity sign."},

		new string[] { "Tom is a boy. Help him get to the gents.", 
			"Any ways to make the washroom into a gents instead of ladies?", 
			"Drag the skirt of the female sign away to make it into a gents toillet. Then drag Tom into the toilet."},

		new string[] { "hint1" },

		new string[] { "You need to think of something beyond the numbers.", "What if you could have a decimal point?", "Drag and use the period to make 3.45, the lowest possible value."},

		new string[] { "Pay attention to the keyword \"second\".", "How many candles should I have?", "Tap two candles at the same time with your fingers."},

		new string[] { "hint1" },

		new string[] { "The apple doesn't fall far from the tree.", "hint2", "Shake your device until all the apples on the tree dropped. Count the number of Apples."},

		new string[] { "Try doing it really slowly. The timer is just there to trick you to rush.", 
			"Do it slowly and carefully, you will be okay.", 
			"After 7th tap, wait for the white button to change back to yellow. Tricky one."},

		new string[] { "See beyond just patterns.", 
			"It obeys the Properties of Equality.", 
			"Answer is 1. 1 equal to 5, that's why 5 equal to 1."},

		new string[] { "Make him smile :)", 
			"Try different angles of looking at him.",
			"Turn the screen upside down and move the mouth downwards!"},

		new string[] { "Google \"The Order of Operations\".",
			"7 + (7÷7) + (7×7) - 7 = 50", 
			"7 + (7÷7) + (7×7) - 7 = 50"},

		new string[] { "hint1" },

		new string[] { "Try typing the same message too!",
			"",
			"Hana is the suspect. \"H\" is the initial for Hana."},

		new string[] { "It's not just another maths question.",
			"Definitely the choices are not enough.",
			"The ball costs $2.20, and the bat costs $3.20. Drag the extra period from the question to 22 to make the answer correct."},

		new string[] { "What's the difference between 05:13 and 05:55?",
			"Plus 42 minutes to the time from left to right.",
			"The answer is 06:37."},

		new string[] { "What maths operation can be done on 6, 2, 2 to give you 8?",
			"Think along 6 ? 2 x 2 = 8",
			"Follow this pattern (6 - 2) x 2 = 8, so (6 - 5) x 3 equals 3. y=3."},

		new string[] { "hint1" },

		new string[] { "hint1", "hint2", "Solution" },

		new string[] { "hint1" },

		new string[] { "Where's the door of the bus?",
			"Which side of the bus does not have the doors in USA?",
			"The entrance door should be on right side of the bus in USA, so the bus is traveling to the left."},

		new string[] { "Read the question carefully.", 
			"It's not a Maths question.", 
			"Tap on x in the question."},

		new string[] { "Here's a clue, the middle digit is still 0.",
			"The biggest number starts with 9.",
			"Move one match from figure 8 to figure 5 to form 909."},

		new string[] { "hint1" },

		new string[] { "There's still bigger numbers than 999.",
			"Pardon me! I sees a place next to 5.",
			"Move two matches to form the highest possible number 1505."},

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "Don't stick to the rules. Ignore the grey dots for once.",
			"hint2",
			"Arrange the highlighted oranges accordingly. Think outside the box :)"},

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "Who ate number 9?", "hint2", "7. Because 7, 8 (rhythm with ate), 9."},

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "hint1" },

		new string[] { "If only 1 statement can be true, which one must it be?", "", "Statement 3 must be true, in order to pick up one true statement."},

		new string[] { "Think about how you are going to wear this underwear :P", "", "There are 3 holes. One hole on top and two holes below."},
	};

	/// <summary>
	/// Share-image entry per position: each element is either an http image link or an empty
	/// string. Its blank-line grouping does not follow the block layout of Stage_Title, so an index
	/// used here needs its own bounds check against this array's Length.
	/// </summary>
	public static readonly string[] Stage_ShareImageLink =
	{
		"http://lh3.googleusercontent.com/pNczY91BiagrLY7R-_mHBk9kxXIjevRa5HoyuLbSvTJKcnluWGKeCasCSMPcVddUrOs4a4W5X0ADfmmWnJWsP6B61Q=s0",
		"http://lh3.googleusercontent.com/7a8QgzeVa0qCb6wqjshG_s2IH-MKJkYh-m80ziLWeAUiVctplQc43oys_QigcoMuCklso7k3K9S5353TJrMMwRIh=s0",

		"",

		"http://lh3.googleusercontent.com/9wOdXI-S-LwlGEPQ04lmhEG1jsginBJZRdVlG3fAJkUCs-_1XOGJZQgO2ExpyZJRW9d-x2UM2bE666YxlnofPmy95g=s0",
		"http://lh3.googleusercontent.com/ziH3yjYHFWs75mYd8449xLwGuI1c_dqbP65t1Pb-Demt10e7I1UBIMaKBKR9WmiOChduqlKoNEFczUODffTV2In2=s0",

		"http://lh3.googleusercontent.com/HR6y5_2VvnRgfiHJ5azubSHjAwWlKPTwNVnGew0ofJJEceZ4tJ7rylQcXmGeiHMlsTkFDhWeF3PTqfwj7eau5L9pmg=s0",
		"http://lh3.googleusercontent.com/ijJ4VgQk6GVVm6MknQe5NiR2E2nhyINC_wRV62mdaxH6x7XWSGN9FXTATZvjHyQVsqEpaIbal1J9UoWEx30YIfNP=s0",
		"",
		"http://lh3.googleusercontent.com/f6fB9Ksrv6_lYnZR9iecYvFETeKjdSgu9LLC5zh62IxbRGE3qHQNFpd41764oHdpMAyZZBS2sOeLF4zMz1OvlVICwg=s0",
		"",
		"",
		"http://lh3.googleusercontent.com/32dRExvhYMflzDA7JAhpulrvKnM4lSlUeFP9ynE1oqWKomP_txoBF58QcDzo5H6OTTfxjEgRJiuF5720J_FBUDVoQw=s0",
		"http://lh3.googleusercontent.com/rkg0OyGT7IAfVndAsGOidbsZnpOKN7rzMHWoam-gsYIQVBQHUil2MQiAg-rUbHCq4AfeAe4RizJRVMrouihzNVX3qg=s0",
		"http://lh3.googleusercontent.com/w5IqvU93vCnGenTMzzdouq-N0o3Xb271wWEHELcZwvwEsAvW91XQKXHr3118NpPobbe_YGubxDpZFYfAGUBARhwoog=s0",

		"",
		"http://lh3.googleusercontent.com/kS7KJSPUsI8mdZQi-lGF2qkmODFKSgjHGzabGWh-4YVe-P-axZBKJOTINc71BkZFC1s-A1RIGVa56xQB9xlT5fVi=s0", 
		"http://lh3.googleusercontent.com/AcSua0Eqo3l3dot4OLkUkpKH2RjwjQXj4U31DFn9IOybwYdTm6q1AHrjWvCn7fwjdhaCEQtoMKYxwVhPp8DvuFzi=s0",

		"",
		"http://lh3.googleusercontent.com/A48MAyhBbM7iXKvh3ac2qPneh60ZpXnSWHVosyd1zQmm4vEI3R-m7-2sL35_Cm5GhPizaEHHUiudUCZXLwL9fzZLgYU=s0",

		"",
		"http://lh3.googleusercontent.com/sD0MHusRZ_fPaZ3YLlvvtjV8mLCGzHyOIVXLtmMjtgXcjUCjI2gDmmN0lTnYUWpQ6-eWsRn-E9fmzuZ9u1DZDbGBEg=s0",

		"",
		"",
		"http://lh3.googleusercontent.com/LfLBoNqbvREt65z38StAqzDEhCYCyEvNuu0XbrYgTRSP0sQYXsQGOCI6wwB11fL7AfRBby_PzxM7nu5gm9ZlrFLn3w=s0",
		"http://lh3.googleusercontent.com/9zjLEcKBkMFxvPnmXh378fduDbks7zpOU9F1SJkJ440CmiWJrnNXdQHobsnFKva5ScL5eZ8_-BhATuaW59cIPL8=s0",
		"http://lh3.googleusercontent.com/pkhfnW6uzOuhd7q9u57ELP4XyiGC3WoK0hKF0jTizZpfZcstjXRoL2KGtFEEx7rMfjdCZa9-smAtefk_jRDwvpaVYQ=s0",
		"",
		"http://lh3.googleusercontent.com/yovAbY9ToP5X30vUPd-3BzM7ZCgp057TpMP6MGgIaQPO6lxxlM-hChIoq41XD2SeTODs9RKAXIOa1F7YxISxF6uBRvA=s0",
		"http://lh3.googleusercontent.com/k6-intQFFSqi8QksSznWEIvDLwasLWBvlRCb3dwRSeW1mLDB0B2SICRU9K6w81Nc9CEvH0NlMZof5t1t-Sm5t2ViSVI=s0",
		"",
		"",
		"http://lh3.googleusercontent.com/CuXeMIsdYAvwxktVDZp6XDfqNg4CZN3GLSARfCgzxRJS4INc-t16Ypbi2YTZ882jzYFANG0ddo53zZrisddYNbEZhuk=s0",
		"http://lh3.googleusercontent.com/FYWLMekW8aDsJgUlGnc1QofhchfMvn-iQUJUzwdGpKPY_V5aBZv4Qii8MxlLYyglMxgPRxBMGND2VJ0ofGqwEAz8Yw=s0",
		"http://lh3.googleusercontent.com/z0aRoCElHPYv0J1OUnFS9plWjOzAL0mMrpzJuevcvo0G3A3BL62Wkm4k9Xq7HA-2S4RZ7P3vOQ2JndfXaq1fdpt3=s0",
		"http://lh3.googleusercontent.com/s11jSK594p8Y0zdsF4jyjWM1J7qh8uzMOfnJUcn0MzZaGWgWFeMfjRLQDp8DWwQR6m-jfYI2UqvyiTeZVEIRNVw6=s0",
		"",

		"",
		"http://lh3.googleusercontent.com/4UcdLrOuYf2VLCFgaukvA4lp7IjdgnABJfJ2hGBq_TSQ4pr-siEj0H6Tdf2uHrcT5FvYmy1ZSFpqKpgLJS7bJMSByw=s0",
		"http://lh3.googleusercontent.com/aKDRR44t0AEWc2lvznTeY243ef0r2k_AmtDcgG1xEX4Ls4XDhVLRHP-kvRtsAGIQeU-1PXFE6u3OwbNdcpRsowl_ozQ=s0",
		"http://lh3.googleusercontent.com/-Nvp4T0fWz8HAESZMh3vHwuE3cEUh9obco-MpgfKh86PVrOVOQYp5zLoWS4P9JQhEyXAiLjYmZ2hdNGw7wKx82kE2w=s0",
		"",
		"",
		"",
		"http://lh3.googleusercontent.com/cYLR4O1r34ceViuBGdlH7q-MchSWD94AspHZ3WGLqeuznhwZ8UOzc-LbX16LC9gwo_iTyTH8tBOmpimPmc5G74cH=s0",
		"http://lh3.googleusercontent.com/8vDqjphNX3liv5YMeoLeDyjBGHiIOs0LM0FBXKnKrzIyBsUBXNs9RKhf5lSuIdXN_lpHRm-nDePQ48A3w466lAOgfQ=s0",
		"http://lh3.googleusercontent.com/Vh6I_qpzNSh9d7iUIUWzEBrZk83VYIyuZvmCZQPgWw6GPUhuz6ni4-V0r8QmoBWZ8fRq-4cTgnE2EtOTqICXnrCKgHw=s0",
		"",
		"http://lh3.googleusercontent.com/V9qfJq3-7lSTQMO9NwBF8AhlhCWS3mfMC3xu-296QCKYhsfy4MmZbpsLldNozgHs7spbw4wwxYYek-m-6hAGtAmWUA=s0",
		
		"",
		"",
	};

	#endregion

}
