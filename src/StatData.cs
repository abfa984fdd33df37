/*
 * Turns stat values into display text for characters, units and items. Each public GetStatString
 * overload uses Util.IsLongValueType to pick a long or float accessor, then passes the number to a
 * private GetStatValueToString overload, which can wrap the text in [RRGGBB]...[-] color markup.
 * Float stats first go through GetStatValue, which clamps or converts them by stat type using
 * values from DataManager.
 */
using UnityEngine;
using ClientEnums;

public class StatData : Singleton<StatData>
{
	public StatData()
	{

	}

	#region Get Stat
	/// <summary>
	/// characterStatType picks where the number comes from. All reads the total, which takes
	/// increaseLevel and factor into account. HeroAbility, Equipment and Etc read the default,
	/// equipped-item and etc parts. Any other value returns the empty string.
	/// </summary>
	public string GetStatString(Server1.eStatType statType, UserCharacterInfo character, eCharacterStatType characterStatType = eCharacterStatType.All, int increaseLevel = 0, float factor = -1f, bool applyColor = true)
	{
		string statText = string.Empty;

		switch(characterStatType)
		{
			case eCharacterStatType.All:
				if (Util.IsLongValueType(statType))
				{
					// A factor of -1 means the caller gave none, so the long path uses 1 and the
					// float path uses 0.
					if (factor == -1f) factor = 1f;
					statText = GetStatValueToString(statType, character.GetTotalStatLongValue(statType, increaseLevel, factor), applyColor);
				}
				else
				{
					if (factor == -1f) factor = 0f;
					statText = GetStatValueToString(statType, character.GetTotalStatFloatValuePercent(statType, increaseLevel, factor), applyColor);
				}
				break;
			case eCharacterStatType.HeroAbility:
				if (Util.IsLongValueType(statType))
				{
					statText = GetStatValueToString(statType, character.GetDefaultStatLongValue(statType), applyColor);
				}
				else
				{
					statText = GetStatValueToString(statType, character.GetDefaultStatFloatValue(statType), applyColor);
				}
				break;

			case eCharacterStatType.Equipment:
				if (Util.IsLongValueType(statType))
				{
					statText = GetStatValueToString(statType, character.GetEquipItemStatLongValue(statType), applyColor);
				}
				else
				{
					statText = GetStatValueToString(statType, character.GetEquipItemStatFloatValue(statType), applyColor);
				}
				break;

			case eCharacterStatType.Etc:
				if (Util.IsLongValueType(statType))
				{
					statText = GetStatValueToString(statType, character.GetEtcStatLongValue(statType), applyColor);
				}
				else
				{
					statText = GetStatValueToString(statType, character.GetEtcStatFloatValue(statType), applyColor);
				}
				break;
		}

		return statText;
	}

	/// <summary>
	/// Uses the same long/float split as the character overload, with no breakdown by source. Float
	/// stats come from the percent accessor.
	/// </summary>
	public string GetStatString(Server1.eStatType statType, Unit unit, bool applyColor = true)
	{

		string statText = string.Empty;

		if (Util.IsLongValueType(statType))
		{
			statText = GetStatValueToString(statType, unit.GetStatLongValue(statType), applyColor);
		}
		else
		{
			statText = GetStatValueToString(statType, unit.GetStatFloatValuePercent(statType), applyColor);
		}
		return statText;
	}

	public string GetStatString(Server1.eStatType statType, ItemInfo item, bool applyColor = true)
	{
		string statText = string.Empty;

		if (Util.IsLongValueType(statType))
		{
			statText = GetStatValueToString(statType, item.GetStatLongValue(statType), applyColor);
		}
		else
		{
			statText = GetStatValueToString(statType, item.GetStatFloatValue(statType), applyColor);
		}
		return statText;
	}

	/// <summary>
	/// Long stats skip GetStatValue and never get a percent sign.
	/// </summary>
	string GetStatValueToString(Server1.eStatType statType, long statValue, bool applyColor)
	{
		string statText = string.Empty;
		if (applyColor)
		{
			statText = string.Format("[00FF00]{0}[-]", statValue.ToNumberFormat());
		}
		else
		{
			statText = string.Format("{0}", statValue.ToNumberFormat());
		}

		return statText;
	}

