/*
 * Fills one content card: SetInfo stores the image keys, type and place text, switches between the
 * music and default icons, writes the wrapped text and starts two downloads. ReadImage loads the
 * content thumbnail, a video frame for video items, onto two renderers and reports to the parent's
 * BuidXin unless this card is named OtherBiaoQian; ReadUserImage loads the poster's avatar and,
 * for that single card, tells the host that loading is over.
 */
using UnityEngine;
using System.Collections;

public class V2Type : MonoBehaviour {

	//动态纹理
	public GameObject m_bTuPian;
	//个人中心头像
	public GameObject m_sTouXiang;
	//文字
	public GameObject m_text;
	//长度
	public GameObject m_long;
	//冒泡开头像
	public GameObject m_bTouXiang;
	
	//信息
	private string m_image;
	private string m_userImage;
	private string m_type;
	private string m_qietu;

	//视屏查看
	public GameObject m_videoPlay;

	//图标
	public GameObject m_TuBiao;
	//音乐
	public GameObject m_music;

	//地址
	private string m_dizhi;


	private int jiexi = 1;
	// Use this for initialization
	void Start () {
		m_qietu = "?imageView2/1/w/100/h/100";
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// 存入数据
	/// </summary>
	/// <param name="_id">Identifier.</param>
	/// <param name="_image">Image.</param>
	/// <param name="_uesrimage">Uesrimage.</param>
	/// <param name="_contect">Contect.</param>
	/// <param name="_type">Type.</param>
	public void SetInfo(string _id,string _image,string _uesrimage,string _contect,string _type,string _dizhi)
	{
		//赋值
		m_userImage = _uesrimage;
		m_image = _image;
		m_type = _type;
		m_dizhi = _dizhi;

		//修改图片类型
		if(m_type == "music")
		{
			m_TuBiao.SetActive(false);
			m_music.SetActive(true);
			m_text.SetActive(false);
		}
		else
		{
			m_TuBiao.SetActive(true);
			m_music.SetActive(false);
		}

		m_text.GetComponent<TextMesh>().text = ParseStrAddEnterChar(m_dizhi);

		//启动下载
		StartCoroutine (ReadImage ());
		// ReadImage runs up to its first yield inside StartCoroutine, so it builds its URL before
		// ReadUserImage overwrites the shared m_qietu; starting them in the other order would
		// fetch the content with the avatar suffix.
		StartCoroutine (ReadUserImage());
		
	}

	/// <summary>
	/// 解析添加回车符的函数
	/// </summary>
	public string ParseStrAddEnterChar(string str)
	{
		// Inserts a line break after every fourth character and stops after the ninth with an
		// ellipsis: "abcdefghij" becomes "abcd", "efgh", "i....." on three lines; shorter input is
		// only wrapped, and an empty string gives an empty result.
		jiexi = 1;
		string result = string.Empty;
		char[] chars = str.ToCharArray();
		for(int i=0  ;i<chars.Length  ;++i)
		{

			if(jiexi%4!=0)
			{
				result = result + chars[i];
			}
			else{
				result = result + chars[i]+"\r\n";
			}

			if(jiexi > 8)
			{
				result += ".....";
				return result;
			}
			jiexi++;
		}

		return result;
	}

	private IEnumerator ReadImage()
	{
		//切换为视频文件
		if(m_type == "video")
		{
			m_qietu = "?vframe/png/offset/0.1/w/100/h/100/rotate/auto";
			m_videoPlay.SetActive(true);
		}
		else
		{
			m_videoPlay.SetActive(false);
		}

		WWW png = new WWW ("http://cdn.example/"+m_image+m_qietu);
		yield return png;
		if(png.error != null)
		{
			Debug.LogError(png.error);
		}
		
		if (png.isDone) 
		{
			if(this.name != "OtherBiaoQian")
			{
				this.transform.parent.GetComponent<BuidXin>().AddRead();
			}


			Texture2D MyPicture = png.texture;
			m_bTuPian.GetComponent<Renderer>().material.mainTexture = MyPicture;
			m_bTouXiang.GetComponent<Renderer>().material.mainTexture = MyPicture;
			yield return new WaitForEndOfFrame();
		}
		
		yield return null;
	}

	private IEnumerator ReadUserImage()
	{
		//切换图片类型
		m_qietu = "?imageMogr2/thumbnail/100x100";
		WWW userImage = new WWW ("http://cdn.example/"+m_userImage+m_qietu);
		yield return userImage;
		if(userImage.error != null)
		{
		}
		if (userImage.isDone) 
		{
			Texture UserPicture = userImage.texture;
			yield return  new WaitForEndOfFrame();
			m_sTouXiang.GetComponent<Renderer>().material.mainTexture = UserPicture;
			if(this.name == "OtherBiaoQian")
			{
				OverAll.jo.Call("surround_close_loading",string.Empty);
			}
		}
		
		yield return null;
	}
}
