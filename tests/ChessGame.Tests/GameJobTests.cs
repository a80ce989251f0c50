/*
 * Runs whole user journeys through the scripted world. Play starts the app from launch, while
 * StartAtMenu and Then continue from the menu. Each script of waits, clicks, drags and keys
 * returns a printed log that the asserts search. Saved state is seeded through PlayerPrefs and
 * environment variables before a launch, and Restart keeps saved data, so tests can check what
 * survives a relaunch. Asserts mix the log text with direct reads of the singletons: MatchManager,
 * LevelsStorage, UserStorage, AppSettings and the pool.
 */
using System.Linq;
using Assets.scripts.Constants;
using Assets.Scripts.Game;
using Assets.Scripts.Game.GameObject;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Game.Managers;
using Assets.Scripts.Progress.Levels;
using Assets.Scripts.Progress.User;
using Assets.Scripts.Navigation.Scenes.Game;
using Assets.Scripts.Rules;
using Assets.Scripts.UI.Managers;
using GameSparks;
using UnityEngine;
using Xunit;

namespace ChessGame.Tests
{
    /// <summary>The jobs of the game, each run from the player as a user would.</summary>
    public class GameJobTests : TestWorld
    {
        /// <summary>
        /// Marks each given level file as won, with 10 points and 3 stars under its own keys. It
        /// saves at once so the next launch reads them, and tests call it before opening a later
        /// level.
        /// </summary>
        private static void SeedWonLevels(params int[] levelFiles)
        {
            foreach (var file in levelFiles)
            {
                PlayerPrefs.SetInt("lt_points_" + file, 10);
                PlayerPrefs.SetInt("lt_stars_" + file, 3);
            }
            PlayerPrefs.Save();
        }

        [Fact]
        public void Start_InstallsTheServices_AndOpensTheMenuAfterTheSplash()
        {
            // The log is cut at the last show command. The part before it must still be at the
            // splash and the part after at the menu, and no exception may be raised anywhere.
            var output = Play("wait 2\nshow\nwait 2\nshow\n");
            var atSplash = output.Substring(0, output.LastIndexOf("> show"));
            Assert.Contains("scene: Splash", atSplash);
            Assert.Contains("[Helpshift] installed", output);
            Assert.Contains("[Facebook] initialised", output);
            Assert.Contains("[Appodeal] shows a banner", output);
            Assert.Contains("scene: Menu", output.Substring(output.LastIndexOf("> show")));
            Assert.Contains("popups: PopupInfoUpdate", output);
            Assert.Empty(World.Exceptions);
        }

        [Fact]
        public void MenuLinks_DoWhatTheirScriptsSay_WithTheirAnalytics()
        {
            // The unread count must be set before the menu starts.
            System.Environment.SetEnvironmentVariable("PLAYER_SUPPORT_UNREAD", "2");
            StartAtMenu();
            // The first FaceBook click signs in and the second opens the page, and RulesBtn
            // changes scene only after a wait.
            var output = Then("show\nclick YouTobe\nclick GooglePlay\nclick Support\nshow\nclick FaceBook\nclick FaceBook\nclick RulesBtn\nwait 1\n");
            Assert.Contains("labelNotyfi: \"2\"", output);
            // Splitting on the name and subtracting one counts its occurrences. The badge shows in
            // the first show only, because the second comes after Support opened the conversation.
            Assert.Equal(1, output.Split("labelNotyfi").Length - 1);
            Assert.Contains("[Analytics] Start_YouTobe {MaxOpenLevel=0, MaxStartGame=0}", output);
            Assert.Contains("[Helpshift] opens FAQ 13", output);
            Assert.Contains("[Analytics] Start_RateIt", output);
            Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.chessgame", output);
            Assert.Contains("[Helpshift] opens the conversation", output);
            Assert.Contains("[Facebook] signed in as Player (1001)", output);
            Assert.Contains("OpenURL https://www.facebook.com/examplechessgame", output);
            Assert.Contains("[Analytics] Start_Rules", output);
            Assert.Equal("Rules", World.CurrentScene);
        }

