/*
 * Tweens one object's sprite color between the color it had at Init and change_color. Init must
 * run first, because it caches the sprite, TweenColor and collider from obj and records
 * origin_color, which both coroutines read.
 */
using UnityEngine;
using System.Collections;

public class UI_Color : MonoBehaviour {

	public UI2DSprite sprite {get;  set;}
	public TweenColor tween {get;  set;}
	public Collider2D col2d {get;  set;}

	private Color origin_color;
	public GameObject obj;
	
	public Color change_color;

	public void Init(){
		sprite = obj.GetComponent<UI2DSprite>();
        tween = obj.GetComponent<TweenColor>();
		col2d = obj.GetComponent<Collider2D>();

		origin_color = sprite.color;
	}

	/// <summary>
	/// The collider is enabled only for the tween's duration and is switched off once the wait
	/// ends.
	/// </summary>
	public IEnumerator ColorChange(float time){
		col2d.enabled = true;
        tween.from	= origin_color;
        tween.to 	= change_color;
        tween.duration = time;
        tween.ResetToBeginning();
        tween.PlayForward();
		yield return new WaitForSeconds(time);
		col2d.enabled = false;
	}
	
	/// <summary>
	/// Mirrors ColorChange, running from change_color back to origin_color.
	/// </summary>
	public IEnumerator ColorReturn(float time){
		col2d.enabled = true;
        tween.from	= change_color;
        tween.to 	= origin_color;
        tween.duration = time;
        tween.ResetToBeginning();
        tween.PlayForward();
		yield return new WaitForSeconds(time);
		col2d.enabled = false;
	}

}
