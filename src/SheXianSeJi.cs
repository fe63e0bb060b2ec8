/*
 * Turns presses on the camera view into actions on bubbles and avatars: a short press calls the
 * bubble's MoveOn or asks the host to open the avatar, while holding one for more than MOverTime
 * seconds bursts it with a sound, a vibration call to the host and a particle effect. All input is
 * read in LateUpdate; new presses are handled only once OverAll.AllRun is true, but releases and
 * hold timers run every frame. Fields carry state from press to release: _dName names the pressed
 * bubble, m_tx holds the pressed avatar, and two timers count hold time.
 */
using UnityEngine;

public class SheXianSeJi : MonoBehaviour {

	/// <summary>
	/// With the default 1, a press held past one second of summed Time.deltaTime bursts the item.
	/// </summary>
	public  float MOverTime = 1;
	private  bool	_isBubbleDown;
	private bool _isToMove;
	private string _dName  = string.Empty;
	public Camera _Camera;
	public GameObject MAc;

	//冒泡计时器
	private float _mDaojishi;
	private bool isStopShe;
	private bool isBack;
	private bool CanDoOn = true;

	//相机用
	public GameObject MCamera;

	//头像的
	public GameObject m_people;
	private GameObject m_tx;
	private bool isTXPassd;
	private float Tx_time;
	private bool isPeopleDown;
	public GameObject m_peopleJieMian;


	//OtherBiaoQIan
	public GameObject m_biaoqianJieMian;
	// Use this for initialization
	void Start () {
			
	}

	/// <summary>
	/// 禁止射线
	/// </summary>
	public void StopSheXian()
	{
		isStopShe = true;
	}

	/// <summary>
	/// 开启摄像机控制
	/// </summary>
	public void StartSheXian()
	{
		isStopShe = false;
	}

	/// <summary> 
	/// 关闭高斯模糊
	/// </summary>
	public void surround_hid()
	{
		isBack = true;
	}

	//修改为文字操作
	public void ChangeModle()
	{
		CanDoOn = false;
	}

	public void CanDoMove()
	{
		CanDoOn = true;
	}

	/// <summary>
	/// 关闭游戏
	/// </summary>
	public void CloseGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// 归零名字
	/// </summary>
	public void RestName()
	{
		_dName = string.Empty;
	}

	/// <summary>
	/// 关闭高斯模糊
	/// </summary>
	public void CloseGs()
	{
		MCamera.GetComponent<GaoSiMoHu>().CloseGS();
	}

