/*
 * Checks game rules against the GameSave, BuildRule, Config_Task and Manager_DailyTask singletons
 * and against the Player and Block objects, mixing scripted scene runs with direct rule calls.
 * Each test builds a GameScene from seeded saved values, then either plays through it or calls
 * methods on objects the scene tracks. Player.wudi and BuildRule.StarNum are static, so the tests
 * that set or read them share that state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules, branches and error paths the jobs rest on, related cases grouped.</summary>
    public class RuleTests
    {
        /// <summary>Runs a button's click through its listeners, shown or hidden.</summary>
        static void Click(string path) => UIManager.Instance.transform.Find(path).GetComponent<Button>().onClick.Invoke();

        [Fact]
        public void Rounds_are_counted_once_and_only_a_round_without_a_record_adds_to_the_no_record_count()
        {
            // A stored best of 1000 means one lost round sets no record. GameCount goes from 5 to
            // 6, NoBreakCount from 3 to 4, and the finish panel shows 1000.
            using (var game = new GameScene(("StartBall", 1), ("RateSuccess", "False"), ("BestOrdnary", 1000), ("GameCount", 5), ("NoBreakCount", 3)))
            {
                game.LoseAGame();
                Assert.Equal((6, 4), (GameSave.Instance().GameCount, GameSave.Instance().NoBreakCount));
                Assert.Equal("1000", GameScene.Text("Canvas/UI_Finish/Best/Text"));
            }
            // A stored best of 5 means the same round sets a record, so NoBreakCount resets to 0
            // while GameCount still rises by one.
            using (var game = new GameScene(("StartBall", 1), ("RateSuccess", "False"), ("BestOrdnary", 5), ("GameCount", 5), ("NoBreakCount", 3)))
            {
                game.LoseAGame();
                Assert.Equal((6, 0), (GameSave.Instance().GameCount, GameSave.Instance().NoBreakCount));
                int score = GameSave.Instance().Score;
                Assert.Equal(score, GameSave.Instance().Best);
                // Right after the loss, the best text is still counting up from the old best, so
                // it lies between 5 and one below the new score.
                Assert.InRange(int.Parse(GameScene.Text("Canvas/UI_Finish/Best/Text")), 5, score - 1);
                game.Run("wait 2");
                Assert.Equal(score.ToString(), GameScene.Text("Canvas/UI_Finish/Best/Text"));
                // Reads the private jump flag by reflection to check that the count has stopped
                // after two seconds.
                var counting = typeof(TextJumpNum).GetField("jump", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.False((bool)counting.GetValue(GameObject.Find("Canvas/UI_Finish/Best/Text").GetComponent<TextJumpNum>()));
            }
        }

        [Fact]
        public void A_hit_takes_one_point_or_while_invincible_all_and_a_break_adds_ten_and_counts_for_the_goal()
        {
            using var game = new GameScene(("GameModel", 1));
            game.Run("click btn_Start");
            var blocks = GameScene.Track<Block>();
            // Traces a block of 2 through two hits. The first returns 1 and leaves value 1 with
            // the collider on. The second returns 11, the last point plus ten for the break,
            // zeroes the value and turns off the collider and the text.
            blocks[0].SetPoint(2);
            Assert.Equal((1, 1, "1"), (blocks[0].HitBlock(game.Player), blocks[0].Value, blocks[0].textMesh.text));
            Assert.True(blocks[0].MyCollider.enabled);
            Assert.Equal((11, 0), (blocks[0].HitBlock(game.Player), blocks[0].Value));
            Assert.False(blocks[0].MyCollider.enabled || blocks[0].textMesh.gameObject.activeSelf);
            // A break is expected to leave the fog colour at full HSV brightness, 1 to three
            // places.
            Color.RGBToHSV(RenderSettings.fogColor, out _, out _, out float brightness);
            Assert.Equal(1, brightness, 3);
            // After one break the block goal reads 1/2, so breaks count toward it.
            Assert.Equal("1/2", GameScene.Text("Canvas/UI_Game/Tasks/TaskBlock/Text"));
            // With wudi set, a block of 7 goes in one hit: 7 plus 10 for the break gives 17.
            Player.wudi = true;
            blocks[1].SetPoint(7);
            Assert.Equal((17, 0), (blocks[1].HitBlock(game.Player), blocks[1].Value));
        }

        [Fact]
        public void Rows_start_full_then_a_full_row_comes_five_to_seven_rows_later_and_every_fifteenth_row_starts_with_a_star()
        {
            // After a row with blocks, a row has one block.
            using var game = new GameScene(("CanBlockOneL0", 100), ("AddBallNum1", 100));
            game.Run("click btn_Start");
            // The opening row is full, with five blocks each worth 1 to 3.
            Assert.All(GameScene.Track<Block>(), b => Assert.InRange(b.Value, 1, 3));
            Assert.Equal(5, GameScene.Track<Block>().Length);
            var root = new GameObject("rows").transform;
            // Builds rows 1 to 15 directly under one parent, each as a list of created objects.
            var rows = Enumerable.Range(1, 15).Select(i => BuildRule.Instance().GetCreateRule(i, root)).ToList();
            var full = rows.Where(r => r.Count == 5).ToList();
            // Pairs each full row's number with the one before it, starting from 0, so the first
            // gap counts too. For example, full rows at 6 and 12 give gaps 6 and 6, both inside 5
            // to 7.
            Assert.All(full.Select(r => rows.IndexOf(r) + 1).Prepend(0).Zip(full.Select(r => rows.IndexOf(r) + 1)), gap => Assert.InRange(gap.Second - gap.First, 5, 7));
            // Gaps of 5 to 7 within 15 rows allow rows 5, 10 and 15 at most, or 7 and 14 at least.
            Assert.InRange(full.Count, 2, 3);
            Assert.All(full, row =>
            {
                // Sorts a full row's values: the lowest must be strictly below the next, and the
                // highest at most 50.
                var points = row.Select(b => ((ABlock)b).Value).OrderBy(v => v).ToList();
                Assert.True(points[0] < points[1] && points[4] <= 50);
            });
            Assert.All(rows.Where(r => r.Count != 5), r => Assert.Single(r));
            Assert.IsType<Star>(rows[14][0]);
            Assert.Equal(1, ((Star)rows[14][0]).Value);
            // While wudi is set, row 30 is expected to start with a Block instead of a Star.
            Player.wudi = true;
            Assert.IsType<Block>(BuildRule.Instance().GetCreateRule(30, root)[0]);
        }

        [Fact]
        public void A_broken_star_raises_the_star_value_to_five_then_by_five()
        {
            using var game = new GameScene(("CanBlockOneL0", 100));
            game.Run("click btn_Start");
            var root = new GameObject("rows").transform;
            for (int i = 1; i <= 2; i++)
            {
                // Rows 15 and 30 each start with a Star. Set to 1, it returns 11 on a hit and sets
                // wudi, which is cleared before the next round.
                var star = (Star)BuildRule.Instance().GetCreateRule(15 * i, root)[0];
                star.SetPoint(1);
                Assert.Equal(11, star.HitBlock(game.Player));
                Assert.True(Player.wudi);
                Player.wudi = false;
            }
            // Two broken stars take StarNum to 5 on the first and then up by five to 10.
            Assert.Equal(10, BuildRule.StarNum);
        }

        [Fact]
        public void Each_goal_handed_out_is_higher_by_its_step_until_the_config_is_reset()
        {
            using var game = new GameScene(("GameModel", 1));
            game.Run("click btn_Start");
            var sugar = Manager_DailyTask.Instance().GetTaskList().Single(t => t is Task_Total_Sugar);
            // A score event leaves the sugar goal at 0/2, so only sugar events count toward it.
            sugar.CompareIEvent(new Event_Total_Score(50));
            Assert.Equal("0/2", GameScene.Text("Canvas/UI_Game/Tasks/TaskSugar/Text"));
            // Meeting the goal of 2 sets wudi, removes this task from the list and shows the next
            // sugar goal of 6.
            sugar.CompareIEvent(new Event_Total_Sugar(2));
            Assert.True(Player.wudi);
            Assert.DoesNotContain(sugar, Manager_DailyTask.Instance().GetTaskList());
            Assert.Equal("0/6", GameScene.Text("Canvas/UI_Game/Tasks/TaskSugar/Text"));
            // Loads a fresh goal of the given type and returns its target, so each call moves that
            // type one step on.
            int Next(IEventType type) => Config_Task.Instance().LoadTask(type).GetEvent().EventValue;
            // Block goals come out 6 and then 10, each 4 above the last.
            Assert.Equal((6, 10), (Next(IEventType.Event_Total_Block), Next(IEventType.Event_Total_Block)));
            Assert.Equal((400, 10), (Next(IEventType.Event_Total_Score), Next(IEventType.Event_Total_Sugar)));
            // After ResetConfig, block goals start again at 2.
            Config_Task.Instance().ResetConfig();
            Assert.Equal(2, Next(IEventType.Event_Total_Block));
        }

        [Fact]
        public void The_snake_is_as_long_as_its_body_and_loses_a_ball_a_hit_until_none_is_left()
        {
            using var game = new GameScene(("RateSuccess", "False"), ("ShareRewardTime", DateTime.Now.AddHours(-3).ToString(CultureInfo.InvariantCulture)));
            var snake = game.Player;
            int Bodies() => GameObject.Find("Player/Body").GetComponentsInChildren<BodyUpdate>().Length;
            // The snake starts with five bodies, and the length stays equal to the body count as
            // it grows.
            Assert.Equal((5, 5), (snake.GetLength(), Bodies()));
            snake.AddLength(2);
            Assert.Equal((7, 7, "7"), (snake.GetLength(), Bodies(), snake.GetComponentInChildren<TextMesh>().text));
            bool lost = false;
            // Replaces OnLose so that a loss only sets a flag.
            snake.OnLose = _ => lost = true;
            for (int i = 0; i < 7; i++)
                snake.DownLength(1);
            // Seven hits take the length from 7 to 0 without a loss. Only the next hit, with no
            // ball left, calls OnLose and hides the snake.
            Assert.Equal((0, 0, false), (snake.GetLength(), Bodies(), lost));
            snake.DownLength(1);
            Assert.True(lost);
            Assert.False(snake.gameObject.activeSelf);
        }

        [Fact]
        public void A_snake_without_balls_that_runs_into_two_blocks_at_once_is_lost_on_the_first_hit_alone()
        {
            // StartBall 0 gives a snake with no balls, so the first block it touches ends the
            // game.
            using var game = new GameScene(("StartBall", 0), ("RateSuccess", "False"));
            game.Run("click btn_Start");
            // Records each block's value before the run, so the test can count afterwards how many
            // blocks changed.
            var before = GameScene.Track<Block>().ToDictionary(b => b, b => b.Value);
            // Steering to x 0.5 runs into two blocks at once, and exactly one of them must have
            // lost a point.
            game.SteerTo(0.5f);
            game.WaitUntil(() => UIManager.Instance.IsOpened("UI_Finish"));
            Assert.Single(before, b => b.Key.Value != b.Value);
        }

        [Fact]
        public void A_revive_after_the_ad_puts_a_new_invincible_snake_where_the_last_one_was_lost()
        {
            using var game = new GameScene(("StartBall", 1), ("RateSuccess", "False"));
            game.Run("click btn_Start");
            // Steering to x -2.1 and waiting for the finish panel loses the game at a known spot.
            game.SteerTo(-2.1f);
            game.WaitUntil(() => UIManager.Instance.IsOpened("UI_Finish"));
            var lostAt = game.Player.transform.position;
            // The revive button is expected to log an interstitial ad, then reopen the game view
            // with one ball and wudi set, at the spot of the loss.
            Click("UI_Finish/Reborn/btn_Reborn");
            Assert.Contains("AndroidSDK: interstitial ad", game.Log);
            Assert.True(UIManager.Instance.IsOpened("UI_Game") && !UIManager.Instance.IsOpened("UI_Finish"));
            Assert.Equal((lostAt, 1), (game.Player.transform.position, game.Player.GetLength()));
            Assert.True(Player.wudi);
            // Half a second later the snake has moved forward in z and kept x at -2.1.
            game.Run("wait 0.5");
            Assert.True(game.Player.transform.position.z > lostAt.z);
            Assert.Equal(-2.1f, game.Player.transform.position.x, 2);
        }

        [Fact]
        public void A_share_that_succeeds_gives_a_longer_snake_next_game_and_one_that_fails_nothing()
        {
            using var game = new GameScene(("StartBall", 1), ("RateSuccess", "False"));
            game.LoseAGame();
            Click("UI_Finish/btn_Share");
            // A failed callback is expected to remove the share camera and save no reward time.
            game.Run("wait 0.2", "send GALRALOR_Share ShareCallBack Fail");
            Assert.False(GameObject.Find("ShareCamera"));
            Assert.False(PlayerPrefs.HasKey("ShareRewardTime"));
            Click("UI_Finish/btn_Share");
            var culture = CultureInfo.CurrentCulture;
            try
            {
                // The reward time is saved under one locale and read under another.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                // The success callback runs under German formatting and the time is read under US
                // formatting. The saved time must therefore parse back to within five seconds of
                // now.
                game.Run("wait 0.2", "send GALRALOR_Share ShareCallBack Success");
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                Assert.True((DateTime.Now - GameSave.Instance().ShareRewardTime).TotalSeconds < 5);
                game.Run("click btn_More");
            }
            finally
            {
                // Restores the culture even when an assertion fails, so later tests format and
                // parse dates as before.
                CultureInfo.CurrentCulture = culture;
            }
            // A game after a successful share starts with the 1 seeded ball plus 5.
            Assert.Equal(1 + 5, game.Player.GetLength());
        }
    }
}
