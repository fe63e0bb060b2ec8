/*
 * Gives scene scripts static methods that forward events and strings to native functions compiled
 * into the same player binary. Each native entry point is a private extern declared against the
 * "__Internal" library, which makes the runtime resolve it among symbols linked into the
 * executable instead of loading a separate library. The public wrappers hold no state and add one
 * rule: they skip the native call when running in the macOS editor, so play mode there runs
 * without the native plugin.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class SDK{
	
	/// <summary>
	/// Extern methods have no managed body and are resolved by name against the native code linked
	/// into the player; the wrappers below skip them in the macOS editor.
	/// </summary>
	[DllImport("__Internal")]
	private static  extern void _shiping();
	
	[DllImport("__Internal")]
	private static extern void _zhaopian();
	
	[DllImport("__Internal")]
	private static extern void _DanMu();

	[DllImport("__Internal")]
	private static extern void _xiangce();
	
	[DllImport("__Internal")]
	private static extern void _yinyue();
	
	[DllImport("__Internal")]
	private static extern void _fanhui();
	
	/// <summary>
	/// String parameters use the default P/Invoke string marshalling, so the native side receives a
	/// pointer to a character buffer and a null C# string arrives as a null pointer.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _shaixuan(string _type);
	
	[DllImport("__Internal")]
	private static extern void _liebiao();
	
	[DllImport("__Internal")]
	private static extern void _OpenDanMu();
	
	[DllImport("__Internal")]
	private static extern void _CloseDanMu();
	
	/// <summary>
	/// These four each carry one string, so an id, image, text and type reach native code as
	/// separate calls in whatever order the caller makes them.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _FaSongId(string str);
	
	[DllImport("__Internal")]
	private static extern void _FaSongImage(string str);
	
	[DllImport("__Internal")]
	private static extern void _FaSongText(string str);
	
	[DllImport("__Internal")]
	private static extern void _FaSongType(string str);

	[DllImport("__Internal")]
	private static extern void _OpenXiangxi();

	[DllImport("__Internal")]
	private static extern void _PeopleLieBiao();

	[DllImport("__Internal")]
	private static extern void _LoadOver();

	[DllImport("__Internal")]
	private static extern void _ReadOne();

	[DllImport("__Internal")]
	private static extern void _AllCount(string str);

	[DllImport("__Internal")]
	private static extern void _PeoplePassd(string _id);

	[DllImport("__Internal")]
	private static extern void _UserImageOn(string _uimage);

	[DllImport("__Internal")]
	private static extern void _moodIDUp(string _mid);

	[DllImport("__Internal")]
	private static extern void _BiaoQianBack();

	[DllImport("__Internal")]
	private static extern void _PeopleBack();

	[DllImport("__Internal")]
	private static extern void _XiaoShiZhenDong();

	[DllImport("__Internal")]
	private static extern void _OnePeoplePassd();

	[DllImport("__Internal")]
	private static extern void _OneBiaoQinPassd();

	[DllImport("__Internal")]
	private static extern void _peopleDown();



	/// <summary>
	/// Only RuntimePlatform.OSXEditor is excluded; there the method returns without effect, and on
	/// every other platform the native function runs with no further checks.
	/// </summary>
	public static void BuildShiPing()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_shiping();			
		}
		
	}
	
	public static void BuildZhaoPian()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_zhaopian();			
		}
	}
	
	public static void BuildDanMu()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_DanMu();			
		}
	}

	public static void BuildXiangCe()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_xiangce();			
		}
	}
	
	public static void BuildYinYue()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_yinyue();			
		}
	}
	
	/// <summary>
	/// Public names need not match the native symbols: this one calls _fanhui, and several below
	/// differ too, so trace a wrapper to the native side by the extern it calls.
	/// </summary>
	public static void ReturnPsaad()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_fanhui();			
		}
	}
	
	public static void ShaiXuanPassd(string _type)
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_shaixuan(_type);			
		}
	}
	
	public static void LieBiaoPassd()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_liebiao();			
		}
	}
	
	public static void DanMuOpen()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_OpenDanMu();			
		}
	}
	
	public static void DanMuClose()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_CloseDanMu();			
		}
	}
	
	/// <summary>
	/// The string is forwarded unchanged, with no null or empty check on this side.
	/// </summary>
	public static void SendID(string str)
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_FaSongId(str);			
		}
	}
	
	public static void SendImage(string str)
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_FaSongImage(str);			
		}
	}
	
	public static void SendText(string str)
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_FaSongText(str);			
		}
	}
	
	public static void SendType(string str)
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_FaSongType(str);			
		}
	}

	public static void XiangXiOpen()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_OpenXiangxi();			
		}
	}

	public static void TouXiangliebiao()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_PeopleLieBiao();			
		}
	}

	public static void DuQuWanBi()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_LoadOver();			
		}
	}

	public static void OneLoad()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
		}
	}

	public static void BiaoQianShuLiang(string str)
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
		}
	}

	/// <summary>
	/// Forwards the id string unchanged to the native function of the same name with a leading
	/// underscore.
	/// </summary>
	public static void PeoplePassd(string _id)
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_PeoplePassd(_id);			
		}
	}

	public static void UserImageOn(string _usering)
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_UserImageOn(_usering);			
		}
	}

	public static void MoodIdUp(string _moodId)
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_moodIDUp(_moodId);			
		}
	}

	public static void BiaoQianReturn()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_BiaoQianBack();			
		}
	}

	public static void PeopeleReturn()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_PeopleBack();			
		}
	}

	/// <summary>
	/// Forwards to _XiaoShiZhenDong; the managed and native names differ here as well.
	/// </summary>
	public static void ZhenDongZhenDong()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_XiaoShiZhenDong();			
		}
	}


	public static void OnePeople()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_OnePeoplePassd();			
		}
	}


	public static void OneBiaoQin()
	{
		if (Application.platform != RuntimePlatform.OSXEditor) {
			_OneBiaoQinPassd();			
		}
	}

	public static void PeopleDown()
	{
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			_peopleDown();
		}
	}

}