	string GetStatValueToString(Server1.eStatType statType, float statValue, bool applyColor)
	{
		string statText = string.Empty;

		// The number of decimal places depends on size. Zero and anything below 0.009, negatives
		// included, get 0 places, values below 10 get 2, and the rest get 1. For example, 0.005
		// gives 0 places, 5.5 gives 2 and 25 gives 1.
		int decimalPointLifeOld = 1;
		if (statValue == 0) decimalPointLifeOld = 0; else if (statValue < 0.009f) decimalPointLifeOld = 0; else if (statValue < 10f) decimalPointLifeOld = 2;

		switch (statType)
		{
			// Cooltime is shown with a leading minus, as a reduction, after being clamped to
			// 0..90.
			case Server1.eStatType.Cooltime:
				if (applyColor)
				{
					statText = string.Format("[00FF00]-{0}%[-]", GetStatValue(statType, statValue).ToDecimalPointFormat(decimalPointLifeOld));
				}
				else
				{
					statText = string.Format("-{0}%", GetStatValue(statType, statValue).ToDecimalPointFormat(decimalPointLifeOld));
				}
				break;
			// GetStatValue turns the Haste percent into a time. The colored form shows both the
			// raw percent and the time, while the uncolored form shows only the time. Both end
			// with the Locale.Text result.
			case Server1.eStatType.Haste:
				if (applyColor)
				{
					statText = string.Format("[00FF00]-{0}%({1}{2})[-]", statValue.ToFormat(2), GetStatValue(statType, statValue).ToDecimalPointFormat(decimalPointLifeOld), Locale.Text("초"));
				}
				else
				{
					statText = string.Format("{0}{1}", GetStatValue(statType, statValue).ToFormat(2), Locale.Text("초"));
				}
				break;
			// Always uses zero decimals. GetStatValue has already added the base of 200.
			case Server1.eStatType.CriticalDamage:
				if (applyColor)
				{
					statText = string.Format("[00FF00]{0}%[-]", GetStatValue(statType, statValue).ToDecimalPointFormat(0));
				}
				else
				{
					statText = string.Format("{0}%", GetStatValue(statType, statValue).ToDecimalPointFormat(0));
				}
				break;
			default:
				if (applyColor)
				{
					statText = string.Format("[00FF00]{0}%[-]", GetStatValue(statType, statValue).ToDecimalPointFormat(decimalPointLifeOld));
				}
				else
				{
					statText = string.Format("{0}%", GetStatValue(statType, statValue).ToDecimalPointFormat(decimalPointLifeOld));
				}
				break;
		}
		return statText;
	}

	/// <summary>
	/// Maps a raw float stat to its effective value, and unlisted types come back unchanged. The
	/// Haste default is read from DataManager on every call, whatever the type.
	/// </summary>
	public float GetStatValue(Server1.eStatType statType, float statValue)
	{
		float hasteDefaultValue = Singleton<DataManager>.Instance.GetDefaultValue(Server1.eStatType.Haste);
		switch (statType)
		{
			case Server1.eStatType.Evade:
			case Server1.eStatType.Critical:
				return Mathf.Clamp(statValue, 0, 130);
			case Server1.eStatType.Cooltime:
			case Server1.eStatType.DamageReduce:
				return Mathf.Clamp(statValue, 0, 90);
			case Server1.eStatType.Haste:
				// Shortens the default by statValue percent, with the DataManager limit as the
				// floor and the default as the ceiling. For example, a default of 1.0 with
				// statValue 20 gives 0.8, and a negative statValue still caps at 1.0.
				return Mathf.Clamp(hasteDefaultValue - (hasteDefaultValue * statValue * 0.01f), Singleton<DataManager>.Instance.GetLimitValue(Server1.eStatType.Haste), hasteDefaultValue);
			case Server1.eStatType.CriticalDamage:
				return 200 + statValue;
			case Server1.eStatType.Resist:
				return Mathf.Clamp(statValue, 0, 100);
		}

		return statValue;
	}
	#endregion
}
