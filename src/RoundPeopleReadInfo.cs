using UnityEngine;
using System.Collections;


/// <summary>
/// Bubble for one nearby person: holds the id, size and distance, picks the sex marker and loads
/// the avatar thumbnail from the CDN.
/// </summary>
public class RoundPeopleReadInfo : MonoBehaviour {

	private string m_TX;
	private bool	isXiaoShi;
	private bool isClose;
	private float m_Size;
	public GameObject m_name;
	public GameObject m_W;
	public GameObject m_M;
	private int m_WM;
	private string m_id;
	private string m_imag;
	private float m_juli;
	public GameObject m_Pic;
	// Use this for initialization
	void Start () {
		// Appended to the image key in ReadTX, so it must be set before ReadTouXiang runs; Start
		// normally comes first.
		m_TX = "?imageMogr2/thumbnail/100x100";
	}
	
	// Update is called once per frame
	void Update () {
		ChangeToChange();
	}

	/// <summary>
	/// 获取性别
	/// </summary>
	public int GetSex()
	{
		return m_WM;
	}

	/// <summary>
	/// 获取id信息
	/// </summary>
	/// <returns>The identifier.</returns>
	public string getId()
	{
		return m_id;
	}

	/// <summary>
	/// 获取大小
	/// </summary>
	public float getSize()
	{
		return m_Size;
	}

	/// <summary>
	/// 修改为消失
	/// </summary>
	public void ChangeXiaoShi()
	{
		isXiaoShi = true;
	}

	/// <summary>
	/// 关闭到预定点的检测
	/// </summary>
	public void CloseButton()
	{
		isClose = true;
	}

	/// <summary>
	/// 打开到预定点的检测
	/// </summary>
	public void OpenButton()
	{
		isClose = false;
	}

	/// <summary>
	/// 根据距离切换显示
	/// </summary>
	private void ChangeToChange()
	{
		// Distance is compared against the parent's slider value times 500, so a value of 0.2
		// gives a 100 cutoff. The "otherpeople" bubble and bubbles locked by CloseButton are never
		// rescaled here.
		if(this.name != "otherpeople" && m_juli > this.transform.parent.GetComponent<BuildZhouBian>().GetValu()*500 && !isXiaoShi && isClose == false)
		{
			// A bubble that is not popped is hidden when it is out of range; a popped one stays hidden.
			this.transform.localScale = Vector3.zero;
		}
		else if( this.name != "otherpeople" && m_juli < this.transform.parent.GetComponent<BuildZhouBian>().GetValu()*500 && !isXiaoShi && isClose == false)
		{
			// Restores the size from SetSize; a bubble exactly on the cutoff matches neither
			// branch and keeps its scale.
			this.transform.localScale = new Vector3(m_Size,m_Size,m_Size);
		}
	}

	/// <summary>
	/// 设置大小
	/// </summary>
	/// <param name="_size">Size.</param>
	public void SetSize(float _size)
	{
		m_Size = _size;
	}

	/// <summary>
	/// 设置文字性别
	/// </summary>
	/// <param name="_wm">Wm.</param>
	/// <param name="_jl">Jl.</param>
	public void SetWM(string _wm,string _jl,string _name)
	{
		m_name.GetComponent<TextMesh>().text = _name;

		// Reusing the bubble for new data clears any earlier popped state.
		isXiaoShi = false;

		// Both parses throw on non-numeric text, which aborts the rest of this setup.
		m_juli = float.Parse(_jl);
		m_WM = int.Parse(_wm);

		if(m_WM == 0 )
		{
			m_W.SetActive(true);
			m_M.SetActive(false);
		}

		else if(m_WM == 1)
		{
			m_W.SetActive(false);
			m_M.SetActive(true);
		}

		else 
		{
			// Any value other than 0 or 1 shows the same marker as 1.
			m_W.SetActive(false);
			m_M.SetActive(true);
		}
	}

	/// <summary>
	/// 存入下载信息
	/// </summary>
	/// <param name="_imag">Image.</param>
	/// <param name="_id">Identifier.</param>
	public void SetInfo(string _imag,string _id)
	{
		m_imag = _imag;
		m_id = _id;
	}

	/// <summary>
	/// 读取头像
	/// </summary>
	public void ReadTouXiang()
	{
		StartCoroutine(ReadTX());
	}

	private IEnumerator ReadTX()
	{
		WWW www = new WWW ("http://cdn.example/"+m_imag+m_TX);
		yield return www;
		if(www.error != null)
		{
			if(this.name == "otherpeople")
			{
				OverAll.jo.Call("surround_close_loading", string.Empty);
			}
		}
		else if(www.isDone)
		{
			m_Pic.GetComponent<Renderer>().material.mainTexture = www.texture;
			// Only the single-person view tells the host that loading has finished, whether or not
			// the download succeeded.
			if(this.name == "otherpeople")
			{
				OverAll.jo.Call("surround_close_loading", string.Empty);
			}
		}
		yield return null;
	}
}
