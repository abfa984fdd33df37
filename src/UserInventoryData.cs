/*
 * Holds item and rune inventories as ItemInfo lists and converts them to and from JSON arrays.
 * Loading deserializes saved items, rebuilds each one from the ItemData template with the same
 * itemID and appends it to initItemList. ToJson, however, writes out itemList, so the two lists
 * are filled by separate paths. The rune inventory also sums stat values over its live list.
 */
using JsonFx.Json;
using System.Collections.Generic;
using UnityEngine;

public class UserInventoryData
{
    /// <summary>
    /// This live list is what ToJson serializes and GetItemList returns; SetData never writes to
    /// it.
    /// </summary>
    private List<ItemInfo> itemList = new List<ItemInfo>();

    /// <summary>
    /// Receives the items that SetData rebuilds.
    /// </summary>
    public List<ItemInfo> initItemList = new List<ItemInfo>();

    public UserInventoryData()
    {

    }

    public List<ItemInfo> GetItemList()
    {
        return itemList;
    }

    /// <summary>
    /// Calls SetSaveData on each item before serializing it and joins entries with commas; an empty
    /// list yields [].
    /// </summary>
    public string ToJson()
    {
        string json = "[";

        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetSaveData();
            json += JsonWriter.Serialize(itemList[i]);

            if (i < itemList.Count - 1)
                json += ",";
        }

        json += "]";

        return json;
    }

    /// <summary>
    /// An empty string means no saved items. Each call appends without clearing, so loading twice
    /// duplicates entries in initItemList.
    /// </summary>
    public void SetData(string data)
    {
        if (data == string.Empty)
            return;

        var temp = JsonReader.Deserialize<ItemInfo[]>(data);

        foreach (var item in temp)
        {
            item.LoadSaveData();

            ItemInfo it = Singleton<ItemData>.Instance.GetItem(item.itemID);
            it.InitItemInfo(item);

            initItemList.Add(it);
        }
    }
}

public class UserRuneInventoryData
{
    private List<ItemInfo> itemList = new List<ItemInfo>();

    public List<ItemInfo> initItemList = new List<ItemInfo>();

    public UserRuneInventoryData()
    {

    }

    /// <summary>
    /// Returns the live list by default, or the loaded list when getInitList is true.
    /// </summary>
    public List<ItemInfo> GetItemList(bool getInitList = false)
    {
        if (!getInitList)
            return itemList;

        return initItemList;
    }

    public string ToJson()
    {
        string json = "[";

        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetSaveData();
            json += JsonWriter.Serialize(itemList[i]);

            if (i < itemList.Count - 1)
                json += ",";
        }

        json += "]";

        return json;
    }

    public void SetData(string data)
    {
        if (data == string.Empty)
            return;

        var temp = JsonReader.Deserialize<ItemInfo[]>(data);

        foreach (var item in temp)
        {
            item.LoadSaveData();

            ItemInfo it = Singleton<ItemData>.Instance.GetItem(item.itemID);
            it.InitItemInfo(item);

            initItemList.Add(it);
        }
    }

    /// <summary>
    /// Adds each rune's contribution and skips null slots; an empty list gives 0.
    /// </summary>
    public long GetStatLongValue(Server1.eStatType statType)
    {
        long value = 0;

        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            if (item == null)
                continue;

            value += item.GetStatLongValue(statType);
        }

        return value;
    }

    /// <summary>
    /// The float counterpart of GetStatLongValue, with the same skipping of null slots.
    /// </summary>
    public float GetStatFloatValue(Server1.eStatType statType)
    {
        float value = 0;

        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo item = itemList[i];

            if (item == null)
                continue;

            value += item.GetStatFloatValue(statType);
        }

        return value;
    }
}