        [Fact]
        public void Statistics_AskForTheLogIn_WhenSignedOut()
        {
            StartAtMenu();
            // While signed out, StatsBtn opens a log-in popup instead of the scene. Its button
            // signs in and connects to the game server, and the second tap reaches Stats.
            var output = Then("click StatsBtn\nshow\nclick _btnFaceBook\nclick StatsBtn\nwait 1\n");
            Assert.Contains("popups: FreeGame", output);
            Assert.Contains("\"To use the statistics you need to log in to FaceBook\"", output);
            Assert.Contains("[GameSparks] player Player (1001) connected", output);
            Assert.Equal("Stats", World.CurrentScene);
        }

        [Fact]
        public void Settings_KeepOnePromotionPiece_AndApplyTheSoundOnClose()
        {
            StartAtMenu();
            // Ticking Bishop after Knight leaves only Bishop checked. The music toggle reaches
            // AudioManager and the UI volume only once the popup closes.
            var output = Then("click Settings\nclick Knight\nclick Bishop\nclick ChMusic\nshow\nclick BtnClose\n");
            Assert.Contains("Knight: toggle [ ]", output);
            Assert.Contains("Bishop: toggle [x]", output);
            Assert.Contains("Queen: toggle [ ]", output);
            Assert.Equal(GameRulesType.Bishop, AppSettings.Instance.GameRulesType);
            Assert.False(AppSettings.Instance.IsSoundsOn);
            Assert.False(AudioManager.Instance.IsSoundOn);
            Assert.Equal(0f, NGUITools.soundVolume);

            // Once the player is signed in, the settings popup hides its own FaceBook button.
            Then("click FaceBook\nclick Settings\n");
            Assert.False(UIManager.Instance.GetTopPopup().transform.Find("FaceBook").gameObject.activeSelf);
        }

        [Fact]
        public void UpdateNotice_ShowsOncePerAppVersion()
        {
            // Restart keeps saved data, so a second launch of the same version opens no notice.
            Assert.Contains("popups: PopupInfoUpdate", Play("wait 4\nshow\n"));
            Restart();
            Assert.Contains("popups: none", Play("wait 4\nshow\n"));
        }

        [Fact]
        public void PuzzleList_ShowsEachTabsRows_AndRemembersTheTab()
        {
            StartAtMenu();
            // On the Free tab the first row is playable and the next is locked. Tapping the locked
            // lt_6 opens no preview, and the chosen tab is saved as page 1.
            var output = Then("click RiddlesBtn\nwait 1\nclick Free\nshow\nclick lt_6\nshow\n");
            Assert.Contains("FreeProgress: \"0/8\"", output);
            Assert.Contains("HystoryProgress: \"0/5\"", output);
            Assert.Contains("_title: \"Back Rank\"", output);
            Assert.Contains("lt_5: button enabled\n  _titleButton: \"Play\"", output);
            Assert.Contains("lt_6: button disabled\n  _titleButton: \"Close\"", output);
            Assert.DoesNotContain("_title: \"Legall's Mate\"", output);
            Assert.Contains("popups: none", output.Substring(output.LastIndexOf("> show")));
            Assert.Equal(1, PlayerPrefs.GetInt("CountPage"));

            // Dragging the Other tab's list brings up the down arrow.
            output = Then("click Other\ndrag ScrollView 0 300\nshow\n");
            Assert.Contains("ArrowDown: sprite [arrow_down]", output);
        }

