/*
 * Loads the top 20 entries of "highScoreLeaderboard" from GameSparks each time FaceBookManager
 * reports authorization or activation complete. It turns them into GameSparkUser objects in
 * LeaderBoard and then raises CompleteScoreList. PostScore sends a "postScore" event with the
 * score and only logs the outcome. The FaceBookManager subscriptions are made in Start and removed
 * in OnDestroy.
 */
using System;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;

namespace Assets.Scripts.Server
{
    public class GameSparkManager : Singleton<GameSparkManager>
    {
        /// <summary>
        /// Null until the first fetch starts.
        /// </summary>
        public List<GameSparkUser> LeaderBoard { get; private set; }

        public override void Init()
        {
            base.Init();
        }

        private void Start()
        {
            // Both events run the same refresh, so each one sends a new request.
            Singleton<FaceBookManager>.Instance.CompleteAuthorization += GetCurrentData;
            Singleton<FaceBookManager>.Instance.CompleteActivation += GetCurrentData;
        }

        private void GetCurrentData()
        {
            GetLeaderBoard();
        }

        private void GetLeaderBoard()
        {
            // The list is replaced before the request is sent. Readers see an empty list until the
            // response arrives, and the previous entries are dropped. Each response fills only the
            // list made for its own request.
            var leaderBoard = LeaderBoard = new List<GameSparkUser>();
            new LeaderboardDataRequest()
                .SetLeaderboardShortCode("highScoreLeaderboard")
                .SetEntryCount(20)
                .Send((response) => 
                {
                    foreach (var userInfo in response.Data)
                    {
                        // Id is the player's "FB" external id.
                        var user = new GameSparkUser
                        {
                            Id = userInfo.ExternalIds.GetString("FB"),
                            UserName = userInfo.UserName,
                            Country = userInfo.Country,
                            City = userInfo.City
                        };
                        // Rank and score are nullable. When either is absent its field stays 0.
                        if (userInfo.Rank != null)
                            user.UserRank = (int)userInfo.Rank;
                        var score = userInfo.GetNumberValue("score");
                        if (score != null)
                            user.UserScore = (int)score;
                        leaderBoard.Add(user);
                    }
                    // Raised once per response, including a response whose list is no longer the
                    // one held in LeaderBoard.
                    OnCompleteScoreList();
                });
        }

        public void PostScore(int score)
        {
            new LogEventRequest()
                    .SetEventKey("postScore")
                    .SetEventAttribute("score", score)
                    .Send((response) =>
                    {
                        // Neither outcome raises an event or retries. The result is only written
                        // to the log.
                        if (!response.HasErrors)
                        {
                            Debug.Log("Score Posted Successfully...");
                        }
                        else
                        {
                            Debug.Log("Error Posting Score...");
                        }
                    });
        }

        private void OnDestroy()
        {
            // Checks for a null instance before removing the handlers.
            if (Singleton<FaceBookManager>.Instance != null)
            {
                Singleton<FaceBookManager>.Instance.CompleteAuthorization -= GetCurrentData;
                Singleton<FaceBookManager>.Instance.CompleteActivation -= GetCurrentData;
            }
        }

        public event Action CompleteScoreList;

        private void OnCompleteScoreList()
        {
            Action handler = CompleteScoreList;
            if (handler != null) handler();
        }
    }

    /// <summary>
    /// Plain data row built from one leaderboard entry by GetLeaderBoard.
    /// </summary>
    public class GameSparkUser
    {
        public string UserName { get; set; }
        public int UserScore { get; set; }
        public int UserRank { get; set; }
        public string Country { get; set; }
        public string City { get; set; }
    
        public string Id { get; set; }
    }
}
