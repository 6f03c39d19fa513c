/*
 * Stage contract: question and hint text, reset, start, and right or wrong answer reports, where a
 * wrong answer can carry a Vector2 image position.
 */
using UnityEngine;

public interface IBaseStage
{
	string QuestionString {get;}
	string HintString {get;}
	void ResetStage();
	void StartStage();
	void AnswerRight();
	void AnswerWrong();
	void AnswerWrong (Vector2 imgPos);
}