        [Fact]
        public void Preview_ShowsTheLevel_CloseClearsIt_PlayOpensTheGame()
        {
            StartAtMenu();
            // History previews show the players but no star limits.
            var output = Then("click RiddlesBtn\nwait 1\nclick History\nclick lt_0\nshow\n");
            Assert.Contains("_title: \"History Game\"", output);
            Assert.Contains("_nameLevel: \"Legall's Mate\"", output);
            Assert.Contains("_players: \"Legall de Kermeur - Saint Brie, Paris 1750\"", output);
            Assert.Contains("_level: sprite [w-rook]", output);
            Assert.DoesNotContain("LabelStar", output);

            // Closing the preview clears the current play level, so Play needs a fresh tap on a
            // row.
            Then("click BtnClose\n");
            Assert.Null(LevelManager.Instance.GetCurrentPlayLevel());

            // Play opens the Game scene with the level's title and its position printed rank by
            // rank.
            output = Then("click lt_0\nclick BtnPlay\nwait 1\nshow\n");
            Assert.Equal("Game", World.CurrentScene);
            Assert.Contains("Title: \"Legall's Mate\"", output);
            Assert.Contains("8 rn.qkbnr", output);
        }

        [Fact]
        public void Level_PlayedToMate_IsWon_SavedAndOpensTheNextLevel()
        {
            StartAtMenu();
            // Bc4xf7+ checks, the computer answers Ke8-e7, and C3 to D5 wins. The win is worth 15
            // points and 3 stars and adds 18 to the user's moves.
            var output = Then("click RiddlesBtn\nwait 1\nclick lt_0\nclick BtnPlay\nwait 1\nclick C4\nclick F7\nwait 1\nshow\nclick C3\nclick D5\nwait 2\nshow\n");
            Assert.Contains("Labelmove: \"Bc4xf7+\"", output);
            Assert.Contains("Labelmove: \"Ke8-e7\"", output);
            Assert.Contains("text: \"Check\"", output);
            Assert.Contains("[Analytics] Free_Level1 {MaxOpenLevel=1, MaxStartGame=1}", output);
            Assert.Contains("popups: PopupWinLose", output);
            Assert.Contains("_title: \"You Win\"", output);
            Assert.Contains("_score: \"15\"", output);
            Assert.Equal(15, LevelsStorage.Instance.LevelsProgress[0].Score);
            Assert.Equal(3, LevelsStorage.Instance.LevelsProgress[0].Stars);

            Assert.Equal(UserStorage.StartMoves + 18, UserStorage.Instance.Moves);
            // After the game the 12 board objects are back in the pool and the object storage is
            // empty.
            Assert.Equal(12, PoolManager.Instance.GetStorageOfInstances().Count);
            Assert.Equal(0, ((ObjectsStorage<BaseGameObject>)ObjectsStorage<BaseGameObject>.Instance).GetCount());

            // Closing the win returns to the list with no rewarded video, opens the next history
            // level and counts one of five as done.
            output = Then("click BtnClose\nwait 1\nshow\n");
            Assert.Equal("Riddles", World.CurrentScene);
            Assert.DoesNotContain("rewarded video", output);
            Assert.Contains("lt_1: button enabled\n  _titleButton: \"Play\"", output);
            Assert.Contains("HystoryProgress: \"1/5\"", output);

            // The moves balance is read back from storage after a relaunch.
            Restart();
            UserStorage.Instance.Initialize();
            Assert.Equal(UserStorage.StartMoves + 18, UserStorage.Instance.Moves);
        }

        [Fact]
        public void Game_OpenedWithoutALevel_PlaysTheFirstLevel()
        {
            StartAtMenu();
            // Navigating with no level falls back to the first level, which the same taps win.
            NavigationService.Navigate(new GameNavigationArgs());
            var output = Then("wait 1\nshow\nclick C4\nclick F7\nwait 1\nclick C3\nclick D5\nwait 2\nshow\n");
            Assert.Contains("Title: \"Legall's Mate\"", output);
            Assert.Contains("_title: \"You Win\"", output);
        }

