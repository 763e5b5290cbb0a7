/*
 * Fades obj's alpha with its TweenAlpha and, when obj has a Collider2D, keeps that collider
 * enabled from the start of FadeIn until the end of FadeOut. Init must run before either fade,
 * because it caches the tween and the collider.
 */
using UnityEngine;
using System.Collections;

public class UI_Fade : MonoBehaviour {

	public GameObject obj;

	public TweenAlpha tween {get;  set;}
	public Collider2D col2d {get;  set;}

	public void Init(){
		UI2DSprite sprt = obj.GetComponent<UI2DSprite>();
		tween = obj.GetComponent<TweenAlpha>();
		// Puts the sprite at the tween's from alpha, so it shows the start value before any fade
		// has played.
		sprt.color = new Color(sprt.color.r, sprt.color.g, sprt.color.b, tween.from);
		if(obj.GetComponent<Collider2D>() != null){col2d = obj.GetComponent<Collider2D>();}
		obj.SetActive(true);
	}

	/// <summary>
	/// FadeIn enables the collider and leaves it on; only FadeOut turns it off, after its wait.
	/// </summary>
	public IEnumerator FadeIn(float time, float start_alpha=0f, float end_alpha=1f){
		if(col2d!=null){col2d.enabled = true;}
		tween.from	= start_alpha;
		tween.to 	= end_alpha;
		tween.duration = time;
		tween.ResetToBeginning();
		tween.PlayForward();
		// Both coroutines wait time seconds, so a caller yielding on them resumes when the fade
		// ends.
		yield return new WaitForSeconds(time);
	}

	public IEnumerator FadeOut(float time, float start_alpha=1f, float end_alpha=0f){
		tween.from	= start_alpha;
		tween.to 	= end_alpha;
		tween.duration = time;
		tween.ResetToBeginning();
		tween.PlayForward();
		yield return new WaitForSeconds(time);
		if(col2d!=null){col2d.enabled = false;}
	}
}
