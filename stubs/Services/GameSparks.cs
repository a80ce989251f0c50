// Stand-in for the GameSparks SDK and the game's server behind it, not GameSparks' code.
// A Facebook connect registers the signed-in player, "postScore" stores that player's score, and the
// leaderboard answers the stored scores best first; all kept in GameServer.json in the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameSparks
{
    internal static class GameServer
    {
        internal class Player
        {
            public string Name { get; set; }
            public long? Score { get; set; }
        }

        internal static string CurrentPlayer;

        static GameServer()
        {
            World.ResetHooks += () => CurrentPlayer = null;
        }

        private static string FilePath
        {
            get { return Path.Combine(World.DataPath, "GameServer.json"); }
        }

        internal static Dictionary<string, Player> Load()
        {
            return File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, Player>>(File.ReadAllText(FilePath))
                : new Dictionary<string, Player>();
        }

        internal static void Store(Dictionary<string, Player> players)
        {
            Directory.CreateDirectory(World.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(players));
        }
    }
}

namespace GameSparks.Api.Runtime
{
    public class GSData
    {
        private readonly Dictionary<string, object> _values;

        internal GSData(Dictionary<string, object> values)
        {
            _values = values;
        }

        public string GetString(string key)
        {
            object value;
            return _values.TryGetValue(key, out value) ? value as string : null;
        }

        public long? GetNumberValue(string key)
        {
            object value;
            return _values.TryGetValue(key, out value) ? value as long? : null;
        }
    }
}

namespace GameSparks.Api.Responses
{
    using GameSparks.Api.Runtime;

    public class GSResponse
    {
        public bool HasErrors { get; internal set; }
    }

    public class AuthenticationResponse : GSResponse
    {
        public string UserId { get; internal set; }
    }

    public class LogEventResponse : GSResponse
    {
    }

    public class LeaderboardDataResponse : GSResponse
    {
        public IEnumerable<_LeaderboardData> Data { get; internal set; }

        public class _LeaderboardData
        {
            internal Dictionary<string, object> Values = new Dictionary<string, object>();

            public string UserName { get; internal set; }
            public string Country { get; internal set; }
            public string City { get; internal set; }
            public long? Rank { get; internal set; }
            public GSData ExternalIds { get; internal set; }

            public long? GetNumberValue(string key)
            {
                return new GSData(Values).GetNumberValue(key);
            }
        }
    }
}

namespace GameSparks.Api.Requests
{
    using GameSparks.Api.Responses;
    using GameSparks.Api.Runtime;

    public class FacebookConnectRequest
    {
        private string _token;

        public FacebookConnectRequest SetAccessToken(string accessToken)
        {
            _token = accessToken;
            return this;
        }

        /// <summary>Registers the player signed in with this token; an unknown token is an error.</summary>
        public void Send(Action<AuthenticationResponse> callback)
        {
            // Each Send in this file runs its callback before returning. GameSparks instead
            // answers asynchronously, once the server has replied.
            string user;
            var response = new AuthenticationResponse();
            if (_token == null || !Facebook.Unity.AccessToken.Issued.TryGetValue(_token, out user))
            {
                response.HasErrors = true;
                World.Print("[GameSparks] connect refused: unknown token");
            }
            else
            {
                var parts = user.Split('\n');
                var players = GameServer.Load();
                GameServer.Player player;
                if (!players.TryGetValue(parts[0], out player))
                    players[parts[0]] = player = new GameServer.Player();
                player.Name = parts[1];
                GameServer.Store(players);
                GameServer.CurrentPlayer = parts[0];
                response.UserId = parts[0];
                World.Print("[GameSparks] player " + parts[1] + " (" + parts[0] + ") connected");
            }
            if (callback != null)
                callback(response);
        }
    }

    public class LogEventRequest
    {
        private string _eventKey;
        private readonly Dictionary<string, object> _attributes = new Dictionary<string, object>();

        public LogEventRequest SetEventKey(string eventKey)
        {
            _eventKey = eventKey;
            return this;
        }

        public LogEventRequest SetEventAttribute(string key, long value)
        {
            _attributes[key] = value;
            return this;
        }

        /// <summary>"postScore" stores the connected player's score; anything else is an error.</summary>
        public void Send(Action<LogEventResponse> callback)
        {
            var response = new LogEventResponse();
            var players = GameServer.Load();
            if (_eventKey != "postScore" || !_attributes.ContainsKey("score") || GameServer.CurrentPlayer == null || !players.ContainsKey(GameServer.CurrentPlayer))
            {
                response.HasErrors = true;
                World.Print("[GameSparks] event " + _eventKey + " refused");
            }
            else
            {
                players[GameServer.CurrentPlayer].Score = (long)_attributes["score"];
                GameServer.Store(players);
                World.Print("[GameSparks] " + players[GameServer.CurrentPlayer].Name + " posted score " + _attributes["score"]);
            }
            if (callback != null)
                callback(response);
        }
    }

    public class LeaderboardDataRequest
    {
        private int _entryCount = int.MaxValue;

        /// <summary>
        /// The short code is ignored, so every request reads the one board of stored scores.
        /// GameSparks answers the board that the short code names.
        /// </summary>
        public LeaderboardDataRequest SetLeaderboardShortCode(string shortCode)
        {
            return this;
        }

        public LeaderboardDataRequest SetEntryCount(long entryCount)
        {
            _entryCount = (int)entryCount;
            return this;
        }

        /// <summary>The stored scores, best first, ranked from 1, at most the entry count.</summary>
        public void Send(Action<LeaderboardDataResponse> callback)
        {
            var rows = GameServer.Load().Where(p => p.Value.Score.HasValue)
                .OrderByDescending(p => p.Value.Score.Value).Take(_entryCount)
                .Select((p, i) => new LeaderboardDataResponse._LeaderboardData
                {
                    UserName = p.Value.Name,
                    Rank = i + 1,
                    ExternalIds = new GSData(new Dictionary<string, object> { { "FB", p.Key } }),
                    Values = { { "score", p.Value.Score } }
                }).ToList();
            World.Print("[GameSparks] leaderboard: " + rows.Count + " entries");
            if (callback != null)
                callback(new LeaderboardDataResponse { Data = rows });
        }
    }
}