        [Fact]
        public void Level_LostToTheComputer_SavesNoProgress_AndShowsTheVideoAfterMoreThanThreeStarts()
        {
            // With the start count preset to 3, this launch is past the third start, so the
            // rewarded video plays when the lost level closes.
            SeedWonLevels(1, 2, 3);
            PlayerPrefs.SetInt("StartCount", 3);
            StartAtMenu();
            var output = Then("click RiddlesBtn\nwait 1\nclick lt_3\nclick BtnPlay\nwait 1\nclick B2\nclick B3\nwait 3\nshow\n");
            // The computer mates at once, read straight from the move labels in the scene. The
            // loss saves no score, and its analytics name carries 4 for level 3.
            Assert.Equal(new[] { "b2-b3", "Qe5-a1#" }, World.All.Where(o => o.name == "Labelmove").Select(o => o.GetComponent<UILabel>().text));
            Assert.Contains("_title: \"You Lose\"", output);
            output += Then("click BtnClose\nwait 1\n");
            Assert.Contains("[Analytics] FreeLevelFail4", output);
            Assert.Equal(0, LevelsStorage.Instance.LevelsProgress[3].Score);
            Assert.Contains("[Appodeal] shows a rewarded video", output);
        }

        [Fact]
        public void TakeBack_RestoresThePositionAndTheMoveList_OnceAGame()
        {
            SeedWonLevels(1, 2, 3);
            StartAtMenu();
            // One player move and the computer's reply make two. BtnReStep undoes both, resets the
            // counter, removes every move label and then hides itself, so a game allows one
            // take-back.
            Then("click RiddlesBtn\nwait 1\nclick lt_3\nclick BtnPlay\nwait 1\nclick A2\nclick A3\nwait 1\n");
            Assert.Equal(2, MatchManager.Instance.CountMove);
            var output = Then("click BtnReStep\nshow\n");
            Assert.Contains("2 PPPB.PPP", output);
            Assert.Contains("4 ....n...", output);
            Assert.Contains("LabelMove: \"0\"", output);
            Assert.DoesNotContain("Labelmove:", output);
            Assert.DoesNotContain("BtnReStep:", output);
        }

        [Fact]
        public void InGame_InfoSettingsRotationAndCamera()
        {
            StartAtMenu();
            Then("click RiddlesBtn\nwait 1\nclick lt_0\nclick BtnPlay\nwait 1\n");
            // While settings are open the camera is off and the squares cannot be tapped, so no
            // player move is made.
            var output = Then("click BtnInfo\nshow\nclick BtnClose\nclick BtnSettings\nclick C4\nclick F7\nshow\n");
            Assert.Contains("popups: InfoMath", output);
            Assert.Contains("_description: \"Black has just taken the queen. White to move and mate in 2.\"", output);
            Assert.Contains("camera: perspective, off", output);
            Assert.Contains("nothing to tap named C4", output);
            Assert.Equal(0, MatchManager.Instance.PlayerMove);

            // A horizontal drag turns the camera by 45 degrees. After BtnRotation, a drag and
            // BtnHint, the camera reports top view.
            output = Then("click BtnClose\ndrag ges 200 0\nshow\nclick BtnRotation\ndrag ges 200 0\nclick BtnHint\nshow\n");
            Assert.Contains("camera: perspective, on, facing 45 degrees", output);
            Assert.Contains("IconRotation: sprite [solution-arrow-red-9.{0,0,52,71}]", output);
            Assert.Contains("camera: top view, on", output);
        }

        [Fact]
        public void Rules_BrowseWithButtonsAndSwipes_HidingTheButtonsAtTheEnds()
        {
            StartAtMenu();
            // Swipes and BtnNext move the same page index, and the page dot and that page's
            // RulesBoard object follow it.
            var output = Then("click RulesBtn\nwait 1\nclick BtnNext\ndrag SwipeManager 300 0\nshow\n");
            Assert.Contains("_PieceTitle: \"Rook\"", output);
            Assert.Contains("_PieceSprite: sprite [w-rook]", output);
            Assert.Contains("2: sprite [page-active]", output);
            Assert.True(World.All.Single(o => o.name == "RulesBoard2").activeSelf);

            // At King, the last page, BtnNext stays enabled with its sprite hidden. A drag of -300
            // steps back one page to Queen at position 4.
            output = Then("click BtnNext\nclick BtnNext\nclick BtnNext\nclick BtnNext\nshow\n");
            Assert.Contains("_PieceTitle: \"King\"", output);
            Assert.Contains("BtnNext: button enabled, sprite hidden", output);
            output = Then("drag SwipeManager -300 0\nshow\n");
            Assert.Contains("_PieceTitle: \"Queen\"", output);
            Assert.Equal(4, RulesManager.Instance.GetCurrentPosition());

            // After reopening, a single BtnNext again leaves its sprite hidden.
            output = Then("click BtnClose\nwait 1\nclick RulesBtn\nwait 1\nclick BtnNext\nshow\n");
            Assert.Contains("BtnNext: button enabled, sprite hidden", output);
        }

