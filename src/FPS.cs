using UnityEngine;

public class FPS : MonoBehaviour {
	private float lastInterval; // Last interval end time
	private int frames = 0; // Frames over current interval
	public float fps = 0;
	public float updateInterval = 0.5f; // How often should the number update?

	void Start () {
		// Caps the frame rate at 50.
		Application.targetFrameRate = 50;
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;

	}
	
	void OnGUI1()
	{
		GUI.depth = -1000;
		GUI.color = Color.cyan;         
		GUILayout.Label  ("" + fps.ToString("f2"));
		GUILayout.Button(Mathf.FloorToInt (fps)+""+GameManager.instance.DoBoostAnimations+"");
	}

	// Update is called once per frame
	public void Update ()
	{
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		// Averages over at least updateInterval of real time. For example, 30 frames in 0.6 s
		// gives 50 fps.
		if (timeNow > lastInterval + updateInterval)
		{
			fps = frames / (timeNow - lastInterval);
			frames = 0;
			lastInterval = timeNow;
		}
	}
}
