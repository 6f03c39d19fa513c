/*
 * Extension helpers. ToCanvasPoint maps a screen point into the game UI canvas's local space using
 * Camera.main. The rewind methods map a stage number to the stage to return to.
 */
using static OG;
using UnityEngine;
using UnityEngine.UI;
using Parse;

public static class GameHelper
{
	public static Vector2 ToCanvasPoint(this Vector2 point)
	{
		Vector2 result = Vector2.zero;
		var uiCanvasRect = og.GameMgr.Scenes.Game.UICanvas.GetComponent<RectTransform>();
		RectTransformUtility.ScreenPointToLocalPointInRectangle(uiCanvasRect, point, Camera.main, out result);
		return result;
	}

	/// <summary>
	/// Never below 2, except input 1 stays 1: 10 gives 7, 4 gives 2.
	/// </summary>
	public static int StageNumRewind3(this int StageNum)
	{
		if (StageNum == 1)
		{
			return 1;
		}
		else if (StageNum < 5)
		{
			return 2;
		}
		else
		{
			return StageNum - 3;
		}
	}

	public static int StageNumRewind2(this int StageNum)
	{
		if (StageNum == 1)
		{
			return 1;
		}
		else if (StageNum < 4)
		{
			return 2;
		}
		else
		{
			return StageNum - 2;
		}
	}

}
