using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Server1;

public static class Util
{
    static public eLayerType currentLayer = eLayerType.UI;
    static public RemainTimeInfo info = new RemainTimeInfo();

    static public string GetPrefabPath(eGamePrefabType prefabType, string prefabName)
    {
        string path = string.Format("Prefabs/{0}/{1}", prefabType, prefabName);
        return path;
    }

    static public bool IsExistPrefab(string path)
    {
        if (Resources.Load(path) == null)
        {
            return false;
        }

        return true;
    }

    static public GameObject CreateGameObject(eGamePrefabType prefabType, string prefabName)
    {
        string path = GetPrefabPath(prefabType, prefabName);
        GameObject gameObject = null;

        if (Resources.Load(path) == null)
        {
            Debug.Log("Error CreateGameObject, path:" + path + ", name:" + prefabName);
        }

        gameObject = Resources.Load(path) as GameObject;
        gameObject = MonoBehaviour.Instantiate(gameObject) as GameObject;
        gameObject.SetActive(true);
        return gameObject;
    }

	static public void SetLayer(Transform parent, eLayerType lt)
	{
        currentLayer = lt;
        parent.gameObject.layer = (int)currentLayer;

        foreach (Transform child in parent)
        {
            child.gameObject.layer = (int)currentLayer;

			SetLayer(child, lt);
        }
    }

    static public void SetToCurrentLayer(Transform parent)
    {
        parent.gameObject.layer = (int)currentLayer;

        foreach (Transform child in parent)
        {
            child.gameObject.layer = (int)currentLayer;

            SetToCurrentLayer(child);
        }
    }

    static public void SetActiveChild(GameObject parent, bool active, bool recurrence = true)
    {
        SetActiveChild(parent.transform, active, recurrence);
    }
    static void SetActiveChild(Transform parent, bool active, bool recurrence)
    {
        foreach (Transform child in parent)
        {
            child.gameObject.SetActive(active);

            if (recurrence)
            {
                SetActiveChild(child, active, recurrence);
            }
        }
    }

    static public void DestroyChild(GameObject parent, bool recurrence = true)
    {
        DestroyChild(parent.transform, recurrence);
    }
    static void DestroyChild(Transform parent, bool recurrence)
    {
        foreach (Transform child in parent)
        {
			GameObject.DestroyObject(child.gameObject);

            if (recurrence)
            {
                DestroyChild(child, recurrence);
            }
        }
    }

    static public void SetParticleSortLayerOrder(GameObject parent, int order, bool recurrence = true)
	{
		SetParticleSortLayerOrder(parent.transform, order, recurrence);
	}
	static void SetParticleSortLayerOrder(Transform parent, int order, bool recurrence)
	{
		foreach (Transform child in parent)
        {
			ParticleSystemRenderer particle = child.GetComponent<ParticleSystemRenderer>();

			if (particle == null)
			{
				continue;
			}

			particle.sortingOrder = order;

            if (recurrence)
            {
				SetParticleSortLayerOrder(child, order, recurrence);
            }
        }
	}

    static public string ToString(float f)
    {
        return string.Format("{0:F2}", f);
    }

