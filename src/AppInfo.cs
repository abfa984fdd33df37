using UnityEngine;

/// <summary>
/// App정보.
/// </summary>
public class AppInfo
{
	/// <summary>
	/// 유료버전여부
	/// </summary>
	public static bool PURCHASED_VERSION = true;
	
	/// <summary>
	/// 패키지명
	/// </summary>
	public static string PACKAGE = "com.selvilix.everybodyrpgpay";
}
