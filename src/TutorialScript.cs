/*
 * Asset that pairs a tutorial step with its intro text and in-game texts.
 */
using UnityEngine;

public class TutorialScript : ScriptableObject
{
	public TutorialStep Step;
	[TextArea(2,4)]
	public string Intro;
	[TextArea(2,4)]
	public string[] InGame;
}
