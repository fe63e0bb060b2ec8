using UnityEngine;

/// <summary>
/// Camera blur switch. The blur pass itself is drawn by the renderer while this script is enabled.
/// </summary>
public class GaoSiMoHu : MonoBehaviour {

	/// <summary>
	/// 开启高斯模糊
	/// </summary>
	public void OpenGS()
	{
		enabled = true;
	}

	/// <summary>
	/// 关闭高斯模糊
	/// </summary>
	public void CloseGS()
	{
		enabled = false;
	}
}