	/// <summary>
	/// 开启高斯模糊
	/// </summary>
	public void OpenGs()
	{
		MCamera.GetComponent<GaoSiMoHu>().OpenGS();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	

	void LateUpdate()
	{
		//确信数据读取完毕
		if(OverAll.AllRun)
		{
			//关闭高斯模糊
			if( isBack)
			{
				isBack = false;
				MCamera.GetComponent<GaoSiMoHu>().CloseGS();
				// If a bubble is still recorded, it is moved back with MoveOff and short-press
				// opening is blocked until CanDoMove runs.
				if(_dName != string.Empty)
				{
					ChangeModle ();
					GameObject.Find (_dName).GetComponent<MoveOnOff> ().MoveOff ();
				}
			}

			if( Input.GetMouseButtonDown(0))
			{ 
				Ray ray = _Camera.ScreenPointToRay (Input.mousePosition); 
				
				RaycastHit hit; 
				if (Physics.Raycast (ray, out hit)) 
				{ 

					if(hit.transform.name == "TX")
					{
						m_tx = hit.transform.gameObject;
						isPeopleDown = true;
						isTXPassd = true;
					}

					if(hit.transform.name == "Rubbet")
					{
						hit.transform.gameObject.SetActive(false);
					}

					// Any collider with another name is treated as a bubble; avatar, single-view
					// and ZD hits never set _dName.
					if(hit.transform.name != "ZD" && hit.transform.name != "TX" && hit.transform.name != "OtherBiaoQian" && hit.transform.name != "otherpeople" && hit.transform.name != "Rubbet")
					{
						// While raycasts are stopped a bubble press does nothing.
						if(!isStopShe)
						{
						_dName = hit.collider.gameObject.name;
						_isToMove = true;
						// Without OverAll.isAllOver the hold timer never starts, so a bubble can
						// then only be opened, not burst.
						if(OverAll.isAllOver)
						{
							_isBubbleDown = true;
						}
						}
					}
					
				} 
			}
		}
		if( Input.GetMouseButtonUp (0)) 
		{ 

			//检测语句，可以获取点击点
			Ray ray2 = _Camera.ScreenPointToRay (Input.mousePosition); 
			RaycastHit hit2; 
			
			if (Physics.Raycast (ray2, out hit2)) 
			{ 
				if(hit2.transform.name == "otherpeople")
				{
					OverAll.isOnePassd = true;
					m_peopleJieMian.GetComponent<BuildZhouBian>().BiaoQianHuanYuan();
					OverAll.jo.Call("PeopleOnePassd",string.Empty);
				}

				if(hit2.transform.name == "OtherBiaoQian")
				{
					OverAll.isOneButtonPrassd = true;
					m_biaoqianJieMian.GetComponent<BuidXin>().BiaoQianHuanYuan();
					OverAll.jo.Call("BiaoQinOnePassd",string.Empty);
				}
			}

			_isBubbleDown = false;
			//头像的按下抬起
			isTXPassd = false;
			Tx_time = 0;

			//冒泡用
			_mDaojishi = 0;
			// A burst clears _dName, so a release that ends a hold which already burst opens
			// nothing.
			if(_isToMove && _mDaojishi < MOverTime && CanDoOn && _dName != string.Empty)
			{
				GameObject.Find(_dName).GetComponent<MoveOnOff>().MoveOn();
			}
			_isToMove = false;

			//头像的抬起
			if(Tx_time < MOverTime && isPeopleDown)
			{
				isPeopleDown = false;
				OverAll.jo.Call("PeopleXiangjiOpen",m_tx.GetComponent<RoundPeopleReadInfo>().getId());
				m_tx = null;
			}
			m_tx = null;
		}


		if(isTXPassd)
		{
			Tx_time += Time.deltaTime;
		}

		// m_tx is set together with isTXPassd on press, and Tx_time only grows while isTXPassd is
		// true, so m_tx is present whenever this branch runs.
		if(Tx_time > MOverTime)
		{
			MAc.GetComponent<AudioSource>().Play();

			//频繁点赞
			OverAll.jo.Call("XiaoShiZhenDong",string.Empty);

			//显示粒子
			GameObject jilizi = GameObject.Instantiate(Resources.Load("Prefabs/Flagments")) as GameObject;
			if(jilizi != null)
			{
				isStopShe = false;
				jilizi.transform.parent = m_tx.transform.parent;
				jilizi.transform.localPosition = m_tx.transform.localPosition;
				jilizi.transform.localScale = Vector3.one;
			}

			m_tx.GetComponent<RoundPeopleReadInfo>().ChangeXiaoShi();
			// ChangeXiaoShi makes RoundPeopleReadInfo's distance check stop rescaling the avatar,
			// so the zero scale set here persists.
			m_tx.transform.localScale = Vector3.zero;

			//清空数据
			m_tx = null;
			Tx_time = 0;
			isTXPassd = false;
			isPeopleDown = false;
		}

		if(_isBubbleDown)
		{
			_mDaojishi += Time.deltaTime;
		}
		if(_mDaojishi > MOverTime)
		{
			MAc.GetComponent<AudioSource>().Play();
			// StartSheXian re-enables bubble presses that StopSheXian may have blocked; the
			// particle below is parented to this object at the bubble's local position.
			StartSheXian();

			//开启震动
			OverAll.jo.Call("XiaoShiZhenDong",string.Empty);

			GameObject.Find(_dName).GetComponent<MoveOnOff>().RestBigAndOpen();
			GameObject jilizi = GameObject.Instantiate(Resources.Load("Prefabs/Flagments")) as GameObject;
			if(jilizi != null)
			{
				isStopShe = false;
				jilizi.transform.parent = this.transform;
				jilizi.transform.localPosition = GameObject.Find(_dName).gameObject.transform.localPosition;
				jilizi.transform.localScale = Vector3.one;
			}
			GameObject.Find(_dName).gameObject.GetComponent<MoveOnOff>().ChangeToNO();
			GameObject.Find(_dName).gameObject.transform.localScale = Vector3.zero;

			_dName = string.Empty;
			_isBubbleDown = false;
			_mDaojishi = 0;
		}
	}
}
