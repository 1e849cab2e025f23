/*
 * Wraps a native Android permissions plugin in callbacks. A check or request stores the caller's
 * callback and permission, then calls a static Java method. The public Result_ methods take the
 * plugin's string reply and hand it to the stored callback. Each callback slot holds only one
 * caller, so a new call replaces a pending one. Request_CanAskAgain reuses the permission saved by
 * the last check or request, so one of those must come first.
 */
using UnityEngine;
using System;

public class AndroidNative_Manager : MonoBehaviour
{

	public enum PERMISSION_RESULT
	{
		Success,
		Denied,
		DontAskAgain
	}

	/// <summary>
	/// Created on demand by Instance and never marked to survive scene loads. A destroyed instance
	/// compares equal to null, so the next read builds a new one.
	/// </summary>
	private static AndroidNative_Manager instance;

	/// <summary>
	/// Set by Check_Permission; Result_Check_Permission calls it, so a check has to come before the
	/// reply.
	/// </summary>
	private Action<bool, PERMISSION_RESULT> Result_Check = null ;
	private Action<PERMISSION_RESULT> Result_Request = null ;

	/// <summary>
	/// The last permission passed to Check_Permission or Request_Permission; Request_CanAskAgain
	/// queries it and the check reply logs it.
	/// </summary>
	private string current_permission ;

	private AndroidNative_Manager(){ }

	public static AndroidNative_Manager Instance
	{
		get{
			if(null == instance)
			{
				GameObject go = new GameObject("AndroidNative_Manager");
				instance = go.AddComponent<AndroidNative_Manager>();
			}
			return instance;
		}
	}

	public void Check_Permission(string permission, Action<bool, PERMISSION_RESULT> action)
	{
		Debug.Log("AndroidNative_Manager Check_Permission");

		// Off Android the callback runs at once with Success. The bool argument is false on every
		// path in this class.
		if(Application.platform != RuntimePlatform.Android)
		{
			action(false, PERMISSION_RESULT.Success);
			return ;
		}

		Result_Check = action ;
		current_permission = permission ;
		// 플러그인 함수 호출
		AndroidJavaObject PermissionsManager = new AndroidJavaClass("com.Solvidex.PermissionsManager");
		PermissionsManager.CallStatic("Check_Permission", permission);
		PermissionsManager.Dispose();
	}

	public void Result_Check_Permission(string result)
	{
		Debug.Log("AndroidNative_Manager Result_Check_Permission");

		// Uses a substring test, so any reply containing PERMISSION_GRANTED counts as granted.
		// Anything else, even an empty string, gives Denied and never DontAskAgain.
		if(result.Contains("PERMISSION_GRANTED"))
			Result_Check(false, PERMISSION_RESULT.Success);
		else
			Result_Check(false, PERMISSION_RESULT.Denied);

		Debug.Log("Result_Check_Permission : Loaded String ("+current_permission+"): "+result);
	}

	public void Request_CanAskAgain(Action<PERMISSION_RESULT> action)
	{
		Debug.Log("AndroidNative_Manager Request_CanAskAgain");

		Result_Request = action ;
		// 플러그인 함수 호출
		AndroidJavaObject PermissionsManager = new AndroidJavaClass("com.Solvidex.PermissionsManager");
		// Asks about current_permission, whichever permission was last checked or requested.
		PermissionsManager.CallStatic("ShouldShowRequestPermissionRationale", current_permission);
		PermissionsManager.Dispose();
	}

	public void Result_Check_CanWeAskAgain(string result)
	{	
		Debug.Log("AndroidNative_Manager Result_Check_CanWeAskAgain "+Result_Request);

		// A reply containing "true" maps to Denied, meaning the app may ask again; any other reply
		// maps to DontAskAgain.
		if(result.Contains("true"))
			Result_Request(PERMISSION_RESULT.Denied);
		else 
			Result_Request(PERMISSION_RESULT.DontAskAgain);
	}


	public void Request_Permission(string permission, Action<PERMISSION_RESULT> action)
	{
		Debug.Log("AndroidNative_Manager Request_Permission ");

		// Shares its slot with Request_CanAskAgain, so whichever call runs last receives the next
		// reply.
		Result_Request = action;
		current_permission = permission;
		// 플러그인 함수 호출
		AndroidJavaObject PermissionsManager = new AndroidJavaClass("com.Solvidex.PermissionsManager");
		PermissionsManager.CallStatic("Request_Permission", permission);
		PermissionsManager.Dispose();
	}

	public void Result_Request_Permission(string result)
	{
        Debug.Log("AndroidNative_Manager Result_Request_Permission "+ Result_Request);

		// Exact, case-sensitive match. A reply other than these three strings leaves the callback
		// uncalled.
		switch(result)
		{
			case "Success":
				Debug.Log("AndroidNative_Manager.Result_Request_Permission.PERMISSION_RESULT.Success");
				Result_Request(PERMISSION_RESULT.Success);
				break;
			case "Denied":
				Debug.Log("AndroidNative_Manager.Result_Request_Permission.PERMISSION_RESULT.Denied");
				Result_Request(PERMISSION_RESULT.Denied);
				break;
			case "DontAskAgain":
				Debug.Log("AndroidNative_Manager.Result_Request_Permission.PERMISSION_RESULT.DontAskAgain");
				Result_Request(PERMISSION_RESULT.DontAskAgain);	
				break;
		}
	}

}
