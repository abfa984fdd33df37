/// <summary>
/// Persistent receiver object named "MsgManager" (made by Instance) for messages sent to the game
/// by name.
/// </summary>
public class MsgManager : SingletonMono<MsgManager>
{
    /// <summary>
    /// Reaching Instance has made the object; nothing else needs setting up.
    /// </summary>
    public void Init()
    {
    }
}
