/*
 * Runs color fades on up to two scene-load buttons, five plain buttons and four text labels. Each
 * target has its own start color, end color, duration and ping-pong flag. KickoffSpriteAnimations
 * starts a FadeSprite or FadeText for each assigned target and keeps the returned animation in
 * that target's handle field. StopSpriteAnimations later stops those handles.
 * ReverseSpriteAnimations restarts every fade with the two colors swapped, and OnEnable calls
 * KickoffSpriteAnimations when runOnEnable is set. Each method skips any target reference that is
 * left unassigned.
 */
using UnityEngine;

public class fc_ui_sprite_control : MonoBehaviour {
	/// <summary>
	/// When true, which is the default, every enable of the component starts the fades. Turn it off
	/// to start them only by calling KickoffSpriteAnimations yourself.
	/// </summary>
	public bool runOnEnable;
	/// <summary>
	/// Every target reference is followed by its animation handle, start color, end color, duration
	/// and ping-pong flag. The same five-field layout repeats for each scene-load button, plain
	/// button and text label below.
	/// </summary>
	public UIBtnLoadScene buttonLoadScene01;
	/// <summary>
	/// Holds the animation most recently returned by FadeSprite.Do for this target. It is written
	/// only by KickoffSpriteAnimations and ReverseSpriteAnimations, and read only by
	/// StopSpriteAnimations.
	/// </summary>
	internal FadeSprite buttonLoadScene01GO;
	public Color startColorLS01;
	public Color endColorLS01;
	public float animTimeLS01;
	public bool pingPongLS01;
	public UIBtnLoadScene buttonLoadScene02;
	internal FadeSprite buttonLoadScene02GO;
	public Color startColorLS02;
	public Color endColorLS02;
	public float animTimeLS02;
	public bool pingPongLS02;
	public UIButton button01;
	internal FadeSprite button01GO;
	public Color startColor01;
	public Color endColor01;
	public float animTime01;
	public bool pingPong01;
	public UIButton button02;
	internal FadeSprite button02GO;
	public Color startColor02;
	public Color endColor02;
	public float animTime02;
	public bool pingPong02;
	public UIButton button03;
	internal FadeSprite button03GO;
	public Color startColor03;
	public Color endColor03;
	public float animTime03;
	public bool pingPong03;
	public UIButton button04;
	internal FadeSprite button04GO;
	public Color startColor04;
	public Color endColor04;
	public float animTime04;
	public bool pingPong04;
	public UIButton button05;
	internal FadeSprite button05GO;
	public Color startColor05;
	public Color endColor05;
	public float animTime05;
	public bool pingPong05;
	/// <summary>
	/// Text labels follow the same pattern but are animated with FadeText, and their handles are
	/// FadeText fields instead of FadeSprite.
	/// </summary>
	public SpriteText text01;
	internal FadeText text01GO;
	public Color startColorTxt01;
	public Color endColorTxt01;
	public float animTimeTxt01;
	public bool pingPongTxt01;
	public SpriteText text02;
	internal FadeText text02GO;
	public Color startColorTxt02;
	public Color endColorTxt02;
	public float animTimeTxt02;
	public bool pingPongTxt02;
	public SpriteText text03;
	internal FadeText text03GO;
	public Color startColorTxt03;
	public Color endColorTxt03;
	public float animTimeTxt03;
	public bool pingPongTxt03;
	public SpriteText text04;
	internal FadeText text04GO;
	public Color startColorTxt04;
	public Color endColorTxt04;
	public float animTimeTxt04;
	public bool pingPongTxt04;
	/// <summary>
	/// Sets the same defaults for every slot: start white, end clear, duration -2 and ping-pong on.
	/// An untouched slot therefore fades between opaque white and fully transparent. Values saved
	/// in the inspector are deserialized after construction and replace these defaults.
	/// </summary>
	public fc_ui_sprite_control() {
		runOnEnable = true;
		startColorLS01 = Color.white;
		endColorLS01 = Color.clear;
		animTimeLS01 = -2;
		pingPongLS01 = true;
		startColorLS02 = Color.white;
		endColorLS02 = Color.clear;
		animTimeLS02 = -2;
		pingPongLS02 = true;
		startColor01 = Color.white;
		endColor01 = Color.clear;
		animTime01 = -2;
		pingPong01 = true;
		startColor02 = Color.white;
		endColor02 = Color.clear;
		animTime02 = -2;
		pingPong02 = true;
		startColor03 = Color.white;
		endColor03 = Color.clear;
		animTime03 = -2;
		pingPong03 = true;
		startColor04 = Color.white;
		endColor04 = Color.clear;
		animTime04 = -2;
		pingPong04 = true;
		startColor05 = Color.white;
		endColor05 = Color.clear;
		animTime05 = -2;
		pingPong05 = true;
		startColorTxt01 = Color.white;
		endColorTxt01 = Color.clear;
		animTimeTxt01 = -2;
		pingPongTxt01 = true;
		startColorTxt02 = Color.white;
		endColorTxt02 = Color.clear;
		animTimeTxt02 = -2;
		pingPongTxt02 = true;
		startColorTxt03 = Color.white;
		endColorTxt03 = Color.clear;
		animTimeTxt03 = -2;
		pingPongTxt03 = true;
		startColorTxt04 = Color.white;
		endColorTxt04 = Color.clear;
		animTimeTxt04 = -2;
		pingPongTxt04 = true;
	}
	/// <summary>
	/// OnEnable runs on every activation. With runOnEnable set, deactivating and reactivating the
	/// object starts fresh fades from the start colors and overwrites the stored handles.
	/// </summary>
	public virtual void OnEnable() {
		if (runOnEnable) KickoffSpriteAnimations();
	}
	/// <summary>
	/// Only the target reference is tested here, not the handle. Each assigned target therefore
	/// needs its handle stored by an earlier KickoffSpriteAnimations or ReverseSpriteAnimations
	/// call before this method runs.
	/// </summary>
	public virtual void StopSpriteAnimations() {
		if((bool) buttonLoadScene01 ) buttonLoadScene01GO.Stop();
		if((bool) buttonLoadScene02 ) buttonLoadScene02GO.Stop();
		if((bool) button01 ) button01GO.Stop();
		if((bool) button02 ) button02GO.Stop();
		if((bool) button03 ) button03GO.Stop();
		if((bool) button04 ) button04GO.Stop();
		if((bool) button05 ) button05GO.Stop();
		if((bool) text01 ) text01GO.Stop();
		if((bool) text02 ) text02GO.Stop();
		if((bool) text03 ) text03GO.Stop();
		if((bool) text04 ) text04GO.Stop();
	}
	/// <summary>
	/// For each assigned target, starts a linear fade in By mode from the start color to the end
	/// color, using that target's duration, with zero delay and no callbacks. The ping-pong flag is
	/// then copied onto the returned animation. A repeated call overwrites the handle field, so
	/// StopSpriteAnimations only reaches the latest animation for each target.
	/// </summary>
	public virtual void KickoffSpriteAnimations() {
		if((bool) buttonLoadScene01) {
			buttonLoadScene01GO = FadeSprite.Do(buttonLoadScene01,EZAnimation.ANIM_MODE.By,startColorLS01,endColorLS01,EZAnimation.linear,animTimeLS01,0,null,null);
			buttonLoadScene01GO.pingPong = pingPongLS01;
		} 
		if((bool) buttonLoadScene02) {
			buttonLoadScene02GO = FadeSprite.Do(buttonLoadScene02,EZAnimation.ANIM_MODE.By,startColorLS02,endColorLS02,EZAnimation.linear,animTimeLS02,0,null,null);
			buttonLoadScene02GO.pingPong = pingPongLS02;
		} 
		if((bool) button01) {
			button01GO = FadeSprite.Do(button01,EZAnimation.ANIM_MODE.By,startColor01,endColor01,EZAnimation.linear,animTime01,0,null,null);
			button01GO.pingPong = pingPong01;
		} 
		if((bool) button02) {
			button02GO = FadeSprite.Do(button02,EZAnimation.ANIM_MODE.By,startColor02,endColor02,EZAnimation.linear,animTime02,0,null,null);
			button02GO.pingPong = pingPong02;
		} 
		if((bool) button03) {
			button03GO = FadeSprite.Do(button03,EZAnimation.ANIM_MODE.By,startColor03,endColor03,EZAnimation.linear,animTime03,0,null,null);
			button03GO.pingPong = pingPong03;
		} 
		if((bool) button04) {
			button04GO = FadeSprite.Do(button04,EZAnimation.ANIM_MODE.By,startColor04,endColor04,EZAnimation.linear,animTime04,0,null,null);
			button04GO.pingPong = pingPong04;
		} 
		if((bool) button05) {
			button05GO = FadeSprite.Do(button05,EZAnimation.ANIM_MODE.By,startColor05,endColor05,EZAnimation.linear,animTime05,0,null,null);
			button05GO.pingPong = pingPong05;
		} 
		// Labels run through FadeText.Do with the same argument order as the sprite fades above.
		if((bool) text01) {
			text01GO = FadeText.Do(text01,EZAnimation.ANIM_MODE.By,startColorTxt01,endColorTxt01,EZAnimation.linear,animTimeTxt01,0,null,null);
			text01GO.pingPong = pingPongTxt01;
		} 
		if((bool) text02) {
			text02GO = FadeText.Do(text02,EZAnimation.ANIM_MODE.By,startColorTxt02,endColorTxt02,EZAnimation.linear,animTimeTxt02,0,null,null);
			text02GO.pingPong = pingPongTxt02;
		} 
		if((bool) text03) {
			text03GO = FadeText.Do(text03,EZAnimation.ANIM_MODE.By,startColorTxt03,endColorTxt03,EZAnimation.linear,animTimeTxt03,0,null,null);
			text03GO.pingPong = pingPongTxt03;
		} 
		if((bool) text04) {
			text04GO = FadeText.Do(text04,EZAnimation.ANIM_MODE.By,startColorTxt04,endColorTxt04,EZAnimation.linear,animTimeTxt04,0,null,null);
			text04GO.pingPong = pingPongTxt04;
		} 
	}
	/// <summary>
	/// Identical to KickoffSpriteAnimations except that the end color is passed as the start and
	/// the start color as the end. With the defaults, each target fades from clear to white instead
	/// of white to clear. Duration, mode and ping-pong flag are unchanged, and the handles are
	/// overwritten in the same way.
	/// </summary>
	public virtual void ReverseSpriteAnimations() {
		if((bool) buttonLoadScene01) {
			buttonLoadScene01GO = FadeSprite.Do(buttonLoadScene01,EZAnimation.ANIM_MODE.By,endColorLS01,startColorLS01,EZAnimation.linear,animTimeLS01,0,null,null);
			buttonLoadScene01GO.pingPong = pingPongLS01;
		} 
		if((bool) buttonLoadScene02) {
			buttonLoadScene02GO = FadeSprite.Do(buttonLoadScene02,EZAnimation.ANIM_MODE.By,endColorLS02,startColorLS02,EZAnimation.linear,animTimeLS02,0,null,null);
			buttonLoadScene02GO.pingPong = pingPongLS02;
		} 
		if((bool) button01) {
			button01GO = FadeSprite.Do(button01,EZAnimation.ANIM_MODE.By,endColor01,startColor01,EZAnimation.linear,animTime01,0,null,null);
			button01GO.pingPong = pingPong01;
		} 
		if((bool) button02) {
			button02GO = FadeSprite.Do(button02,EZAnimation.ANIM_MODE.By,endColor02,startColor02,EZAnimation.linear,animTime02,0,null,null);
			button02GO.pingPong = pingPong02;
		} 
		if((bool) button03) {
			button03GO = FadeSprite.Do(button03,EZAnimation.ANIM_MODE.By,endColor03,startColor03,EZAnimation.linear,animTime03,0,null,null);
			button03GO.pingPong = pingPong03;
		} 
		if((bool) button04) {
			button04GO = FadeSprite.Do(button04,EZAnimation.ANIM_MODE.By,endColor04,startColor04,EZAnimation.linear,animTime04,0,null,null);
			button04GO.pingPong = pingPong04;
		} 
		if((bool) button05) {
			button05GO = FadeSprite.Do(button05,EZAnimation.ANIM_MODE.By,endColor05,startColor05,EZAnimation.linear,animTime05,0,null,null);
			button05GO.pingPong = pingPong05;
		} 
		if((bool) text01) {
			text01GO = FadeText.Do(text01,EZAnimation.ANIM_MODE.By,endColorTxt01,startColorTxt01,EZAnimation.linear,animTimeTxt01,0,null,null);
			text01GO.pingPong = pingPongTxt01;
		} 
		if((bool) text02) {
			text02GO = FadeText.Do(text02,EZAnimation.ANIM_MODE.By,endColorTxt02,startColorTxt02,EZAnimation.linear,animTimeTxt02,0,null,null);
			text02GO.pingPong = pingPongTxt02;
		} 
		if((bool) text03) {
			text03GO = FadeText.Do(text03,EZAnimation.ANIM_MODE.By,endColorTxt03,startColorTxt03,EZAnimation.linear,animTimeTxt03,0,null,null);
			text03GO.pingPong = pingPongTxt03;
		} 
		if((bool) text04) {
			text04GO = FadeText.Do(text04,EZAnimation.ANIM_MODE.By,endColorTxt04,startColorTxt04,EZAnimation.linear,animTimeTxt04,0,null,null);
			text04GO.pingPong = pingPongTxt04;
		} 
	}
}
