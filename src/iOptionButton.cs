/// <summary>
/// Owner of an option button group; told which button was picked.
/// </summary>
public interface iOptionButton
{
    void SetSelect(OptionButton button);
}
