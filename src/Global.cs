using UnityEngine;
using System;

using Server1;

/// <summary>
/// Static fields initialize in textual order, so PACKAGE must stay above APP_STORE_URL, which
/// concatenates it. These are copies taken at initialization, so later changes to AppInfo are not
/// reflected.
/// </summary>
public class Global
{
	/// <summary>
	/// 클라이언트 - 로비서버간 프로토콜 버전 체크
	/// 클라이언트 버전이 Lowest 보다 낮으면 프로그램 사용이 안됨
	/// LowestVersion == Version : 강제 업데이트, LatestVersion != Version : 비강제 업데이트
	/// 강제 일 경우는 버전이 같아야만 되기 때문에 강제로 업데이트 시키기 위해서는 2개의 버전 값이 같아야 한다.
	/// 
	/// 1.0.0
	/// 1.0.1
	///		드래그가 반대로 움직이던 버그 수정
	///	1.0.2
	///		버그 수정
	/// 1.0.3-4
	///		출석부 및 업적의 보상명이 여기로 옮겨와서 과금여부에 따라 달라질 수 있기 때문에 변경 추가되면서
	///		이펙트 방식도 변경됨
	/// 1.0.5
	/// 1.0.6
	///		지원요청, 지원내역 리스트 리셋 시간 체크 변경으로
	///		기존 유저 중 보낸 내역이 사라진 유저에 대한 강제 업데이트 (클라이언트 체크변경으로 1.0.6에서만 사용)
	/// </summary>
	public static Server1.Version LATEST_VERSION = new Server1.Version(1, 0, 0);
	
	/// <summary>
	/// 클라이언트 버전
	/// 
	/// 1.0.0
	/// 1.0.1
	/// 	드래그가 반대로 움직이던 버그 수정
	/// 1.0.2
	/// 1.0.3
	/// 1.0.4
	/// 1.0.5
	/// 1.0.6
	/// 1.0.7-9
	///		캐릭터 장착 아이템 버그 수정(자동장착 버그), 용제련소 팝업 닫기 조건 변경
	/// 1.1.0
	/// 1.1.1
	/// 1.1.2
	/// 1.2.0
	/// 	버그 수정
	/// </summary>
	public static Server1.Version CLIENT_VERSION = new Server1.Version(1, 2, 0);
	
	/// <summary>
	/// 새로운 앱 링크 (아직 이벤트 만 있음)
	/// </summary>
	public static string NEW_APP_URL = "https://play.google.com/store/apps/details?id=new";
	
	/// <summary>
	/// 유료버전여부
	/// </summary>
	public static bool PURCHASED_VERSION = AppInfo.PURCHASED_VERSION;
	
	/// <summary>
	/// 패키지명
	/// </summary>
	public static string PACKAGE = AppInfo.PACKAGE;
	
	/// <summary>
	/// 앱스토어 URL
	/// </summary>
	public static string APP_STORE_URL = "https://play.google.com/store/apps/details?id=" + PACKAGE;
	
	/// <summary>
	/// Purchase product ID strings. Each value must match the ID registered for that product in the
	/// store.
	/// </summary>
	public static string DAILY_JEWEL_PACKAGE = "dailyjewelpackage";
	public static string JEWEL1 = "jewel1";
	public static string JEWEL2 = "jewel2";
	public static string JEWEL3 = "jewel3";
	public static string JEWEL4 = "jewel4";
	public static string JEWEL5 = "jewel5";
	public static string JEWEL6 = "jewel6";
	
	public static eVersionCompareResultType CompareVersion()
	{
		// Compares this build against LATEST_VERSION. Both are hard-coded, here 1.2.0 against
		// 1.0.0.
		return CLIENT_VERSION.CompareVersion(LATEST_VERSION);
	}
}
