using UnityEngine;

/// <summary>
/// 게임 내 환경 설정 보관 데이터.
/// </summary>
public class GameOption
{
	private int[] option = new int[10];
	
	public GameOption()
	{
	}
	
	/// <summary>
	/// 초기화.
	/// </summary>
	public static void Init()
	{
		// GetInt returns 0 for a missing key, so defaults are written only on first launch.
		// Setting the marker keeps later user choices from being overwritten.
		if(PlayerPrefs.GetInt("SavedOption") == 0)
		{
			PlayerPrefs.SetInt("SavedOption", 1);
			PlayerPrefs.SetInt(eOptionType.GamePerformance.ToString(), 2);	// 최고사양
			PlayerPrefs.SetInt(eOptionType.EffectSoundOnOff.ToString(), 1);	// on
			PlayerPrefs.SetFloat(eOptionType.EffectSoundVolume.ToString(), 0.5f);	// 중간
			PlayerPrefs.SetInt(eOptionType.BackgroundSoundOnOff.ToString(), 1);	// on
			PlayerPrefs.SetFloat(eOptionType.BackgroundSoundVolume.ToString(), 0.8f);
			PlayerPrefs.SetInt(eOptionType.GameLanguage.ToString(), 0);	// 한글
		}
	}

	/// <summary>
	/// 옵션값 지정.
	/// </summary>
	/// <param name="option">Option.</param>
	/// <param name="value">Value.</param>
	public static void SetOptionValue(eOptionType option, int value)
	{
		PlayerPrefs.SetInt(option.ToString(), value);
	}
	
	public static void SetOptionValue(eOptionType option, float value)
	{
		PlayerPrefs.SetFloat(option.ToString(), value);
	}
	
	/// <summary>
	/// 옵션값 가져오기.
	/// </summary>
	/// <returns>The option value.</returns>
	/// <param name="option">Option.</param>
	public static int GetOptionValue(eOptionType option)
	{
		// Returns 0 if the option was never set. Volume options are stored as floats and must be
		// read with GetOptionSliderValue.
		return PlayerPrefs.GetInt(option.ToString());
	}
	
	/// <summary>
	/// 옵션값 가져오기.
	/// </summary>
	/// <returns>The option slider value.</returns>
	/// <param name="option">Option.</param>
	public static float GetOptionSliderValue(eOptionType option)
	{
		return PlayerPrefs.GetFloat(option.ToString());
	}
}
