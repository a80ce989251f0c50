/*
 * Builds HUD pieces alone in the test world and drives them directly, with no scene or match.
 * BuildHud makes a HudController and adds the components its fields are read through. Init on a
 * level target then updates that HUD's energy, avatar and moves. The timer and bar tests each
 * build their own single object.
 */
using Assets.Scripts.Game.LevelData;
using Assets.Scripts.Game.LevelTarget;
using Assets.Scripts.Game.UI.HudElements;
using Assets.Scripts.Game.UI.HudElements.LevelTargetBars;
using Player;
using UnityEngine;
using Xunit;

namespace ChessGame.Tests
{
    /// <summary>The HUD parts no scene uses yet: timer, bars and the level target's limits.</summary>
    public class HudTests : TestWorld
    {
        /// <summary>
        /// Sets only the restriction to moves, so the HUD keeps its timer hidden.
        /// </summary>
        private class MovesTarget : BaseLevelTarget
        {
            public MovesTarget()
            {
                LevelRestriction = LevelRestrictionEnum.Moves;
            }
        }

        private static HudController BuildHud()
        {
            HudController hud = null;
            World.Build(() =>
            {
                // Fill supplies the serialized fields, and the lines after it add the UI
                // components those objects need; one star sprite is enough.
                hud = Build.Fill(Build.Node("Hud").AddComponent<HudController>());
                Build.Set(hud, "_stars", new[] { Build.Child<UISprite>("Star", hud.gameObject) });
                Build.Get<UIButton>(hud, "_pauseButton").gameObject.AddComponent<UIEventRaiser>();
                Build.Get<EnergyBar>(hud, "_energyBar").gameObject.AddComponent<UISlider>();
                Build.Child<UILabel>("Label", Build.Get<EnergyBar>(hud, "_energyBar").gameObject);
                foreach (var name in new[] { "_damage", "_currentScores", "_moves" })
                    Build.Get<LabelElement>(hud, name).gameObject.AddComponent<UILabel>();
            });
            return hud;
        }

        [Fact]
        public void LevelTarget_SpendsMovesDownToZero_ThenFailsOnMoves_AndRestores()
        {
            var hud = BuildHud();
            var target = new MovesTarget { Moves = 1, PlayerEnergy = 5 };
            target.Init(new LevelData { LevelNumber = 3 });
            Assert.Equal("5/5", Build.Get<EnergyBar>(hud, "_energyBar").GetComponentInChildren<UILabel>().text);
            Assert.Equal("hud_ai_avatar_3", Build.Get<UISprite>(hud, "_aiAvatar").spriteName);
            Assert.False(hud.transform.Find("_timerContent").gameObject.activeSelf);

            // Starting from one move, two updates end at zero, not minus one, which fails the
            // level on moves. Restoring 3 clears the failure, and a decrease of 9 stops at zero.
            target.UpdateMoves();
            target.UpdateMoves();
            Assert.Equal(0, target.Moves);
            Assert.Equal("0", Build.Get<LabelElement>(hud, "_moves").GetComponent<UILabel>().text);
            Assert.True(target.IsFail());
            Assert.Equal(LevelFailEnum.Moves, target.GetFailType());
            target.RestoreRunOutLimit(3);
            Assert.Equal(3, target.Moves);
            Assert.Equal(LevelFailEnum.None, target.GetFailType());
            target.IncreaseMoves(-9);
            Assert.Equal(0, target.Moves);
        }

        [Fact]
        public void Timer_TicksAndRunsOut()
        {
            HudTimer timer = null;
            World.Build(() => timer = Build.Fill(Build.Node("Timer").AddComponent<HudTimer>()));
            var ticks = 0;
            var timeOut = false;
            timer.OnTick += () => ticks++;
            timer.OnTimeOut += () => timeOut = true;
            // 65 seconds shows as 1 minute and 5 seconds, unpadded. 40 frames of 0.1 s make 4 s
            // and so 4 ticks, and a paused timer ignores a 5 s frame.
            timer.Init(65);
            Assert.Equal("1 : 5", Build.Get<UILabel>(timer, "_timeView").text);
            timer.Launch();
            for (var i = 0; i < 40; i++)
                World.Frame(0.1f);
            Assert.Equal(4, ticks);
            timer.Pause();
            World.Frame(5f);
            Assert.Equal(4, ticks);
            timer.Resume();
            // Re-initialising to 1 s lets a single 1 s frame run the timer out.
            timer.Init(1);
            World.Frame(1f);
            Assert.True(timeOut);
            Assert.True(timer.TimeIsOver());
        }

        [Fact]
        public void Bars_ShowProgressTextAndSlider()
        {
            FillBarLevelTargetBar bar = null;
            World.Build(() =>
            {
                var go = Build.Node("Bar");
                go.AddComponent<UISlider>();
                bar = Build.Fill(go.AddComponent<FillBarLevelTargetBar>());
            });
            // The counter shows the first value, while the text and slider show 3 of 4, which is
            // 75% and 0.75.
            bar.UpdateProgressBarView(2, 3, 4);
            Assert.Equal("75%", Build.Get<UILabel>(bar, "_progress").text);
            Assert.Equal("2", Build.Get<UILabel>(bar, "_counter").text);
            Assert.Equal(0.75f, bar.GetComponent<UISlider>().value);
        }
    }
}
