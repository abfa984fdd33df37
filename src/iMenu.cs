/// <summary>
/// One page of the bottom main menu, indexed by eMainManu.
/// </summary>
public interface iMenu
{
    void Show(bool reload = false);
    void Hide();
}
