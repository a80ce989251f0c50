/*
 * Sends game and advertising events to Unity Analytics as custom events, and each event carries
 * the same two progress values. Each public method picks a fixed event name, or for level events
 * appends the level number, and asks GetParam for a fresh dictionary to send with it.
 */
using System.Collections.Generic;
using Assets.Scripts.Constants;
using Assets.Scripts.Progress.Levels;
using UnityEngine.Analytics;

public class AnalitycsGooglePlay : Assets.Scripts.Analytics.IAnalytics
{
    public void StartGame()
    {
        Analytics.CustomEvent("Start_Game",GetParam());
    }

    public void StartRules()
    {
        Analytics.CustomEvent("Start_Rules", GetParam());
    }

    public void StartRateIt()
    {
        Analytics.CustomEvent("Start_RateIt", GetParam());
    }

    public void StartYouTube()
    {
        Analytics.CustomEvent("Start_YouTobe", GetParam());
    }

    public void StartFaceBook()
    {
        Analytics.CustomEvent("Start_FB", GetParam());
    }

    public void BannerClick()
    {
        Analytics.CustomEvent("bannerClick",GetParam());
    }

    public void BannerErrorLoad()
    {
        Analytics.CustomEvent("bannerErrorLoad", GetParam());
    }

    public void FreeLevelComplete(int level)
    {
        // The level number is appended with no separator, so level 12 sends an event named
        // Free_Level12, and each level is reported as its own event.
        Analytics.CustomEvent("Free_Level"+level, GetParam());
    }

    public void FreeLevelFail(int level)
    {
        Analytics.CustomEvent("FreeLevelFail" + level, GetParam());
    }
    private  static IDictionary<string, object> GetParam()
        {
            var data = new Dictionary<string, object>();
            // Both values are read when the event fires, so the event records progress as it stood
            // at that moment.
            data.Add("MaxOpenLevel",LevelsStorage.Instance.MaxOpenedLevel);
            data.Add("MaxStartGame", ConstantGame.GetCountStartGame());
          

            return data;

        }
}
