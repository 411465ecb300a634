using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// The scene the start builds, in a data folder of its own, driven with the start's own commands.
    /// The game's statics that outlive a scene (BuildRule's pools, the singletons, GameDefine's
    /// values) are put back to their first values first.
    /// </summary>
    public sealed class GameScene : IDisposable
    {
        static readonly (FieldInfo, object)[] firstValues = typeof(Player).Assembly.GetTypes()
            .Where(t => !t.ContainsGenericParameters && !t.IsDefined(typeof(CompilerGeneratedAttribute)))
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

        readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        readonly TextWriter console = Console.Out;
        readonly StringWriter output = new StringWriter();

        /// <summary>Saved values (ints, floats, strings) are in PlayerPrefs before the game starts.</summary>
        public GameScene(params (string key, object value)[] saved)
        {
            Engine.Reset(folder);
            foreach (var (field, value) in firstValues)
                field.SetValue(null, value);
            foreach (var (key, value) in saved)
            {
                if (value is int i)
                    PlayerPrefs.SetInt(key, i);
                else if (value is float f)
                    PlayerPrefs.SetFloat(key, f);
                else
                    PlayerPrefs.SetString(key, value.ToString());
            }
            Console.SetOut(output);
            Program.Start();
        }

        /// <summary>Runs the commands and answers what they printed; no script may have thrown.</summary>
        public string Run(params string[] commands)
        {
            int from = output.GetStringBuilder().Length;
            foreach (var command in commands)
                Program.Run(command);
            Assert.Equal(0, Engine.Exceptions);
            return output.ToString().Substring(from);
        }

        /// <summary>Runs frames until the condition holds, for at most the given seconds of game time.</summary>
        public void WaitUntil(Func<bool> condition, float seconds = 60)
        {
            for (float end = Time.time + seconds; !condition(); Run("wait 0.1"))
                Assert.True(Time.time < end, "timed out");
        }

        /// <summary>Starts a game and runs it until the snake is lost and the finish screen shows.</summary>
        public void LoseAGame()
        {
            Run("click btn_Start");
            WaitUntil(() => UIManager.Instance.IsOpened("UI_Finish"));
        }

        /// <summary>Drags so that the snake heads for the lane at x.</summary>
        public void SteerTo(float x) =>
            Run($"drag {(x / 2.1f - Joystick.Instance.GetMoveHorizontal()) * Screen.width / (2 * GameDefine.ControllerSensibility)}");

        /// <summary>All that the game has printed.</summary>
        public string Log => output.ToString();

        public Player Player => Manager_Game.Instance.Player;

        public static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

        public static T[] Track<T>() where T : Component => GameObject.Find("Scene").GetComponentsInChildren<T>();

        public void Dispose()
        {
            Console.SetOut(console);
            Directory.Delete(folder, true);
        }
    }
}
