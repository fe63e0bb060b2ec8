using UnityEngine;

/// <summary>
/// Toggles the comment overlay buttons and publishes the state through OverAll.DMisOpen.
/// </summary>
public class UpChangeSystem : MonoBehaviour {
	public GameObject D_open;
	public GameObject D_close;
	/// <summary>
	/// Starts as true, so the first toggle sets DMisOpen to false.
	/// </summary>
	private bool isDopen = true;

	public GameObject P_ren;
	public GameObject B_biao;
	public GameObject m_liebiao;
	public GameObject m_shaixuan;
	public GameObject m_back;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void DanMuOC()
	{
		// The flag and DMisOpen always flip together.
		if(isDopen)
		{
			D_open.SetActive(true);
			D_close.SetActive(false);
			OverAll.DMisOpen = false;
			isDopen = false;
		}
		else if(isDopen == false)
		{
			D_open.SetActive(false);
			D_close.SetActive(true);
			OverAll.DMisOpen = true;
			isDopen = true;
		}
	}
}
