/*
 * Floats a GUIText upward and fades its alpha each physics step, then destroys the object after
 * _fDestroyingTime seconds through a coroutine started in Start.
 */
using UnityEngine;
using System.Collections;

public class scoreTextHandler : MonoBehaviour {
	private Transform myTransform;
	private GUIText myGUIText;
	private float _fColorChangeSpeed = 0.005f;
	private float _fSpeedToMove = 0.002f;
	public float _fDestroyingTime;
	// Use this for initialization
	void Start () {
		myTransform = transform;
		myGUIText = guiText;
		StartCoroutine(destroythis());
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void FixedUpdate()
	{
		// Each step the text rises 0.002 units and its alpha drops by 0.005, so fully opaque text
		// disappears after 200 fixed steps.
		myTransform.position = new Vector3 (myTransform.position.x,Mathf.MoveTowards(myTransform.position.y,myTransform.position.y+_fSpeedToMove,_fSpeedToMove),myTransform.position.z);
		myGUIText.color = new Color(myGUIText.color.r,myGUIText.color.g,myGUIText.color.b,Mathf.MoveTowards(myGUIText.color.a,0,_fColorChangeSpeed));
	}
	IEnumerator destroythis()
	{
		yield return new WaitForSeconds(_fDestroyingTime);
		Destroy(gameObject);
	}
}
