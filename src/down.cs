using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills this image from the parent slider's value, minus a fixed 0.063 offset.
/// </summary>
public class down : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The result can drop below 0, and Image clamps fillAmount to 0 to 1.
		GetComponent<Image>().fillAmount = this.transform.parent.GetComponent<Slider>().value-0.063f;
	}
}
