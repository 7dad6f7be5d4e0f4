/*
 * Asset that describes a tutorial step's target: its type, icon and count.
 */
using UnityEngine;

public class TutorialTarget : ScriptableObject
{
	public TutorialStep Step;
	public TutorialTargetType Type;
	public Sprite Icon;
	public int Count;
}
