/*
 * Makes this object's GUITexture, or its GUIText when _isTexture is false, fade in and out in a
 * loop by stepping the alpha of its color.
 */
using UnityEngine;
using System.Collections;
public class Fadeinfadeout : MonoBehaviour {
	GUITexture texture;
	GUIText _text;
	public bool _isTexture = true;
	private float fadeSpeed = 3.0f;
	private int fadeDir = 0;
	private float alpha = 1f;
	private float maxFade = 0.9f;
	private float minFade = 0f;
	Color tempcolor;
	void Start(){
		if(_isTexture){
		texture =  gameObject.GetComponent<GUITexture>();
		}else{
			_text = transform.guiText;	
		}
	}
		
	void Update(){
		StartCoroutine(AnimateTexture());
		// Alpha starts at 1, so the first Update turns it downward; it falls to exactly 0 after
		// clamping, then climbs back past 0.9 before turning again.
		if( alpha > maxFade){
			fadeDir = -1;
		}
		else if(alpha == minFade){
			fadeDir = 1;
		}
	}
	
	IEnumerator AnimateTexture(){
		yield return new WaitForFixedUpdate();
		alpha = alpha+ ( fadeDir * fadeSpeed * Time.deltaTime);
		alpha = Mathf.Clamp01(alpha);
		if(_isTexture){
			tempcolor = texture.color;
		}else{
			tempcolor = _text.color;
		}
		tempcolor.a = alpha;
		if(_isTexture){
			texture.color = tempcolor;
		}else{
			_text.color = tempcolor;
		}
	}
}
