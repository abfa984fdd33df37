/*
 * Fetches the per-type PvP ranking rewards from the server at construction and stores the reply in
 * the inherited rankingList.
 */
using JsonFx.Json;
using Server1;
using UnityEngine;

public class PvPRewardInfo : PvPRewardInfoClass, iWWWResult
{
    bool request = false;

    public PvPRewardInfo()
    {
        // rankingList keeps its base-class value until OnResult receives a successful reply.
        SingletonMono<WWWManager>.Instance.CallServerAPI(this, eServerAPIType.GetPvPRewardInfo);
    }

    public PvPRewardRanking GetRankingList(ePvPType pvpType)
    {
        // Uses the same position scheme as PvPInfo, type value minus one, so Normal has no ranking
        // entry.
        return rankingList[(int)pvpType - 1];
    }

    public void OnResult(eServerAPIType apiType, eServerResult result, object data)
    {
        if (apiType == eServerAPIType.GetPvPRewardInfo)
        {
            if (result == eServerResult.Success)
            {
                PvPRewardInfoClass info = (PvPRewardInfoClass)data;
                rankingList = info.rankingList;
            }
            else
            {
                SingletonMono_Destroyable<SystemPopupManager>.Instance.Show(eSystemPopupType.RetryConnectToServer, string.Empty, string.Empty, string.Empty);
            }

            request = false;
        }
    }
}