    static public string NowClient()
    {
        return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    static public string Now()
    {
        return TimeManager.Instance.Now();
    }

    static public RemainTimeInfo GetRemainTimeInfo(long seconds)
    {
        info.Reset();
        info.day = Mathf.FloorToInt((float)seconds / (float)(60 * 60 * 24));

        if (info.day > 0)
        {
            seconds -= info.day * 24 * 60 * 60;
        }

        info.hour = Mathf.FloorToInt((float)seconds / (float)(60 * 60));

        if (info.hour > 0)
        {
            seconds -= info.hour * 60 * 60;
        }

        info.min = Mathf.FloorToInt((float)seconds / (float)(60));

        if (info.min > 0)
        {
            seconds -= info.min * 60;
        }

        info.sec = (int)seconds;

        return info;
    }

	static public RemainTimeInfo GetRemainTimeMinInfo(long seconds)
	{
		info.Reset();

		info.min = Mathf.FloorToInt((float)seconds / (float)(60));
		
		if (info.min > 0)
		{
			seconds -= info.min * 60;
		}
		
		info.sec = (int)seconds;
		
		return info;
	}

    static public string GetSubtractTime(long sec)
    {
        return DateTime.Parse(Now()).AddSeconds(-sec).ToString("yyyy-MM-dd HH:mm:ss");
    }

    static public string GetAddTime(long sec)
    {
        return DateTime.Parse(Now()).AddSeconds(sec).ToString("yyyy-MM-dd HH:mm:ss");
    }

    static public string GetAddDayTime(int plusDay)
    {
        return DateTime.Parse(Now()).AddDays(plusDay).ToString("yyyy-MM-dd HH:mm:ss");
    }

    static public string GetAddTime(string baseTime, long sec)
    {
        return DateTime.Parse(baseTime).AddSeconds(sec).ToString("yyyy-MM-dd HH:mm:ss");
    }

    static public string NowOnTime(int plusDay = 0)
    {
        return GetAddDayTime(plusDay).Substring(0, 10) + " 00:00:00";
    }

    static public string NowOnTimeHour(int hour)
    {
        return GetAddDayTime(0).Substring(0, 10) + string.Format(" {0}:00:00", hour);
    }

    static public int GetDiffDay(string pastTime)
    {
        TimeSpan day = DateTime.Parse(Now()) - DateTime.Parse(pastTime);
        return day.Days;
    }

    static public int GetDiffDay(string currentTime, string pastTime)
    {
        TimeSpan day = DateTime.Parse(currentTime) - DateTime.Parse(pastTime);
        return day.Days;
    }

    static public int GetDiffHour(string currentTime, string pastTime)
    {
        TimeSpan sec = DateTime.Parse(currentTime) - DateTime.Parse(pastTime);
        return (sec.Days * 24) + sec.Hours;
    }

    static public int GetDiffMin(string currentTime, string pastTime)
    {
        TimeSpan sec = DateTime.Parse(currentTime) - DateTime.Parse(pastTime);
        return (int)sec.TotalMinutes;
    }

    static public long GetDiffSec(string currentTime, string pastTime)
    {
        TimeSpan sec = DateTime.Parse(currentTime) - DateTime.Parse(pastTime);
        return (long)sec.TotalSeconds;
    }

    static public int GetDiffSecInt(string currentTime, string pastTime)
    {
        TimeSpan sec = DateTime.Parse(currentTime) - DateTime.Parse(pastTime);
        return (int)sec.TotalSeconds;
    }

    static public long GetDiffSec(DateTime currentTime, string pastTime)
    {
        TimeSpan sec = currentTime - DateTime.Parse(pastTime);
        return (long)sec.TotalSeconds;
    }

    static public long GetDiffSec(DateTime currentTime, DateTime pastTime)
    {
        TimeSpan sec = currentTime - pastTime;
        return (long)sec.TotalSeconds;
    }

    static public DayOfWeek GetNowWeekDay()
    {
        return DateTime.Parse(Now()).DayOfWeek;
    }

    static public int GetNowHour()
    {
        return DateTime.Parse(Now()).Hour;
    }

    static public string GetNumberFormat(long number)
    {
        return string.Format("{0:n0}", number);
    }

    static public int GetBoolToInt(bool b)
    {
        return b == true ? 1 : 0;
    }

    static public bool GetIntToBool(int i)
    {
        return i == 1 ? true : false;
    }

    static public long Clamp(long val, long min, long max)
    {
        if (val < min)
        {
            val = min;
        }

        if (val > max)
        {
            val = max;
        }

        return val;
    }

    static public long ToLong(float val)
    {
        try
        {
            return Convert.ToInt64(val);
        }
        catch (System.OverflowException)
        {
            return 0L;
        }
    }

    static public long ToLong(double val)
    {
        try
        {
            return Convert.ToInt64(val);
        }
        catch (System.OverflowException)
        {
            return 0L;
        }
    }

    static public int ToInt(long val)
    {
        return Convert.ToInt32(val);
    }

#if UNITY_IPHONE && !UNITY_EDITOR
    [System.Runtime.InteropServices.DllImport ("__Internal")]
    extern static void _MBProgressHUD_Start();
    [System.Runtime.InteropServices.DllImport ("__Internal")]
    extern static void _MBProgressHUD_Stop();
#endif
    static public void StartLoadingIndicator()
    {
#if (UNITY_ANDROID && !UNITY_EDITOR)
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        Handheld.StartActivityIndicator();
#elif UNITY_IPHONE && !UNITY_EDITOR
        _MBProgressHUD_Start();
#else
#endif
    }

    static public void StopLoadingIndicator()
    {
#if (UNITY_ANDROID && !UNITY_EDITOR)
        Handheld.StopActivityIndicator();
#elif UNITY_IPHONE && !UNITY_EDITOR
        _MBProgressHUD_Stop();
#else
#endif
    }


    static public float AngleBetweenVector2(Vector2 from, Vector2 v1, Vector2 v2)
    {
        Vector2 angleVec = v1 - v2;
        float sign = (angleVec.y > 0) ? -1.0f : 1.0f;
        return Vector2.Angle(from, angleVec) * sign;
    }

    static public List<Vector2> GetBezierList(Vector2 startPos, Vector2 endPos, float height, int resolution, bool autoFixedRes = true)
    {
        List<Vector2> list = new List<Vector2>();

        if (autoFixedRes == true && Vector2.Distance(startPos, endPos) < 8)
        {
            height /= 2; // 간격이 좁아 중간 높이를 반절로 줄인다.
            resolution = Mathf.RoundToInt(resolution * 1.5f); // 간격이 좁아 해상도를 150%로 높인다.
        }

        for (int i = 0; i <= resolution; i++)
        {
            float t = (float)i / (float)resolution; // 시간(t)를 구한다.
            Vector2 pixel = Bezier(startPos, endPos, t, height); // 시간(t)값에 따른 2차 베지어 곡선 위의 좌표를 구한다.
            list.Add(pixel);
        }

        return list;
    }

    static public Vector2 Bezier(Vector2 startPos, Vector2 endPos, float time, float height)
    {
        float realDistance = Vector2.Distance(startPos, endPos);
        Vector2 realDirection = (endPos - startPos).normalized;
        Vector2 realMidPos = startPos + realDirection * realDistance / 2.7f;
        realMidPos.y += height;

        return Bezier(time, startPos, realMidPos, endPos);
    }

    static Vector2 Bezier(float t, Vector2 a, Vector2 b, Vector2 c)
    {
        Vector2 ab = Vector2.Lerp(a, b, t);
        Vector2 bc = Vector2.Lerp(b, c, t);
        return Vector2.Lerp(ab, bc, t);
    }

    // 영어체크
    static public bool CheckEnglish(string letter)
    {
        bool flag = true;

        // 영어가 아닐경우
        Regex rx = new Regex("[a-zA-Z]");
        bool res = rx.IsMatch(letter);

        if (!res)
        {
            flag = false;
        }

        return flag;
    }

    // 숫자체크
    static public bool CheckNumber(string letter)
    {
        bool flag = true;

        // 숫자가 아닐 경우
        Regex rx = new Regex("[0-9]");
        bool res = rx.IsMatch(letter);

        if (!res)
        {
            flag = false;
        }

        return flag;
    }

    // 영숫자체크
    static public bool CheckEnglishNumber(string letter)
    {
        bool flag = true;

        // 영어가 아닐경우
        Regex rx = new Regex("[a-zA-Z]");
        bool res = rx.IsMatch(letter);

        // 숫자가 아닐 경우
        Regex rx2 = new Regex("[0-9]");
        bool res2 = rx2.IsMatch(letter);

        if (!res && !res2)
        {
            flag = false;
        }

        return flag;
    }

    static public int GetTextSize(string letter)
    {
        float size = 0;
        for (int i = 0; i < letter.Length; i++)
        {
            if (CheckEnglishNumber(letter[i].ToString()))
            {
                size += 1;
            }
            else
            {
                if (letter[i] == ' ' || letter[i] == '.' || letter[i] == ',')
                {
                    size += 0.2f;
                }
                else
                {
                    size += 2;
                }
            }
        }

        return Mathf.CeilToInt(size);
    }

    static public Vector2 GetTextSize(UILabel label)
    {
        UILabel.Overflow bak = label.overflowMethod;
        label.overflowMethod = UILabel.Overflow.ResizeFreely;
        Vector2 size = label.printedSize;
        label.overflowMethod = bak;
        return size;
    }

    static public string GetPortrait(int index)
    {
        return string.Format("m_{0}", GetPortraitIndex(index));
    }

    static string GetPortraitIndex(int index)
    {
        if (index < 10)
        {
            return string.Format("0{0}", index);
        }

        return index.ToString();
    }

    static public bool CheckingSpecialText(string txt)
    {
        string SearchString = @"[~!@\#$%^&*\()\=+|\\/:;?""<>']";
        Regex r = new Regex(SearchString);

        return r.IsMatch(txt);
    }

	public static bool IsLongValueType(eStatType statType)
	{
		switch (statType)
		{
		case eStatType.Attack:
		case eStatType.Stamina:
		case eStatType.Defence:
		case eStatType.MagicDefence:
			return true;
		}

		return false;
	}

    public static eUnitClass GetUnitClass(eUnitID unitID)
    {
        switch (GetUnitJob(unitID))
        {
        case eUnitJob.Range:
            return eUnitClass.Range;
        case eUnitJob.Mage:
        case eUnitJob.DarkMage:
        case eUnitJob.Healer:
        case eUnitJob.Buffer:
            return eUnitClass.Mage;
        default:
            return eUnitClass.Melee;
        }
    }

    public static eUnitJob GetUnitJob(eUnitID unitID)
    {
        int id = (int)unitID;

        if ((id > 0 && id < 9) || (id > 86 && id < 95))
        {
            return eUnitJob.Assassin;
        }

        if ((id > 10 && id < 20) || (id > 96 && id < 300))
        {
            return eUnitJob.WarriorDelaer;
        }

        if ((id > 21 && id < 25) || (id > 301 && id < 311))
        {
            return eUnitJob.WarriorTanker;
        }

        if ((id > 26 && id < 33) || (id > 312 && id < 317))
        {
            return eUnitJob.Knight;
        }

        if ((id > 34 && id < 45) || (id > 318 && id < 354))
        {
            return eUnitJob.Range;
        }

        if ((id > 46 && id < 63) || (id > 355 && id < 388))
        {
            return eUnitJob.Mage;
        }

        if ((id > 64 && id < 69) || (id > 389 && id < 402))
        {
            return eUnitJob.DarkMage;
        }

        if ((id > 70 && id < 78) || (id > 403 && id < 412))
        {
            return eUnitJob.Healer;
        }

        if ((id > 79 && id < 85) || (id > 413 && id < 422))
        {
            return eUnitJob.Buffer;
        }

        return eUnitJob.WarriorDelaer;
    }

    public static string GetJobName(eUnitJob job)
    {
        switch (job)
        {
        case eUnitJob.Assassin:
            return Locale.Text("어쌔신");
        case eUnitJob.WarriorDelaer:
            return Locale.Text("딜러 전사");
        case eUnitJob.WarriorTanker:
            return Locale.Text("탱커");
        case eUnitJob.Knight:
            return Locale.Text("나이트");
        case eUnitJob.Range:
            return Locale.Text("궁수");
        case eUnitJob.Mage:
            return Locale.Text("마법사");
        case eUnitJob.DarkMage:
            return Locale.Text("흑마법사");
        case eUnitJob.Healer:
            return Locale.Text("힐러");
        case eUnitJob.Buffer:
            return Locale.Text("버퍼");
        default:
            return string.Empty;
        }
    }

    public static UIAtlas GetAssetAtlas(eAssetType asset)
    {
        return UIManager.Instance.uiIcon;
    }

    public static string GetAssetSprite(eAssetType asset)
    {
        switch (asset)
        {
        case eAssetType.Silver:
            return "icon_silver";
        case eAssetType.Gold:
            return "icon_gold1";
        case eAssetType.Jewel:
            return "icon_gem1";
        case eAssetType.RebirthPoint:
            return "rebirth_point";
        case eAssetType.DungeonTicket:
            return "dungeon_ticket";
        case eAssetType.PvPTicket:
            return "pvp_ticket";
        case eAssetType.HonorPoint:
            return "honor";
        case eAssetType.Speed:
            return "speed2x_icon";
        default:
            return string.Empty;
        }
    }

    public static string GetAssetString(eAssetType asset)
    {
        switch (asset)
        {
        case eAssetType.Jewel:
            return Locale.Text("보석");
        case eAssetType.Silver:
            return Locale.Text("실버");
        case eAssetType.Gold:
            return Locale.Text("골드");
        case eAssetType.Cash:
            return Locale.Text("캐쉬");
        case eAssetType.RebirthPoint:
            return Locale.Text("환생 포인트");
        case eAssetType.DungeonTicket:
            return Locale.Text("던전 티켓");
        case eAssetType.PvPTicket:
            return Locale.Text("PvP 티켓");
        case eAssetType.HonorPoint:
            return Locale.Text("명예 점수");
        case eAssetType.Item:
            return Locale.Text("아이템");
        case eAssetType.Speed:
            return Locale.Text("게임속도 2배속");
        default:
            return string.Empty;
        }
    }

    public static string GetAssetToolTipString(eAssetType asset)
    {
        switch (asset)
        {
        case eAssetType.Jewel:
            return string.Format("[b]{0}[/b]\r\n{1}", GetAssetString(asset), Locale.Text("상점에서 구입하거나 업적, PvP등을 통해 보상으로 받을 수 있습니다."));
        case eAssetType.Silver:
            return string.Format("[b]{0}[/b]\r\n{1}", GetAssetString(asset), Locale.Text("상점에서 구입하거나 퀘스트를 통해 받을 수 있으며, 영웅 레벨업에만 사용됩니다. 그리고 환생하면 보유량이 리셋됩니다."));
        case eAssetType.Gold:
            return string.Format("[b]{0}[/b]\r\n{1}", GetAssetString(asset), Locale.Text("상점에서 구입하거나 업적, PvP등을 통해 받을 수 있습니다."));
        case eAssetType.RebirthPoint:
            return string.Format("[b]{0}[/b]\r\n{1}", GetAssetString(asset), string.Format(Locale.Text("{0} 스테이지 이상에서 환생 하면 획득할 수 있으며, 영구적으로 영웅을 강화하는데 사용됩니다."), 30));
        case eAssetType.DungeonTicket:
            return string.Format("[b]{0}[/b]\r\n{1}", GetAssetString(asset), Locale.Text("최대 보유량 까지 1 시간 마다 자동으로 생성됩니다."));
        case eAssetType.PvPTicket:
            return string.Format("[b]{0}[/b]\r\n{1}", GetAssetString(asset), Locale.Text("최대 보유량 까지 1 시간 마다 자동으로 생성됩니다."));
        case eAssetType.HonorPoint:
            return string.Format("[b]{0}[/b]\r\n{1}", GetAssetString(asset), Locale.Text("PvP를 통해 획득할 수 있으며, 게임내 고급 아이템을 구입에 사용됩니다."));
        default:
            return string.Empty;
        }
    }

    public static string GetAssetAmountString(eAssetType asset)
    {
        switch (asset)
        {
        case eAssetType.RebirthPoint:
        case eAssetType.HonorPoint:
            return Locale.Text("점");
        default:
            return Locale.Text("개");
        }
    }

    public static Vector2 GetBezierPoint(Vector2 p0, Vector2 p1, Vector2 p2, float t)
    {
        return Bezier(t, p0, p1, p2);
    }

    public static string GetStatName(eStatType statType, bool combineAttack = true)
    {
        switch (statType)
        {
        case eStatType.Attack:
            if (combineAttack)
            {
                return Locale.Text("공격력(주문력)");
            }
            return Locale.Text("공격력");
        case eStatType.Stamina:
            return Locale.Text("체력");
        case eStatType.Defence:
            return Locale.Text("물리 방어력");
        case eStatType.MagicDefence:
            return Locale.Text("마법 방어력");
        case eStatType.Resist:
            return Locale.Text("상태 이상 저항력");
        case eStatType.Evade:
            return Locale.Text("회피율");
        case eStatType.Critical:
            return Locale.Text("크리티컬율");
        case eStatType.Haste:
            return Locale.Text("공격속도");
        case eStatType.Cooltime:
            return Locale.Text("쿨타임");
        case eStatType.CriticalDamage:
            return Locale.Text("크리티컬 데미지");
        case eStatType.Hit:
            return Locale.Text("적중율");
        case eStatType.Tough:
            return Locale.Text("강인함");
        case eStatType.DamageReduce:
            return Locale.Text("물리 데미지 감소");
        case eStatType.MagicDamageReduce:
            return Locale.Text("마법 데미지 감소");
        default:
            return string.Empty;
        }
    }

    public static string GetStatName(eStatType statType, eUnitJob job)
    {
        if (statType == eStatType.Attack)
        {
            if (job == eUnitJob.Mage || job == eUnitJob.Buffer || job == eUnitJob.DarkMage || job == eUnitJob.Healer)
            {
                return Locale.Text("주문력");
            }
            return Locale.Text("공격력");
        }

        return GetStatName(statType, true);
    }

    public static string GetStatName(eStatType statType, eItemID itemID)
    {
        if (statType == eStatType.Attack)
        {
            if (itemID == eItemID.Staff)
            {
                return Locale.Text("주문력");
            }
            return Locale.Text("공격력");
        }

        return GetStatName(statType, true);
    }

    public static Color ToColor(int r, int g, int b)
    {
        return new Color(r / 255f, g / 255f, b / 255f, 1f);
    }

    public static Color ToColor(int r, int g, int b, int a)
    {
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    public static FadeInOut GetFade()
    {
        GameObject fadeObject = CreateGameObject(eGamePrefabType.UI, "FadeInOut");
        return fadeObject.GetComponent<FadeInOut>();
    }

    public static eWeaponType GetWeaponType(eUnitJob job)
    {
        switch (job)
        {
        case eUnitJob.Assassin:
        case eUnitJob.WarriorDelaer:
        case eUnitJob.WarriorTanker:
        case eUnitJob.Knight:
            return eWeaponType.Sword;
        case eUnitJob.Range:
            return eWeaponType.Bow;
        case eUnitJob.Mage:
        case eUnitJob.DarkMage:
        case eUnitJob.Healer:
        case eUnitJob.Buffer:
            return eWeaponType.Staff;
        default:
            return eWeaponType.None;
        }
    }

    public static eArmorType GetArmorType(eUnitJob job)
    {
        switch (job)
        {
        case eUnitJob.WarriorTanker:
            return eArmorType.Plate;
        case eUnitJob.WarriorDelaer:
        case eUnitJob.Knight:
            return eArmorType.Chain;
        case eUnitJob.Assassin:
        case eUnitJob.Range:
            return eArmorType.Leather;
        case eUnitJob.Mage:
        case eUnitJob.DarkMage:
        case eUnitJob.Healer:
        case eUnitJob.Buffer:
            return eArmorType.Fabric;
        default:
            return eArmorType.None;
        }
    }

    public static string GetWeaponIcon(eUnitJob job)
    {
        switch (GetWeaponType(job))
        {
        case eWeaponType.Sword:
            return "class_sword";
        case eWeaponType.Bow:
            return "class_Bow";
        case eWeaponType.Staff:
            return "class_Staff";
        }

        return string.Empty;
    }

    public static string GetAbilityWeaponIcon(eUnitJob job)
    {
        switch (GetWeaponType(job))
        {
        case eWeaponType.Sword:
            return "ability_sword";
        case eWeaponType.Bow:
            return "ability_bow";
        case eWeaponType.Staff:
            return "ability_staff";
        }

        return string.Empty;
    }

    public static string GetArmorIcon(eUnitJob job)
    {
        switch (GetArmorType(job))
        {
        case eArmorType.Fabric:
            return "icon_item_armor_cloth";
        case eArmorType.Leather:
            return "icon_item_armor_leather";
        case eArmorType.Chain:
            return "icon_item_armor_chain";
        case eArmorType.Plate:
            return "icon_item_armor_plate";
        default:
            return string.Empty;
        }
    }

    public static string GetWeaponString(eUnitJob job)
    {
        switch (GetWeaponType(job))
        {
        case eWeaponType.Sword:
            return Locale.Text("도검");
        case eWeaponType.Bow:
            return Locale.Text("활");
        case eWeaponType.Staff:
            return Locale.Text("스태프");
        }

        return string.Empty;
    }

    public static string GetArmorString(eUnitJob job)
    {
        eArmorType armorType = GetArmorType(job);
        return GetArmorTypeString(armorType);
    }

    public static string GetArmorTypeString(eArmorType armorType)
    {
        switch (armorType)
        {
        case eArmorType.Fabric:
            return Locale.Text("천 계열 방어구");
        case eArmorType.Leather:
            return Locale.Text("가죽 계열 방어구");
        case eArmorType.Chain:
            return Locale.Text("사슬 계열 방어구");
        case eArmorType.Plate:
            return Locale.Text("판금 계열 방어구");
        default:
            return string.Empty;
        }
    }

    public static string GetPriceUnit()
    {
        switch (Singleton<Locale>.Instance.GetCurrentSupportLanguage())
        {
        case eSupportLanguage.English:
            return "$";
        case eSupportLanguage.Korean:
            return "원";
        case eSupportLanguage.Japanese:
            return "¥";
        case eSupportLanguage.ChineseSimplified:
            return "¥";
        default:
            return "$";
        }
    }

    public static eSystemOS GetOS()
    {
        if (SystemInfo.operatingSystem.IndexOf("iPhone OS") != -1)
        {
            return eSystemOS.iOS;
        }

        if (SystemInfo.operatingSystem.IndexOf("iOS") != -1)
        {
            return eSystemOS.iOS;
        }

        if (SystemInfo.operatingSystem.IndexOf("Window") != -1)
        {
            return eSystemOS.Window;
        }

        if (SystemInfo.operatingSystem.IndexOf("Mac") != -1)
        {
            return eSystemOS.Mac;
        }

        return eSystemOS.Android;
    }

    public static string GetRankIcon(eRankGrade rank)
    {
        return ((int)rank + 1).ToString();
    }

    public static string GetRankName(eRankGrade rank)
    {
        switch (rank)
        {
        case eRankGrade.Bronze2:
            return Locale.Text("브론즈2");
        case eRankGrade.Bronze1:
            return Locale.Text("브론즈1");
        case eRankGrade.Silver2:
            return Locale.Text("실버2");
        case eRankGrade.Silver1:
            return Locale.Text("실버1");
        case eRankGrade.Gold2:
            return Locale.Text("골드2");
        case eRankGrade.Gold1:
            return Locale.Text("골드1");
        case eRankGrade.Platinum:
            return Locale.Text("플래티넘");
        case eRankGrade.Diamond:
            return Locale.Text("다이아몬드");
        case eRankGrade.Master:
            return Locale.Text("마스터");
        case eRankGrade.Challenger:
            return Locale.Text("챌린저");
        default:
            return string.Empty;
        }
    }

    public static string GetPvPName(ePvPType pvpType)
    {
        switch (pvpType)
        {
        case ePvPType.Normal:
            return Locale.Text("일반 PvP");
        case ePvPType.Season:
            return Locale.Text("시즌 PvP");
        case ePvPType.BeginnerDaily:
            return Locale.Text("일일 초보자 PvP");
        case ePvPType.ExpertDaily:
            return Locale.Text("일일 숙련자 PvP");
        case ePvPType.DailyStageClear:
            return Locale.Text("일일 스테이지 클리어");
        default:
            return string.Empty;
        }
    }

    public static string GetRankInfoName(int ranking)
    {
        if (DataManager.IsMultibyteLanguage())
        {
            return Locale.Text("위");
        }

        if (ranking == 1)
        {
            return "st";
        }

        if (ranking == 2)
        {
            return "nd";
        }

        if (ranking == 3)
        {
            return "rd";
        }

        return "th";
    }

    public static int GetPvPRewardTier(int ranking)
    {
        if (ranking == 1)
        {
            return 1;
        }

        if (ranking <= 3)
        {
            return 2;
        }

        if (ranking <= 10)
        {
            return 3;
        }

        if (ranking <= 30)
        {
            return 4;
        }

        if (ranking <= 50)
        {
            return 5;
        }

        return 6;
    }

    public static string GetPvPRewardTierString(int tier)
    {
        switch (tier)
        {
        case 1:
            if (DataManager.IsMultibyteLanguage())
            {
                return string.Format("1{0}", Locale.Text("위"));
            }
            return string.Format("1{0}", GetRankInfoName(1));
        case 2:
            if (DataManager.IsMultibyteLanguage())
            {
                return string.Format("2~\r\n3{0}", Locale.Text("위"));
            }
            return string.Format("2~\r\n3{0}", GetRankInfoName(3));
        case 3:
            if (DataManager.IsMultibyteLanguage())
            {
                return string.Format("4~\r\n10{0}", Locale.Text("위"));
            }
            return string.Format("4~\r\n10{0}", GetRankInfoName(10));
        case 4:
            if (DataManager.IsMultibyteLanguage())
            {
                return string.Format("11~\r\n30{0}", Locale.Text("위"));
            }
            return string.Format("11~\r\n30{0}", GetRankInfoName(30));
        case 5:
            if (DataManager.IsMultibyteLanguage())
            {
                return string.Format("31~\r\n50{0}", Locale.Text("위"));
            }
            return string.Format("31~\r\n50{0}", GetRankInfoName(50));
        case 6:
            if (DataManager.IsMultibyteLanguage())
            {
                return string.Format("51~\r\n100{0}", Locale.Text("위"));
            }
            return string.Format("51~\r\n100{0}", GetRankInfoName(100));
        default:
            return string.Empty;
        }
    }

    public static UIAtlas GetAtlas(eAtlasType atlas)
    {
        switch (atlas)
        {
        case eAtlasType.UIIcon:
            return UIManager.Instance.uiIcon;
        case eAtlasType.ShopIcon:
            return UIManager.Instance.shopIcon;
        case eAtlasType.SpellIcon1:
            return UIManager.Instance.spellIcon1;
        case eAtlasType.SpellIcon2:
            return UIManager.Instance.spellIcon2;
        case eAtlasType.SpellIcon3:
            return UIManager.Instance.spellIcon3;
        default:
            return null;
        }
    }

    public static void SetTitleFont(UILabel title)
    {
        if (DataManager.GetSystemLanguage() == SystemLanguage.English)
        {
            title.trueTypeFont = UIManager.Instance.trajanTextFont;
        }
        else
        {
            title.trueTypeFont = UIManager.Instance.defaultBoldFont;
        }
    }

    public static string GetItemQualityFrame(eItemQuality quality)
    {
        switch (quality)
        {
        case eItemQuality.B:
            return "quality_b";
        case eItemQuality.A:
            return "quality_a";
        case eItemQuality.S:
            return "quality_s";
        }

        return "quality_c";
    }

    public static string GetItemQualityColorCode(eItemQuality itemQuality)
    {
        switch (itemQuality)
        {
        case eItemQuality.C:
            return "[FFFFFF]";
        case eItemQuality.B:
            return "[00FF00]";
        case eItemQuality.A:
            return "[FFDB00]";
        case eItemQuality.S:
            return "[BD00FF]";
        default:
            return "[FFFFFF]";
        }
    }

    public static string GetItemQualityBBCode(eItemQuality itemQuality, string addString = "")
    {
        return string.Format("{0}{1} {2}{3}[-]", GetItemQualityColorCode(itemQuality), itemQuality, Locale.Text("등급"), addString);
    }

    public static void SetPanelSize(UIPanel panel)
    {
        panel.clipOffset = new Vector2(panel.clipOffset.x, panel.clipOffset.y - UIManager.Instance.screenYOffsetSize * 0.45f);

        for (int i = 0; i < resizedPanelList.Count; i++)
        {
            if (resizedPanelList[i] == panel)
            {
                return;
            }
        }

        panel.baseClipRegion = new Vector4(panel.baseClipRegion.x, panel.baseClipRegion.y, panel.baseClipRegion.z, panel.baseClipRegion.w + UIManager.Instance.screenYOffsetSize - 6f);
        resizedPanelList.Add(panel);
    }

    public static void SetFrameHeight(UISprite frame)
    {
        for (int i = 0; i < resizedFrameList.Count; i++)
        {
            if (resizedFrameList[i] == frame)
            {
                return;
            }
        }

        frame.height += UIManager.Instance.screenYOffsetSize;
        resizedFrameList.Add(frame);
    }

	public static List<UIPanel> resizedPanelList = new List<UIPanel>();
	public static List<UISprite> resizedFrameList = new List<UISprite>();
}
