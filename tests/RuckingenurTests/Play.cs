using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SdlDotNet.Core;
using SdlDotNet.Input;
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

        // Every level function, doing nothing, on the script's first line: a test defines again
        // those it needs.
        const string Prelude = "function LEVEL_Update(dt) end function LEVEL_ReadVoltage(id) return 0 end function LEVEL_SetPulse(id, state) end " +
            "function LEVEL_ReadDebug(id) end function LEVEL_WriteDebug(id, register, value) end function LEVEL_WriteSerial(id, c) end " +
            "function LEVEL_WidgetEvent(name, event) end function LEVEL_TimerCallback(name) end ";

        public Play(string level, string script)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "level.ruck"), level + (level == "" ? "" : "\n") + "_Level;background=;objective=Fix the board\n");
            File.WriteAllText(Path.Combine(Folder, "script.lua"), Prelude + script);
            Player = new Player();
        }

        /// <summary>
        /// Plays the level: each step runs on its own tick, before the player's update, and the
        /// game ends after the given number of ticks unless the player ends it first. Returns the
        /// number of ticks played.
        /// </summary>
        public int Run(int ticks, params Action[] steps)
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
            return tick;
        }

        /// <summary>
        /// Hands the player one event, as the game window raises it.
        /// </summary>
        public void Raise(string handler, EventArgs e)
        {
            typeof(Player).GetMethod("Events_" + handler, Any).Invoke(Player, new object[] { null, e });
        }

        public void Click(int x, int y)
        {
            Raise("MouseButtonDown", new MouseButtonEventArgs(new Point(x, y)));
            Raise("MouseButtonUp", new MouseButtonEventArgs(new Point(x, y)));
        }

        public void Type(Keys key, string character)
        {
            Raise("KeyboardDown", new KeyboardEventArgs(key, character));
        }

        /// <summary>
        /// Drags probe p from its tray so that its tip rests on (x, y).
        /// </summary>
        public void Probe(int p, int x, int y)
        {
            Point home = Get<Point[]>("probeHome")[p];
            Raise("MouseButtonDown", new MouseButtonEventArgs(new Point(home.X + 5, home.Y + 5)));
            Raise("MouseMotion", new MouseMotionEventArgs(new Point(x + 25, y - 25)));
            Raise("MouseButtonUp", new MouseButtonEventArgs(new Point(x + 25, y - 25)));
        }

        public T Get<T>(string field)
        {
            return (T)typeof(Player).GetField(field, Any).GetValue(Player);
        }

        /// <summary>
        /// The text of an LCD display of the level.
        /// </summary>
        public string Shown(string display)
        {
            return ((RuckingenurPlayer.Widgets.LCDDisplay)Player.GetWidgetByName(display)).PropValue;
        }

        public string[] Console { get { return Get<string[]>("luaConsoleText"); } }
    }
}
