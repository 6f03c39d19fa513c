/*
 * Drag-and-drop puzzle: kiwis are dragged from their start positions onto a left panel, a right
 * panel or a dot. Start positions are captured once and restored by index on every reset or wrong
 * answer. Releasing a kiwi runs a coroutine that snaps it to where it landed and counts the move.
 * At the second move the answer is judged, and it is right only when both panels were filled. The
 * solution animation fades in a dashed line, which reset makes transparent again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class Stage056 : BaseStage {

	public RectTransform m_AnsPanelLeft;
	public RectTransform m_AnsPanelRight;
	public GameObject m_KiwiGroup;
	public GameObject m_DotGroup;
	private bool isInit = false;
	private bool isLeftPanel = false;
	private bool isRightPanel = false;
	/// <summary>
	/// Start localPosition of each kiwi, indexed by child order, so the kiwi children must keep
	/// their sibling order for resets and returns to land correctly.
	/// </summary>
	private Vector3[] KiwiPosition;
	private float KiwiDotDistance = 0;
	private float DotDistance = 0;
	/// <summary>
	/// Counts moves that landed on a panel or a dot; the answer is judged once this reaches 2.
	/// </summary>
	private int movecount = 0;
	public bool IsInDots = false;
	private int ClosestDot = 0;

	
	public Image DashLineImage;
	public Image Circle1;
	public Image Circle2;
	
	public override string QuestionString {
		get { return Word.Stage_Title[56]; }
	}
	public override string HintString {
		get { return string.Empty; }
	}
	
	public override void ResetStage() {
		IsShowPassExplain = false;
		IsShowPassAimation = true;
		// The snapshot is taken only on the first reset, before any kiwi has moved. It must come
		// before ResetKiwiPosition, which reads the array.
		if (!isInit) {
			isInit = true;
			SetKiwiPosition ();
		}
		movecount = 0;
		isLeftPanel = false;
		isRightPanel = false;
		IsInDots = false;
		ResetKiwiPosition ();
		SolutionReset();
	}
	public override void StartStage() {
		ResetStage();
		base.StartStage();
		ResetKiwiPosition ();
	}

	public void SetKiwiPosition(){
		KiwiPosition = new Vector3[m_KiwiGroup.transform.childCount];
		for(int i = 0; i < m_KiwiGroup.transform.childCount;i++){
			KiwiPosition[i] = m_KiwiGroup.transform.GetChild(i).GetComponent<RectTransform> ().localPosition;
		}
		Debug.Log ("SetKiwiPosition");
	}


	public void ResetKiwiPosition(){
		for(int i = 0; i < m_KiwiGroup.transform.childCount;i++){
			// Re-enables dragging, which is switched off when a kiwi lands on a panel or a dot.
			m_KiwiGroup.transform.GetChild(i).GetComponent<EventTrigger>().enabled=true;
			m_KiwiGroup.transform.GetChild(i).GetComponent<RectTransform>().localPosition = KiwiPosition[i];
		}
	}

	public void MoveTwoKiwi(){
		// Example: an A kiwi on the left panel and then one on the right gives movecount 2 with
		// both flags set. A kiwi on the left and then one on a dot leaves isRightPanel false, so
		// the board is cleared.
		if (isLeftPanel && isRightPanel) {
			AnswerRight ();
		} else {
			AnswerWrong ();
			movecount = 0;
			isLeftPanel = false;
			isRightPanel = false;
			ResetKiwiPosition ();
		}

	}


	public void OnDragKiwi(BaseEventData eventData)
	{
		PointerEventData pointdata = (PointerEventData)eventData;
		Vector2 moveData = pointdata.delta;
		GameObject moveObj = pointdata.pointerDrag;
		// Multi-touch is ignored. The pointer delta is in screen pixels and is scaled by
		// 2272/Screen.height into canvas units, so on a 1136-pixel-high screen a 10-pixel move
		// shifts the kiwi 20 units.
		if (Input.touchCount <= 1)
			moveObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(moveObj.GetComponent<RectTransform>().anchoredPosition.x + moveData.x * 2272/Screen.height, moveObj.GetComponent<RectTransform>().anchoredPosition.y + moveData.y * 2272/Screen.height);
	}	

	public void OnPointerUpKiwi(BaseEventData eventData)
	{
		PointerEventData pointdata = (PointerEventData)eventData;
		Vector2 moveData = pointdata.delta;
		GameObject moveObj = pointdata.pointerDrag;
		if (Input.touchCount <= 1){
			// Stopping by name first keeps only one landing check running when releases come
			// quickly.
			StopCoroutine ("IfInAnswerPanel");
			StartCoroutine ("IfInAnswerPanel",eventData);
		}
	}

	IEnumerator IfInAnswerPanel(BaseEventData eventData){
		PointerEventData pointdata = (PointerEventData)eventData;
		GameObject moveObj = pointdata.pointerDrag;
		// A panel accepts only objects whose name begins with "A". Any other object over a panel
		// falls through to the dot check or returns home.
		if (RectTransformUtility.RectangleContainsScreenPoint (m_AnsPanelLeft, pointdata.position, Camera.main) && moveObj.name.Substring(0,1) == "A") {
			isLeftPanel = true;
			movecount ++;
			moveObj.GetComponent<EventTrigger> ().enabled = false;
			LeanTween.move (moveObj.GetComponent<RectTransform> (), m_AnsPanelLeft.anchoredPosition, 0.3f).setEase( LeanTweenType.easeInOutSine );
			yield return new WaitForSeconds (0.3f);
		} else if (RectTransformUtility.RectangleContainsScreenPoint (m_AnsPanelRight, pointdata.position, Camera.main)&& moveObj.name.Substring(0,1) == "A") {
			isRightPanel = true;
			movecount ++;
			moveObj.GetComponent<EventTrigger> ().enabled = false;
			LeanTween.move (moveObj.GetComponent<RectTransform> (), m_AnsPanelRight.anchoredPosition, 0.3f).setEase( LeanTweenType.easeInOutSine );
			yield return new WaitForSeconds (0.3f);
		} else {
			// A dot match moves the kiwi and counts a move without setting a panel flag. Setting
			// IsInDots after the wait stops any later overlapping dot from matching again.
			for(int i = 0; i < m_DotGroup.transform.childCount;i++){
				if(RectTransformUtility.RectangleContainsScreenPoint (m_DotGroup.transform.GetChild(i).GetComponent<RectTransform> (), pointdata.position, Camera.main)&& IsInDots == false){
					LeanTween.move (moveObj.GetComponent<RectTransform> (), m_DotGroup.transform.GetChild(i).GetComponent<RectTransform>().localPosition, 0.3f).setEase( LeanTweenType.easeInOutSine );
					moveObj.GetComponent<EventTrigger> ().enabled = false;
					movecount ++;
					yield return new WaitForSeconds (0.3f);
					IsInDots = true;
				}
			}
			// The kiwi is on neither a panel nor a dot, so it slides back to its saved start,
			// found by sibling index, and no move is counted.
			if (IsInDots == false) {
				LeanTween.move (moveObj.GetComponent<RectTransform> (), KiwiPosition [moveObj.transform.GetSiblingIndex ()], 0.3f).setEase( LeanTweenType.easeInOutSine );
				yield return new WaitForSeconds (0.3f);
			}
			// Cleared so that the next release starts the dot check afresh.
			IsInDots = false;
		}

		if (movecount >= 2) {
			MoveTwoKiwi ();
		}
	}



	public override void ShowSolutionAnimation() {
		StopCoroutine("SolutionAni");
		StartCoroutine("SolutionAni");
	}
	
	IEnumerator SolutionAni() {
		float time = 0.3f;
		// Tweens the line from the transparent white set by SolutionReset to opaque white over 0.3
		// seconds.
		LeanTween.color(DashLineImage.GetComponent<RectTransform>(), Color.white, time).setEase( LeanTweenType.easeInOutSine );
		yield return new WaitForSeconds (time);
	}
	public override void SolutionReset() {
		DashLineImage.color = new Color(1,1,1,0);
	}
}
