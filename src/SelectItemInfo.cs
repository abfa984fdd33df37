/*
 * Pairs an item with a selection flag that starts as selected.
 */
using UnityEngine;
using LitJson;
using static Global;
using Pathfinding;
using Server1;
using BackEnd;

public class SelectItemInfo
{
    public ItemInfo item;
    public bool selected = true;
}
