/// <summary>
/// Callback type that takes one Item and returns nothing.
/// </summary>
public delegate void ItemUpdateEventHandler(Item item);
