/*
 * Holds references, set in the inspector, to the parts of a health bar: a progress bar, a
 * background transform, health and bonus feedback transforms and texts, a bonus background button,
 * and five numbered bonus slices. It has no logic of its own.
 */
using UnityEngine;

[System.Serializable]
public class fc_healthbar : MonoBehaviour
{
	public UIProgressBar healthBarProgressBar;
	
	public Transform healthBarBGTransformPointer;

	public Transform healthBarHealthFeedbackTransformPointer;
	public Transform healthBarBonusFeedbackTransformPointer;
	public Transform healthBarBonusFeedbackBGTransformPointer;
	
	/// <summary>
	/// The feedback values are shown through these SpriteText fields, while the bonus background is
	/// a UIButton.
	/// </summary>
	public SpriteText healthBarHealthFeedbackSpriteText;
	public SpriteText healthBarBonusFeedbackSpriteText;
	public UIButton healthBarBonusFeedbackBGSprite;
	
	/// <summary>
	/// Each of the five slices pairs a transform with its UIButton sprite, numbered 01 to 05.
	/// </summary>
	public Transform healthBarBonusFeedbackSlice01TransformPointer;
	public UIButton healthBarBonusFeedbackSlice01Sprite;
	
	public Transform healthBarBonusFeedbackSlice02TransformPointer;
	public UIButton healthBarBonusFeedbackSlice02Sprite;
	
	public Transform healthBarBonusFeedbackSlice03TransformPointer;
	public UIButton healthBarBonusFeedbackSlice03Sprite;
	
	public Transform healthBarBonusFeedbackSlice04TransformPointer;
	public UIButton healthBarBonusFeedbackSlice04Sprite;
	
	public Transform healthBarBonusFeedbackSlice05TransformPointer;
	public UIButton healthBarBonusFeedbackSlice05Sprite;
	
}
