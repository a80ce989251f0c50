using System;
using System.IO;
using System.Reflection;
using Assets.Scripts;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Progress.Levels;
using Assets.Scripts.Progress.User;
using Assets.Scripts.UI.Managers;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChessGame.Tests
{
    /// <summary>
    /// A fresh world for each test: a new data folder, no objects, and the scripts' static
    /// singletons forgotten, as at a first start of the game.
    /// </summary>
    public abstract class TestWorld : IDisposable
    {
        protected readonly StringWriter Output = new StringWriter();
        protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "chess-tests-" + Guid.NewGuid().ToString("N"));

        protected TestWorld()
        {
            Environment.SetEnvironmentVariable("PLAYER_DATA", DataFolder);
            Environment.SetEnvironmentVariable("PLAYER_ADS_NO_FILL", null);
            Environment.SetEnvironmentVariable("PLAYER_SUPPORT_UNREAD", null);
            Restart();
        }

        /// <summary>Quits the game and forgets everything but the data folder, as a new start of the app.</summary>
        protected void Restart()
        {
            Output.GetStringBuilder().Clear();
            World.Reset();
            World.Out = Output;
            foreach (var type in new[] { typeof(AppSettings), typeof(LevelsStorage), typeof(UserStorage), typeof(Bootstraper), typeof(MatchManager) })
                type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var manager = UIManager.Instance;
            manager.ClearUIElementCollection();
            foreach (var name in new[] { "_darkAlphaObj", "PopupOpened", "PopupClosed" })
                typeof(UIManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, null);
        }

        /// <summary>Runs the player on a script of commands and answers what it printed.</summary>
        protected string Play(string script)
        {
            Player.Program.Run(new StringReader(script), Output);
            return Output.ToString();
        }

        /// <summary>Starts the game and waits for the menu, the update notice of a first start closed.</summary>
        protected string StartAtMenu()
        {
            return Play("wait 4\nclick BtnClose\n");
        }

        /// <summary>More commands in the running game.</summary>
        protected string Then(string script)
        {
            Output.GetStringBuilder().Clear();
            Player.Program.Continue(new StringReader(script), Output);
            return Output.ToString();
        }

        public void Dispose()
        {
            World.Reset();
            Environment.SetEnvironmentVariable("PLAYER_DATA", null);
            if (Directory.Exists(DataFolder))
                Directory.Delete(DataFolder, true);
        }
    }
}
