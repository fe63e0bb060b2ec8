using UnityEngine;

/// <summary>
/// Motion and data of one post bubble: a tap opens it toward MuBiao and tells the native app about
/// the post, MoveOff eases it back to its place, and a popped bubble stays still until it is reused.
/// </summary>
public class MoveOnOff : MonoBehaviour {

	//信息
	private string m_id;
	private string m_image;
	private string m_contect;
	private string m_type;
	private string m_userImage;
	private string m_mood;
	private int m_WM;

	//距离大小速度
	private float m_long;
	private float m_size;
	private int m_speen;
	private int m_lookTime;
	private Vector3 m_position;

	private bool isOpen;
	private bool isBack;
	private bool isNO;

	// Update is called once per frame
	void Update () {
		if(isNO)
		{
			return;
		}
		// Speed over look time gives the share of the remaining way covered each second.
		float t = m_speen * Time.deltaTime / m_lookTime;
		if(isOpen)
		{
			transform.position = Vector3.Lerp(transform.position, GameObject.Find("MuBiao").transform.position, t);
		}
		else if(isBack)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, m_position, t);
		}
	}

	public void SetInfo(string _id,string _image,string _contect,string _type,string _userImage,string _mood)
	{
		m_id = _id;
		m_image = _image;
		m_contect = _contect;
		m_type = _type;
		m_userImage = _userImage;
		m_mood = _mood;
	}

	public void SetWMan(int _wm)
	{
		m_WM = _wm;
	}

	public int GetWMzhi()
	{
		return m_WM;
	}

	public string WhatType()
	{
		return m_type;
	}

	public void SetLong(float _long)
	{
		m_long = _long;
	}

	public void setSize(float _size)
	{
		m_size = _size;
	}

	public void setSpeen(int _speen)
	{
		m_speen = _speen;
	}

	public void setLookTime(int _time)
	{
		m_lookTime = _time;
	}

	/// <summary>
	/// 设置原位置, which also reuses a popped bubble.
	/// </summary>
	public void SetPosition(Vector3 _position)
	{
		m_position = _position;
		isOpen = false;
		isBack = false;
		isNO = false;
	}

	/// <summary>
	/// 打开冒泡: the post goes to the native app, then its detail view opens.
	/// </summary>
	public void MoveOn()
	{
		SDK.SendID(m_id);
		SDK.SendImage(m_image);
		SDK.SendText(m_contect);
		SDK.SendType(m_type);
		SDK.UserImageOn(m_userImage);
		SDK.MoodIdUp(m_mood);
		SDK.XiangXiOpen();
		isOpen = true;
		isBack = false;
	}

	/// <summary>
	/// 返回原位置
	/// </summary>
	public void MoveOff()
	{
		isOpen = false;
		isBack = true;
	}

	/// <summary>
	/// 回到原位置和大小, closed.
	/// </summary>
	public void RestBigAndOpen()
	{
		isOpen = false;
		isBack = false;
		transform.localPosition = m_position;
		transform.localScale = new Vector3(m_size,m_size,m_size);
	}

	/// <summary>
	/// 修改为消失
	/// </summary>
	public void ChangeToNO()
	{
		isNO = true;
	}
}
