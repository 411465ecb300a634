/*
 * Drives a GameScene through scripted clicks and direct GameCenterManager calls, then checks what
 * sign-in, score upload and achievement reporting leave behind. It looks at the shown text, the
 * log, Social.localUser and the BoardInfo for the saved game mode. Each test seeds its saved
 * values through the GameScene constructor.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Sign-in, the leaderboards and achievements, from the scene where each job starts.</summary>
    public class LeaderboardTests
    {
        /// <summary>
        /// Casts the saved GameModel to an index into boardInfos, so a test that seeds GameModel as
        /// 1 reads the second entry.
        /// </summary>
        static GameCenterManager.BoardInfo Board => GameCenterManager.Instance.boardInfos[(int)GameSave.Instance().GameModel];

        [Fact]
        public void The_rank_button_uploads_a_higher_local_best_and_shows_the_board()
        {
            // The local best of 50 is expected to reach the board for LocalPlayer at rank 1, both
            // in the shown text and in the board entry.
            using var game = new GameScene(("BestOrdnary", 50));
            var shown = game.Run("click btn_Rank");
            Assert.True(Social.localUser.authenticated);
            Assert.Contains("上传分数成功", shown);
            Assert.Contains("Best_Score1: 1. LocalPlayer 50", shown);
            Assert.Equal(50, Board.localScore);
        }

        [Fact]
        public void Leaving_a_game_uploads_its_new_best()
        {
            using var game = new GameScene(("StartBall", 1), ("RateSuccess", "False"), ("GameModel", 1));
            game.LoseAGame();
            game.Run("click btn_ReturnHome");
            Assert.True(GameSave.Instance().Best > 0);
            Assert.Equal(GameSave.Instance().Best, Board.localScore);
            Assert.Equal(1, Board.rank);
        }

        [Fact]
        public void A_board_best_at_or_above_the_local_best_is_taken_on_leaving_a_game()
        {
            using var game = new GameScene(("StartBall", 1), ("RateSuccess", "False"));
            // Reporting 500 first puts a board best above anything one lost game can score. On
            // returning home, the board value rather than the local one should become the best and
            // show in the lobby.
            GameCenterManager.Instance.ReportScore(500, "Best_Score1", ok => Assert.True(ok));
            Assert.Equal(500, Board.localScore);
            game.LoseAGame();
            Assert.InRange(GameSave.Instance().Best, 1, 499);
            game.Run("click btn_ReturnHome");
            Assert.Equal(500, GameSave.Instance().Best);
            Assert.Equal("500", GameScene.Text("Canvas/UI_Lobby/BestScore"));
        }

        [Fact]
        public void Achievement_progress_is_kept_while_signed_in()
        {
            using var game = new GameScene();
            // Progress of 40 is expected to appear in the log once the achievements view opens.
            GameCenterManager.Instance.ReportProgress(40, "FirstBlock");
            GameCenterManager.Instance.ShowAchievementsUI();
            Assert.Contains("FirstBlock: 40", game.Log);
        }
    }
}