        [Fact]
        public void Leaderboard_ListsThePostedScore_WithAvatars_AndInvitesFriends()
        {
            // The seeded 10 points become the posted score once the player has signed in and the
            // app restarts.
            SeedWonLevels(1);
            StartAtMenu();
            Then("click FaceBook\n");
            Restart();
            StartAtMenu();
            var output = Then("click StatsBtn\nclick _btnFaceBook\nclick StatsBtn\nwait 1\nshow\nclick BtnInvite\n");
            // Replace strips the indent, so the name and score must be consecutive unindented
            // lines.
            Assert.Contains("Username: \"Player\"\n  UserScore: \"10\"".Replace("\n  ", "\n"), output);
            Assert.Contains("avatar: texture [https://graph.facebook.com/1001/picture?type=square&width=200&height=200]", output);
            Assert.Contains("[Facebook] would send the request \"Invite your friend to join you\"", output);

            // Eight stored players with scores 1 to 8 make the list outgrow its view. The player's
            // own avatar then comes from a cached file under the data folder.
            Restart();
            var players = GameServer.Load();
            for (var i = 1; i <= 8; i++)
                players["90" + i] = new GameServer.Player { Name = "Friend" + i, Score = i };
            GameServer.Store(players);
            StartAtMenu();
            output = Then("click StatsBtn\nclick _btnFaceBook\nclick StatsBtn\nwait 1\nshow\n");
            Assert.Contains("avatar: texture [file://" + DataFolder + "/Library/Cashes/Cache/Avatars/1001.png]", output);
            Assert.Contains("ArrowDown: sprite [arrow_down]", output);
        }

        [Fact]
        public void BackKey_ClosesTheTopPopup_ElseRunsTheScenesBack()
        {
            // At the menu with no popup, Escape neither quits nor changes scene. With Settings
            // open it closes the popup, and on the puzzle list it returns to the menu.
            var output = Play("wait 4\nkey Escape\nshow\nclick Settings\nkey Escape\nshow\nclick RiddlesBtn\nwait 1\nkey Escape\nwait 1\n");
            Assert.Contains("popups: none", output);
            Assert.DoesNotContain("popups: PopupSettings", output);
            Assert.False(UIManager.Instance.HaveUIElements());
            Assert.Equal("Menu", World.CurrentScene);
            Assert.DoesNotContain("[Application] Quit", output);
        }

        [Fact]
        public void Banner_TapIsCountedAndTheDayKept_FailureIsCounted()
        {
            StartAtMenu();
            // A banner tap is logged and today's day of the month is kept in the settings.
            var output = Then("click AppodealBanner\n");
            Assert.Contains("[Analytics] bannerClick", output);
            Assert.Equal(System.DateTime.Today.Day, AppSettings.Instance.DayOfClickAd);

            // The variable is set before Restart so the next launch sees no ad fill. It then logs
            // the load error and shows no banner.
            System.Environment.SetEnvironmentVariable("PLAYER_ADS_NO_FILL", "1");
            Restart();
            output = Play("wait 4\n");
            Assert.Contains("[Analytics] bannerErrorLoad", output);
            Assert.DoesNotContain("[Appodeal] shows a banner", output);
        }
    }
}
