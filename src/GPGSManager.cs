/*
 * Connects the game to Google Play Games through Unity's Social API. Init must run first: it
 * activates PlayGamesPlatform so Social calls go to it, then starts sign-in. Each query, report
 * and display method checks Social.localUser.authenticated. While signed out, queries return an
 * empty string and reports do nothing, whereas the achievement and leaderboard screens first ask
 * for sign-in. Two private lookups turn achievement and leaderboard enum values into the ID
 * strings passed to the platform.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;

public class GPGSManager : Singleton<GPGSManager>
{
    public void Init()
    {
        PlayGamesPlatform.Activate();
        DoLogin();
    }

    public void DoLogin()
    {
        // Sign-in is requested only when not already authenticated, so calling this again after a
        // successful sign-in does nothing.
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if(SingletonMono<LoadSceneManager>.Instance.sceneToLoad == Server1.eSCENE.Game)
                {
                }
            });
        }
    }

    public bool IsLogon()
    {
        // GetID returns an empty string when signed out, and the null check covers a null id from
        // the platform, so both cases count as not logged on.
        if (GetID() == null)
            return false;
        if (GetID() == string.Empty)
            return false;

        return true;
    }

    public void DoLogout()
    {
        if (Social.localUser.authenticated == true)
        {
            PlayGamesPlatform.Instance.SignOut();
        }
    }

    public string GetID()
    {
        if (Social.localUser.authenticated == true)
        {
            return Social.localUser.id;
        }
        return string.Empty;
        
    }

    public string GetName()
    {
        if (Social.localUser.authenticated == true)
        {
            return Social.localUser.userName;
        }
        return string.Empty;
    }

    /// <summary>
    /// Enum values without a case fall through to an empty string.
    /// </summary>
    string GetArchivementID(eArchivementType archivementType)
    {
        switch(archivementType)
        {
            case eArchivementType.STAGE_CLEAR_10:
                return "ACHIEVEMENT_STAGE_CLEAR_10_ID";
            case eArchivementType.STAGE_CLEAR_50:
                return "ACHIEVEMENT_STAGE_CLEAR_50_ID";
            case eArchivementType.STAGE_CLEAR_100:
                return "ACHIEVEMENT_STAGE_CLEAR_100_ID";
            case eArchivementType.STAGE_CLEAR_300:
                return "ACHIEVEMENT_STAGE_CLEAR_300_ID";
            case eArchivementType.STAGE_CLEAR_500:
                return "ACHIEVEMENT_STAGE_CLEAR_500_ID";
        }

        return string.Empty;
    }

	public void ReportArchivement(eArchivementType archivementType)
    {
        if (Social.localUser.authenticated == false)
            return;

        // A progress of 100 unlocks the achievement outright; the null callback means the outcome
        // is not examined.
        PlayGamesPlatform.Instance.ReportProgress ( GetArchivementID(archivementType), 100.0f, null);
	}

    string GetLeaderBoardID(eLeaderBoardType leaderBoardType)
    {
        switch (leaderBoardType)
        {
            case eLeaderBoardType.HERO_STAGE_LEVEL:
                return "LEADERBOARD_HERO_STAGE_LEVEL_ID";
        }

        return string.Empty;
    }

    public void ReportScore(eLeaderBoardType leaderBoardType, long score)
    {
        if (Social.localUser.authenticated == false)
            return;      

        // The callback is empty, so the result of the submission is not passed on.
        Social.ReportScore(score, GetLeaderBoardID(leaderBoardType), (bool success) => {});
	}

    public void ShowArchivement()
    {
        if (Social.localUser.authenticated == false)
        {
            // When signed out, the achievements screen opens only inside the sign-in callback, and
            // only if the scene queued to load is the game scene; the callback tests the queued
            // scene, not the success flag.
            Social.localUser.Authenticate((bool success) =>
            {
                if (SingletonMono<LoadSceneManager>.Instance.sceneToLoad == Server1.eSCENE.Game)
                {
                    Social.ShowAchievementsUI();
                }
            });
        }
        else            
        {
            Social.ShowAchievementsUI();
        }
    }

    public void ShowLeaderBoard()
    {
        if (Social.localUser.authenticated == false)
        {
            // Same flow as ShowArchivement: the leaderboard opens after sign-in only when the
            // queued scene is the game scene.
            Social.localUser.Authenticate((bool success) =>
            {
                if (SingletonMono<LoadSceneManager>.Instance.sceneToLoad == Server1.eSCENE.Game)
                {
                    Social.ShowLeaderboardUI();
                }
            });
        }
        else
        {
            Social.ShowLeaderboardUI();
        }
    }
}
