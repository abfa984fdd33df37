/*
 * Keeps a fixed list of 36 StoreInfo entries, one per eStoreItemID 0 to 35, filters it by store
 * type and saves or restores usage as JSON.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using ClientEnums;

public class StoreData
{
	public List<StoreInfo> itemList = new List<StoreInfo>();

	public StoreData()
	{
		for (int i = 0; i < 36; i++)
		{
			itemList.Add(new StoreInfo((eStoreItemID)i));
		}
	}

	public List<StoreInfo> GetItemList(eStoreType storeType)
	{
		List<StoreInfo> items = new List<StoreInfo>();

		for (int i = 0; i < itemList.Count; i++)
		{
			StoreInfo item = itemList[i];
			if (item.GetStoreType() != storeType) continue;

			items.Add(item);
		}

		return items;
	}

	public string ToJson()
	{
		return JsonWriter.Serialize(itemList);
	}

	public void SetData(string data)
	{
		if (data == string.Empty)
			return;

		// Copies only useTime and purchaseCount, by array position. Saved entries must follow
		// itemList order and must not outnumber it.
		StoreInfo[] newItems = JsonReader.Deserialize<StoreInfo[]>(data);
		for (int i = 0; i < newItems.Length; i++)
		{
			itemList[i].useTime = newItems[i].useTime;
			itemList[i].purchaseCount = newItems[i].purchaseCount;
		}
	}
}
