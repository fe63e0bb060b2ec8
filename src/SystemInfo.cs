using UnityEngine;

/// <summary>
/// Keeps the screen from dimming while the scene runs.
/// </summary>
public class SystemInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//ios休眠时间
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
