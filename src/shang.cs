using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills this image with the part of the parent slider above its value, minus a 0.058 offset.
/// </summary>
public class shang : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// For example, a slider value of 0.4 gives 1 - 0.4 - 0.058 = 0.542.
		GetComponent<Image>().fillAmount = 1-this.transform.parent.GetComponent<Slider>().value-0.058f;
	}
}
