using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// People view: the RoundPeopleReadInfo bubbles sit under this object, shown by their distance
/// against the slider, and otherpeople is the single-person bubble.
/// </summary>
public class BuildZhouBian : MonoBehaviour {

	public GameObject m_Progress;
	public GameObject otherpeople;

	/// <summary>
	/// 获取距离
	/// </summary>
	public float GetValu()
	{
		return m_Progress.GetComponent<Slider>().value;
	}

	/// <summary>
	/// 从单个人物返回列表
	/// </summary>
	public void BiaoQianHuanYuan()
	{
		transform.localScale = Vector3.one;
		otherpeople.transform.localScale = Vector3.zero;
		OverAll.isOnePassd = false;
	}
}
