/// <summary>
/// A record of two flags, completed and getReward, that SaveDataClass deserializes as an array from
/// the mission JSON.
/// </summary>
public class MissionInfoClass {
    public bool completed;
    public bool getReward;
}
