/// <summary>
/// Owner of a drop-down list; told which entry was picked.
/// </summary>
public interface iSelectUIItem
{
    void SetSelect(SelectUIItem item);
}
