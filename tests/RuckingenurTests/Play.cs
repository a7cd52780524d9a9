using System;
using System.IO;
using System.Reflection;
using SdlDotNet.Core;
using Xunit;
using Player = RuckingenurPlayer.RuckingenurPlayer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RuckingenurTests
{
    /// <summary>
    /// A player on a level and script.lua written for one test, run through Player.Run.
    /// </summary>
    class Play
    {
        public const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ruck-" + Guid.NewGuid().ToString("N"));
        public readonly Player Player;

        public Play(string level, string script)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "level.ruck"), level + "\n_Level;background=;objective=Fix the board\n");
            File.WriteAllText(Path.Combine(Folder, "script.lua"), script);
            Player = new Player();
        }

        /// <summary>
        /// Plays the level: each step runs on its own tick, before the player's update, and the
        /// game ends after the given number of ticks unless the player ends it first.
        /// </summary>
        public void Run(int ticks, params Action[] steps)
        {
            int tick = 0;
            EventHandler<TickEventArgs> driver = (sender, e) =>
            {
                if (tick < steps.Length) steps[tick]();
                if (++tick >= ticks) Events.QuitApplication();
            };
            Events.Tick += driver;
            try
            {
                Player.Run(Path.Combine(Folder, "level.ruck"));
            }
            finally
            {
                // The events are static: the next test starts with no handler of this one.
                foreach (string name in new[] { "Quit", "Tick", "KeyboardDown", "MouseButtonDown", "MouseButtonUp", "MouseMotion" })
                    typeof(Events).GetField(name, Any).SetValue(null, null);
            }
        }

        /// <summary>
        /// Hands the player one event, as the game window raises it.
        /// </summary>
        public void Raise(string handler, EventArgs e)
        {
            typeof(Player).GetMethod("Events_" + handler, Any).Invoke(Player, new object[] { null, e });
        }

        public T Get<T>(string field)
        {
            return (T)typeof(Player).GetField(field, Any).GetValue(Player);
        }

        public string[] Console { get { return Get<string[]>("luaConsoleText"); } }
    }
}
