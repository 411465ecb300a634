/*
 * Runs one xUnit fact per game feature against a fresh GameScene, which starts the game with the
 * given PlayerPrefs already saved and drives it with text commands such as click, drag, wait,
 * pause, key, screen and send. Each fact builds and disposes its own scene through using.
 * Assertions read the live scene back: texts and sprite names found by hierarchy path, audio mixer
 * parameters, PlayerPrefs, the player's transform and length, the track's rows, and what the
 * commands printed to the console.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using Xunit;

namespace Game.Tests
{
    /// <summary>One short test a job (shared/JOBS.md), from the start, with the start's commands.</summary>
    public class JobTests
    {
        /// <summary>
        /// Names the sprite on the Image of the button at that hierarchy path; the facts compare
        /// these names to tell which state a toggle button shows.
        /// </summary>
        static string Icon(string button) => GameObject.Find(button).GetComponent<Image>().sprite.name;

        /// <summary>
        /// Reads an exposed parameter of the scene's audio mixer by name, through GetFloat's out
        /// value.
        /// </summary>
        static float Mixer(string parameter)
        {
            Scene.Mixer.GetFloat(parameter, out float value);
            return value;
        }

        /// <summary>
        /// Lists each floor texture name once, from every renderer under Scene/Down, so a
        /// single-element result means the whole floor uses one texture.
        /// </summary>
        static string[] Floors() => GameObject.Find("Scene/Down").GetComponentsInChildren<MeshRenderer>().Select(r => r.material.mainTexture.name).Distinct().ToArray();

        [Fact]
        public void Launch_shows_the_lobby_of_the_saved_mode_and_a_frozen_snake()
        {
            // With GameModel 1 saved, the lobby is expected to show the BestCrazy and ScoreCrazy
            // values rather than the other mode's.
            using var game = new GameScene(("GameModel", 1), ("BestCrazy", 42), ("ScoreCrazy", 7), ("ShareRewardTime", DateTime.Now.ToString(CultureInfo.InvariantCulture)));
            game.Run("wait 1");
            Assert.True(UIManager.Instance.IsOpened("UI_Lobby"));
            Assert.Equal("42", GameScene.Text("Canvas/UI_Lobby/BestScore"));
            Assert.Equal("7", GameScene.Text("Canvas/UI_Lobby/NowScore"));
            Assert.Equal(5 + 5 + 5, game.Player.GetLength());
            // The snake has not moved: z stays 0 after a second in the lobby, which is what frozen
            // means here.
            Assert.Equal(0, game.Player.transform.position.z);
            // Every block stands at the same z, 72, so the lobby track starts with its blocks in a
            // single row.
            Assert.Equal(new[] { 72f }, GameScene.Track<Block>().Select(b => b.transform.position.z).Distinct());
        }

        [Fact]
        public void Mode_switch_is_saved_and_shows_that_modes_scores_colour_and_floor()
        {
            using var game = new GameScene(("BestCrazy", 42), ("BestOrdnary", 9));
            // From the default mode, one click on btn_Model switches to mode 1 and writes it to
            // PlayerPrefs with no further frame run.
            game.Run("wait 0.2", "click btn_Model");
            Assert.Equal(1, PlayerPrefs.GetInt("GameModel"));
            Assert.Equal("Common_Crazy", Icon("Canvas/UI_Lobby/btn_Model"));
            Assert.Equal("42", GameScene.Text("Canvas/UI_Lobby/BestScore"));
            Assert.Equal(Color.HSVToRGB(40 / 360f, 0.96f, 0.67f), game.Player.transform.GetChild(1).GetComponent<MeshRenderer>().material.color);
            Assert.Equal(new[] { "CrazyFloor" }, Floors());
            // A second click goes back to the other mode, whose saved best of 9 and default floor
            // then show.
            game.Run("click btn_Model");
            Assert.Equal("9", GameScene.Text("Canvas/UI_Lobby/BestScore"));
            Assert.Equal(new[] { "DefaultFloor" }, Floors());
        }

        [Fact]
        public void Music_and_effects_switch_off_and_on()
        {
            using var game = new GameScene();
            game.Run("click btn_Setting", "wait 1", "click btn_Music", "click btn_SFX");
            // The switches are stored as strings in PlayerPrefs, False while off.
            Assert.Equal(("False", "False"), (PlayerPrefs.GetString("Sound_Music_Volume"), PlayerPrefs.GetString("Sound_SFX_Volume")));
            Assert.Equal(("Common_JingYin", "Common_YinXiaoGuanBi"), (Icon("Canvas/UI_Lobby/Setting/btn_Music"), Icon("Canvas/UI_Lobby/Setting/btn_SFX")));
            // Both mixer parameters drop to -80 while off and return to 0 once switched back on.
            Assert.Equal((-80f, -80f), (Mixer("MusicVolume"), Mixer("SFXVolume")));
            game.Run("click btn_Music", "click btn_SFX");
            Assert.Equal(("Common_ShengYin", "Common_YinXiao"), (Icon("Canvas/UI_Lobby/Setting/btn_Music"), Icon("Canvas/UI_Lobby/Setting/btn_SFX")));
            Assert.Equal((0f, 0f), (Mixer("MusicVolume"), Mixer("SFXVolume")));
        }

        [Fact]
        public void Settings_menu_slides_open_and_closed()
        {
            using var game = new GameScene();
            var group = GameObject.Find("Canvas/UI_Lobby/Setting").GetComponent<CanvasGroup>();
            // The screen command prints the buttons on show; btn_Music is absent while the
            // settings menu is shut.
            Assert.DoesNotContain("btn_Music", game.Run("screen"));
            game.Run("click btn_Setting", "wait 1");
            // After a second the menu has finished sliding: the music button sits at local y 280,
            // the effects button at 520, and the group is fully opaque.
            Assert.Equal((280f, 520f, 1f), (GameObject.Find("Canvas/UI_Lobby/Setting/btn_Music").transform.localPosition.y,
                GameObject.Find("Canvas/UI_Lobby/Setting/btn_SFX").transform.localPosition.y, group.alpha));
            // Each screen line gives the button's name, its sprite in brackets and its local y.
            Assert.Contains("button btn_Music [Common_ShengYin] at y 280", game.Run("screen"));
            game.Run("click btn_Setting", "wait 1");
            // Closing slides both buttons back to y 0 and fades the group to alpha 0.
            Assert.Equal((0f, 0f, 0f), (GameObject.Find("Canvas/UI_Lobby/Setting/btn_Music").transform.localPosition.y,
                GameObject.Find("Canvas/UI_Lobby/Setting/btn_SFX").transform.localPosition.y, group.alpha));
        }

        [Fact]
        public void Start_runs_the_snake_with_music_and_the_crazy_goals()
        {
            using var game = new GameScene(("GameModel", 1));
            game.Run("click btn_Start");
            // Starting swaps the lobby for the game UI within the same command, with no frame
            // waited.
            Assert.True(UIManager.Instance.IsOpened("UI_Game") && !UIManager.Instance.IsOpened("UI_Lobby"));
            // Each goal text reads progress/target; the crazy mode starts at 0 of 100 score, 0 of
            // 2 blocks and 0 of 2 sugars.
            Assert.Equal(new[] { "0/100", "0/2", "0/2" }, new[] { "Score", "Block", "Sugar" }.Select(t => GameScene.Text("Canvas/UI_Game/Tasks/Task" + t + "/Text")));
            Assert.True(Scene.OrdnaryMusic.isPlaying);
            game.Run("wait 3");
            // After three seconds the snake has covered about 29 to 32 of z, and three seconds
            // later it must be faster than GameDefine.MinSpeed.
            Assert.InRange(game.Player.transform.position.z, 29, 32);
            game.Run("wait 3");
            Assert.True(game.Player.movement.speed > GameDefine.MinSpeed);
        }

        [Fact]
        public void Steering_heads_for_the_lane_the_drag_points_at_within_the_edges()
        {
            using var game = new GameScene();
            game.Run("click btn_Start", "drag 100", "wait 0.5");
            // Each expected x is checked to three decimals; a drag of 100 moves the snake to 2.1 ×
            // 500 / 1080, about 0.972, and larger drags either way stop at the edges, 2.1 and
            // -2.1.
            Assert.Equal(2.1f * 500 / 1080, game.Player.transform.position.x, 3);
            game.Run("drag 1000", "wait 0.5");
            Assert.Equal(2.1f, game.Player.transform.position.x, 3);
            game.Run("drag -5000", "wait 0.5");
            Assert.Equal(-2.1f, game.Player.transform.position.x, 3);
        }

        [Fact]
        public void The_track_grows_ahead_and_goes_behind()
        {
            using var game = new GameScene(("StartBall", 300));
            game.Run("click btn_Start");
            // WaitUntil fails the fact if z 130 is not passed within 40 seconds of game time.
            game.WaitUntil(() => game.Player.transform.position.z > 130, 40);
            var rows = Manager_Game.Instance.manager_Scene.parts;
            // Row keys are taken as z / 9 rounded: at z 131 that is 14.56, so the newest row must
            // have key 15.
            int here = Mathf.RoundToInt(game.Player.transform.position.z / 9);
            Assert.Equal(here, rows.Keys.Max());
            // Old rows are dropped: none is kept more than ten keys behind, and row 0 is gone.
            Assert.True(rows.Keys.Min() >= here - 10 && !rows.ContainsKey(0));
            Assert.True(rows[here].transform.position.z > game.Player.transform.position.z + 60);
            // The newest row lies more than 60 ahead of the snake, and no floor piece may be left
            // 80 or more behind it.
            var floors = GameObject.Find("Scene/Down").GetComponentsInChildren<MeshRenderer>();
            Assert.All(floors, f => Assert.True(f.transform.position.z > game.Player.transform.position.z - 80));
        }

        [Fact]
        public void Each_hit_takes_a_ball_and_scores_and_a_broken_block_adds_ten()
        {
            using var game = new GameScene();
            var fog = RenderSettings.fogColor;
            game.Run("click btn_Start");
            game.WaitUntil(() => game.Player.transform.position.z > 75);
            // Length counts down from 10 by one a hit, so 2 hits leave length 8 and a score of 12:
            // 2 for the hits and 10 for the broken block.
            int hits = 10 - game.Player.GetLength();
            Assert.InRange(hits, 1, 3);
            Assert.Equal(hits + 10, GameSave.Instance().Score);
            Assert.Equal((hits + 10).ToString(), GameScene.Text("Canvas/UI_Game/Score"));
            // The fog colour read before the start must have changed by now.
            Assert.NotEqual(fog, RenderSettings.fogColor);
            // Exactly one block has been broken, seen as a Value of 0.
            Assert.Single(GameScene.Track<Block>(), b => b.Value == 0);
        }

        [Fact]
        public void Eating_sugar_grows_the_snake_by_its_number()
        {
            // Always one sugar a row, and no blocks after a row of blocks.
            using var game = new GameScene(("AddBallNum1", -1), ("AddBallNum2", 100), ("CanBlockOneL0", 0), ("CanBlockTwoL0", 0), ("CanBlockThreeL0", -1));
            game.Run("click btn_Start");
            game.WaitUntil(() => game.Player.transform.position.z > 74);
            int length = game.Player.GetLength();
            // The sugar in the row at z 81 is found, its number read from its TextMesh, and the
            // snake steered into its lane before it passes z 83.
            var sugar = GameScene.Track<Sugar>().Single(s => s.transform.position.z == 81);
            int point = int.Parse(sugar.GetComponentInChildren<TextMesh>().text);
            game.SteerTo(sugar.transform.position.x);
            game.WaitUntil(() => game.Player.transform.position.z > 83);
            Assert.Equal(length + point, game.Player.GetLength());
            // An eaten sugar is deactivated, so its object can still be read afterwards.
            Assert.False(sugar.gameObject.activeSelf);
        }

        [Fact]
        public void A_broken_star_makes_the_snake_invincible_for_a_while()
        {
            // Rows of one block each, no sugar, no full rows after the first.
            using var game = new GameScene(("StartBall", 300), ("CanBlockOneL0", 100), ("AddBallNum1", 100), ("RanCountMin", 100), ("RanCountMax", 100), ("PartZ", 4f));
            game.Run("click btn_Start");
            game.WaitUntil(() => GameScene.Track<Star>().Length > 0);
            var star = GameScene.Track<Star>().Single();
            // The only star has Value 1 and stands at 23 times the saved PartZ of 4, z 92.
            Assert.Equal((1, 23 * 4f), (star.Value, star.transform.position.z));
            game.SteerTo(star.transform.position.x);
            // Player.wudi is the static flag these facts read as invincible; a second more is run
            // before the music checks.
            game.WaitUntil(() => Player.wudi);
            game.Run("wait 1");
            Assert.True(Scene.SpecialMusic.isPlaying);
            Assert.InRange(Mixer("SpecialVolume"), -1, 0);
            Assert.Equal(-80, Mixer("OrdnaryVolume"));
            Assert.Equal(5, BuildRule.StarNum);
            Assert.Contains(GameObject.Find("Canvas/UI_Game/Upgrade").GetComponentsInChildren<Image>(), i => i.name == "Star(Clone)");
            // Four colour samples 0.1 s apart must not all match, which is how the flashing is
            // detected.
            var colours = Enumerable.Range(0, 4).Select(_ => { game.Run("wait 0.1"); return game.Player.transform.GetChild(1).GetComponent<MeshRenderer>().material.color; }).ToArray();
            Assert.True(colours.Distinct().Count() > 1, "the snake flashes");
            // The target is the nearest block with a value above 1 and at least 8 ahead; hitting
            // it while invincible must leave the length unchanged and still add to the score.
            var next = GameScene.Track<Block>().Where(b => b.Value > 1 && b.transform.position.z > game.Player.transform.position.z + 8).OrderBy(b => b.transform.position.z).First();
            int length = game.Player.GetLength(), score = GameSave.Instance().Score;
            game.SteerTo(next.transform.position.x);
            game.WaitUntil(() => next.Value == 0, 5);
            Assert.Equal(length, game.Player.GetLength());
            Assert.True(GameSave.Instance().Score >= score + 12);
            // After invincibility ends, one more frame is run before the special volume is back at
            // -80 and the ordinary one at 0.
            game.WaitUntil(() => !Player.wudi, 30);
            game.Run("wait 0.1");
            Assert.Equal((-80f, 0f), (Mixer("SpecialVolume"), Mixer("OrdnaryVolume")));
        }

        [Fact]
        public void A_met_goal_in_crazy_mode_grants_invincibility_and_a_higher_goal()
        {
            // With Primary_Event_Block saved as 1, the first broken block is expected to meet the
            // block goal: invincibility starts and that goal moves to 0 of 5 while the score and
            // sugar goals keep their targets.
            using var game = new GameScene(("GameModel", 1), ("Primary_Event_Block", 1));
            game.Run("click btn_Start");
            game.WaitUntil(() => GameScene.Track<Block>().Any(b => b.Value == 0));
            Assert.True(Player.wudi);
            Assert.Equal("0/5", GameScene.Text("Canvas/UI_Game/Tasks/TaskBlock/Text"));
            Assert.Equal(GameSave.Instance().Score + "/100", GameScene.Text("Canvas/UI_Game/Tasks/TaskScore/Text"));
            Assert.Equal("0/2", GameScene.Text("Canvas/UI_Game/Tasks/TaskSugar/Text"));
        }

        [Fact]
        public void Losing_shows_the_result_and_counts_the_round()
        {
            // RateSuccess is saved as the string False, since GameScene stores anything but int
            // and float as text, and the log must then show the rating request.
            using var game = new GameScene(("StartBall", 1), ("RateSuccess", "False"));
            game.LoseAGame();
            game.Run("wait 3");
            Assert.Contains("AndroidSDK: rating asked", game.Log);
            int score = GameSave.Instance().Score;
            Assert.True(score > 0);
            // On this first round the score is also the new best, so the finish screen shows it
            // twice and GameCount is 1.
            Assert.Equal((score.ToString(), score.ToString()), (GameScene.Text("Canvas/UI_Finish/Score"), GameScene.Text("Canvas/UI_Finish/Best/Text")));
            Assert.Equal(score, GameSave.Instance().Best);
            Assert.Equal(1, GameSave.Instance().GameCount);
            var screen = game.Run("screen");
            Assert.Contains("button btn_ReturnHome", screen);
            Assert.Contains("button btn_More", screen);
            // No btn_Reborn is offered after this loss.
            Assert.DoesNotContain("btn_Reborn", screen);
        }

        [Fact]
        public void Play_again_starts_a_new_track_and_snake_at_once()
        {
            using var game = new GameScene(("StartBall", 1), ("RateSuccess", "False"), ("GameModel", 1));
            game.Run("click btn_Start");
            game.SteerTo(2.1f);
            game.WaitUntil(() => UIManager.Instance.IsOpened("UI_Finish"));
            // btn_More starts a new round straight from the finish screen: the snake is back at
            // length 1 at x 0, a few units into the track, with only rows 0 and 1 built.
            game.Run("click btn_More", "wait 1");
            Assert.True(UIManager.Instance.IsOpened("UI_Game") && !UIManager.Instance.IsOpened("UI_Finish"));
            Assert.Equal((1, 0f), (game.Player.GetLength(), game.Player.transform.position.x));
            Assert.InRange(game.Player.transform.position.z, 5, 12);
            Assert.Equal("0/100", GameScene.Text("Canvas/UI_Game/Tasks/TaskScore/Text"));
            Assert.Equal(new[] { 0, 1 }, Manager_Game.Instance.manager_Scene.parts.Keys.OrderBy(k => k));
        }

        [Fact]
        public void Home_returns_to_the_lobby_with_a_new_track_and_snake()
        {
            using var game = new GameScene(("StartBall", 1), ("RateSuccess", "False"));
            game.LoseAGame();
            // btn_ReturnHome goes back to the lobby with the snake at z 0 and only row 0 built,
            // unlike btn_More.
            game.Run("click btn_ReturnHome", "wait 1");
            Assert.True(UIManager.Instance.IsOpened("UI_Lobby") && !UIManager.Instance.IsOpened("UI_Finish"));
            Assert.Equal(GameSave.Instance().Best.ToString(), GameScene.Text("Canvas/UI_Lobby/BestScore"));
            Assert.Equal((1, 0f), (game.Player.GetLength(), game.Player.transform.position.z));
            Assert.Equal(new[] { 0 }, Manager_Game.Instance.manager_Scene.parts.Keys);
        }

        [Fact]
        public void Coming_back_after_ten_to_twenty_seconds_shows_an_interstitial_and_later_an_open_ad()
        {
            using var game = new GameScene();
            // A pause of 11 seconds and then one of 21 must print an interstitial ad and later an
            // open ad; (?s) lets .* cross line breaks, so only their order matters.
            var shown = game.Run("pause 11", "pause 21");
            Assert.Matches("(?s)interstitial ad.*open ad", shown);
        }

        [Fact]
        public void The_share_picture_is_a_png_of_the_share_cameras_size()
        {
            using var game = new GameScene();
            // Pressing R and running one frame writes lastss.png to the temporary cache folder.
            game.Run("key R", "wait 0.1");
            var png = File.ReadAllBytes(Path.Combine(Application.temporaryCachePath, "lastss.png"));
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
            // In a PNG the IHDR width and height are big-endian at bytes 16 to 19 and 20 to 23, so
            // the low two bytes suffice: 540 is 2 × 256 + 28, bytes 2 and 28. The size is half the
            // stub screen's 1080 by 1920.
            Assert.Equal((540, 960), (png[18] << 8 | png[19], png[22] << 8 | png[23]));
        }

        [Fact]
        public void A_saved_setting_is_used_by_the_game()
        {
            using var game = new GameScene(("StartBall", 7));
            // No frame is run: the saved StartBall already changes the length the new scene
            // reports.
            Assert.Equal(12, game.Player.GetLength());
        }

        [Fact]
        public void The_camera_follows_forward_only_and_the_bend_follows_it()
        {
            using var game = new GameScene();
            var camera = Camera.main.transform;
            game.Run("click btn_Start");
            float furthest = 0;
            // furthest keeps the largest z seen; the wait ends once the snake has dropped back 0.3
            // from it, and the camera must then stay 5 behind that furthest point instead of
            // following it back.
            game.WaitUntil(() => (furthest = Math.Max(furthest, game.Player.transform.position.z)) > game.Player.transform.position.z + 0.3f);
            game.Run("wait 0.05");
            Assert.Equal(furthest - 5, camera.position.z, 2);
            Assert.Equal(5, camera.position.y);
            // The bend's Y tracks the camera as 5 × cos(z / 100), so at z 50 it is about 4.39.
            Assert.Equal(Mathf.Cos(camera.position.z / 100) * 5, CurvedWorld_Controller.get._V_CW_Bend_Y, 2);
        }

        [Fact]
        public void The_sdk_bridge_reaches_the_java_side_and_its_callbacks_reach_their_handlers()
        {
            using var game = new GameScene();
            var tools = GameObject.Find("ZYTools").GetComponent<ZYTools>();
            string got = null;
            // The handler is set on the ZYTools component before the send command delivers
            // GetParamBack with the text hello to that object.
            tools.kOnGetParamBack = msg => got = msg;
            game.Run("send ZYTools GetParamBack hello");
            Assert.Equal("hello", got);
            // Calls made straight on ZYTools reach the AndroidJavaClass stub, which logs each as
            // class.method(args) with the arguments joined by a comma and a space.
            tools.Init("key", "channel", "app");
            tools.ShowAdCircle();
            tools.GetParamOf("ads");
            Assert.Contains("com.zongyi.zysdk.unity.ZYSDKU3D.Init(ZYTools, key, channel)", game.Log);
            Assert.Contains("com.zongyi.zysdk.unity.ZYSDKU3D.GetParamOf(ads)", game.Log);
            Assert.Contains("com.zongyi.zysdk.unity.ZYSDKU3D.ShowAdCircle(0.8, 0.85, 1)", game.Log);
        }
    }
}
