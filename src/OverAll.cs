using UnityEngine;

/// <summary>
/// State shared by the scripts: the Android activity that the native host is called through, and
/// the flags of the views, the loading and the touch handling.
/// </summary>
public class OverAll {

	//安卓主程序
	public static AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

	//人物界面
	public static bool isPeople;
	public static string WorldType;

	//数据读取
	public static bool AllRun;
	public static bool isAllOver;
	public static bool CanChangeType;

	//箭头
	public static bool LookPeople;

	//单个界面的抬起
	public static bool isOneButtonPrassd;
	public static bool isOnePassd;

	// The comment overlay starts open, as UpChangeSystem does.
	public static bool DMisOpen = true;
}
