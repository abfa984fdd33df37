/*
 * Plain holder for the title, texts, asset type and amount of a spend question.
 */
using UnityEngine;
using Server1;

public class NeedAssetQuestionInfo
{
    public string title;
    public eAssetType assetType;
    public long amount;
    public string content;
    public string cancel;
    public string ok;
}
