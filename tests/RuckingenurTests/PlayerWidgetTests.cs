/*
 * Checks how level widgets and the player's Lua API work together: widget events reaching the
 * script, the script reading and setting widget properties, datasheets, timers, the console, the
 * menu, end screens, the actions highlight and sounds. Each test writes its level lines and script
 * through Play, drives input as steps on separate ticks, and reads results from the Log display,
 * the console or the player's private fields.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RuckingenurPlayer;
using SdlDotNet.Graphics;
using Xunit;

namespace RuckingenurTests
{
    public class PlayerWidgetTests
    {
        /// <summary>
        /// Scripts build their record by appending to this display's value.
        /// </summary>
        const string Log = "LCDDisplay;name=Log;x=600;y=400;width=30;height=2;fcolor=0,0,0;bcolor=200,200,200;displaylevel=15";

        [Fact]
        public void WidgetsReachTheScriptAndTheScriptSetsThem()
        {
            Play play = new Play(Log + "\nButton;name=Go;x=500;y=200;color=255,255,0;displaylevel=10\nSwitch;name=Sw;x=560;y=200;displaylevel=10\n" +
                "ClickRegion;name=Zone;x=600;y=300;width=50;height=50;displaylevel=40\nDiscreteLED;name=Led;x=400;y=100;color=255,0,0;displaylevel=15\n" +
                "LEDDisplay;name=Seg;x=700;y=50;color=255,0,0;displaylevel=10\nExternalImage;name=Img;x=700;y=500;displaylevel=30;image=none.png",
                "function LEVEL_WidgetEvent(name, event)\n" +
                "  local s = API_WidgetGet('Log', 'value') .. name .. ' ' .. event\n" +
                "  if name == 'Sw' then s = s .. ' ' .. tostring(API_WidgetGet('Sw', 'value')) end\n" +
                "  API_WidgetSet('Log', 'value', s .. ';')\n" +
                "  API_WidgetSet('Led', 'enabled', true) API_WidgetSet('Seg', 'value', '7') API_WidgetSet('Img', 'enabled', false)\n" +
                "  if event == 'mousedown' then API_WidgetSet('Nope', 'value', 'x') API_WidgetGet('Led', 'colour') end\n" +
                "end");
            // The three clicks land on the button at (500, 200), the switch at (560, 200) and the
            // zone at (600, 300), which is 50 by 50.
            play.Run(2, () => { play.Click(510, 210); play.Click(565, 205); play.Click(610, 310); });
            // The zone logs a mouseup for all three releases, even the two outside it, but logs
            // mousedown only for the click inside it. The switch's value is read after it toggles.
            Assert.Equal("Go pressed;Zone mouseup;Sw toggled true;Zone mouseup;Zone mousedown;Zone mouseup;", play.Shown("Log"));
            Assert.True(((RuckingenurPlayer.Widgets.DiscreteLED)play.Player.GetWidgetByName("Led")).PropEnabled);
            // After the script sets it to '7', the segment display reports "7#".
            Assert.Equal("7#", ((RuckingenurPlayer.Widgets.LEDDisplay)play.Player.GetWidgetByName("Seg")).PropValue);
            Assert.False(((RuckingenurPlayer.Widgets.ExternalImage)play.Player.GetWidgetByName("Img")).PropVisible);
            // The errors for an unknown widget and an unknown property go to the console. The
            // handler keeps running, since the zone's last mouseup is still logged.
            Assert.Contains("ERROR: Widget \"Nope\" not found.", play.Console);
            Assert.Contains("ERROR: Property \"colour\" not found for widget \"Led\".", play.Console);
        }

        [Fact]
        public void PartsShowTheirDatasheets()
        {
            // Both chips have size 4. sheet.png is written before Run, while missing.png and the
            // part's "unknown" sheet are not in the folder.
            Play play = new Play("IntegratedCircuit;name=IC;x=100;y=420;alignment=True;size=4;displaylevel=10;datasheet=sheet.png\n" +
                "IntegratedCircuit;name=IC2;x=400;y=420;alignment=True;size=4;displaylevel=10;datasheet=missing.png\n" +
                "StandardPart;name=Part;x=250;y=420;displaylevel=10;part=0;datasheet=unknown",
                "function LEVEL_Update(dt) if not shown then shown = true API_ShowDatasheet('unknown') end end");
            new Bitmap(7, 5).Save(Path.Combine(play.Folder, "sheet.png"));
            // The first step is empty, so the script's API_ShowDatasheet('unknown') has run in the
            // first update before these checks.
            play.Run(3, () => { }, () =>
            {
                Assert.Same(ResourceDatabase.GetImage("sheet_unknown"), play.Get<Surface>("texDatasheet"));
                // A click at (700, 100), away from every part, shows the bundled "none" sheet.
                play.Click(700, 100);
                Assert.Same(ResourceDatabase.GetImage("sheet_none"), play.Get<Surface>("texDatasheet"));
                play.Click(120, 440);
                // The chip's sheet.png is loaded from the level folder, so its width is the 7
                // pixels saved above.
                Assert.Equal(7, play.Get<Surface>("texDatasheet").Width);
                play.Click(260, 430);
                Assert.Same(ResourceDatabase.GetImage("sheet_unknown"), play.Get<Surface>("texDatasheet"));
                // Clicking the second chip prints the console's first line, because its image is
                // missing.
                play.Click(420, 440);
            });
            Assert.Equal("ERROR: Image \"missing.png\" not found in level directory.", play.Console[0]);
        }

        [Fact]
        public void TimersCallBackOnceOrAgainUntilCancelled()
        {
            // Timer o fires once and a repeats. Timer n is reset with a delay of 0, which stops
            // it, and when c fires it stops x the same way.
            Play play = new Play(Log, "function LEVEL_Update(dt) if not set then set = true\n" +
                "  API_SetTimer('o', 0.05, false) API_SetTimer('a', 0.05, true) API_SetTimer('n', 0.05, true) API_SetTimer('n', 0, false)\n" +
                "  API_SetTimer('c', 0.05, false) API_SetTimer('x', 0.05, true) end end\n" +
                "function LEVEL_TimerCallback(name) API_WidgetSet('Log', 'value', API_WidgetGet('Log', 'value') .. name)\n" +
                "  if name == 'c' then API_SetTimer('x', 0, false) end end");
            // None of this ends the game early, so all 40 ticks are played.
            Assert.Equal(40, play.Run(40));
            string calls = play.Shown("Log");
            Assert.Equal(1, calls.Count(c => c == 'o'));
            // Repeating timer a fires at least three times in 40 ticks.
            Assert.True(calls.Count(c => c == 'a') >= 3, calls);
            Assert.DoesNotContain("n", calls);
            Assert.DoesNotContain("x", calls);
        }

        [Fact]
        public void TheConsoleShowsPrintsAndHidesOrClears()
        {
            // An empty level string leaves only the "_Level" line in the file.
            Play play = new Play("", "function LEVEL_Update(dt) if not said then said = true print('hello') end end");
            play.Run(2, () => { }, () =>
            {
                // A print opens the console by itself.
                Assert.True(play.Get<bool>("luaConsoleShown"));
                Assert.Equal("hello", play.Console[0]);
                play.Type(Keys.Oemtilde, "`");
                Assert.False(play.Get<bool>("luaConsoleShown"));
                play.Type(Keys.Oemtilde, "`");
                // A click at (35, 620) hides the console, as the backquote key does.
                play.Click(35, 620);
                Assert.False(play.Get<bool>("luaConsoleShown"));
                play.Type(Keys.Oemtilde, "`");
                // A click at (35, 680) clears it, so after the run every line is empty.
                play.Click(35, 680);
            });
            Assert.All(play.Console, line => Assert.Equal("", line));
        }

        [Fact]
        public void TheMenuShowsTheObjectiveAndItsExitEndsTheGame()
        {
            Play play = new Play("", "");
            Surface screen = play.Get<Surface>("texScreen");
            int ticks = play.Run(1000, () => play.Type(Keys.Escape, ""), () =>
            {
                Assert.Equal(GameState.Menu, play.Get<GameState>("gameState"));
                // The strip at (428, 139) holds dark text from the menu.
                Assert.Contains(screen.GetColors(new Rectangle(428, 139, 300, 25)).Cast<Color>(), c => c.R < 128);
                play.Type(Keys.Escape, "");
                Assert.Equal(GameState.Game, play.Get<GameState>("gameState"));
                Application.OpenForms[0].Close();
                Assert.Equal(GameState.Menu, play.Get<GameState>("gameState"));
                // The click at (600, 500) ends the game, so Run stops after 2 ticks instead of
                // 1000.
                play.Click(600, 500);
            });
            Assert.Equal(2, ticks);
        }

        [Fact]
        public void WinningOrLosingShowsTheirScreenAndAnyInputEndsTheGame()
        {
            Play win = new Play("", "function LEVEL_Update(dt) API_LevelWin() end");
            // Once the script wins, a key press ends the game on the second tick.
            Assert.Equal(2, win.Run(1000, () => { }, () =>
            {
                Assert.Equal(GameState.MissionOver, win.Get<GameState>("gameState"));
                win.Type(Keys.Space, " ");
            }));
            Play lose = new Play("", "function LEVEL_Update(dt) API_LevelLose() end");
            // A losing level ends the same way, on a mouse click.
            Assert.Equal(2, lose.Run(1000, () => { }, () => lose.Click(500, 300)));
            Assert.Equal(GameState.MissionOver, lose.Get<GameState>("gameState"));
        }

        [Fact]
        public void TheActionsButtonHighlightsWhatCanBeClicked()
        {
            Play play = new Play("ClickRegion;name=Zone;x=600;y=300;width=50;height=50;displaylevel=40\nButton;name=Go;x=500;y=200;color=255,255,0;displaylevel=10", "");
            Surface screen = play.Get<Surface>("texScreen");
            Func<int, int, Color> pixel = (x, y) => screen.GetColors(new Rectangle(x, y, 1, 1))[0, 0];
            // Tick 1 presses at (10, 10) and holds. Tick 2 sees the zone drawn black and the
            // button blue, then releases. Tick 3 sees the zone white again.
            play.Run(4, () => { },
                () => play.Raise("MouseButtonDown", new SdlDotNet.Input.MouseButtonEventArgs(new Point(10, 10))),
                () =>
                {
                    Assert.Equal(Color.Black.ToArgb(), pixel(610, 310).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), pixel(520, 220).ToArgb());
                    play.Raise("MouseButtonUp", new SdlDotNet.Input.MouseButtonEventArgs(new Point(10, 10)));
                },
                () => Assert.Equal(Color.White.ToArgb(), pixel(610, 310).ToArgb()));
        }

        [Fact]
        public void SoundsPlayFromTheBundleOrTheLevelFolder()
        {
            // A leading underscore names a bundled sound, and other names are files in the level
            // folder. ding.wav is copied into the folder, while gone.wav, the empty name and _gone
            // do not exist.
            Play play = new Play("", "function LEVEL_Update(dt) if not played then played = true\n" +
                "  API_PlaySound('_beep') API_PlaySound('ding.wav') API_PlaySound('gone.wav') API_PlaySound('') API_PlaySound('_gone') end end");
            File.Copy("sounds/beep.wav", Path.Combine(play.Folder, "ding.wav"));
            play.Run(2);
            // Only the missing level file prints a line. The empty name and the unknown bundled
            // name print nothing.
            Assert.Single(play.Console, line => line != "");
            Assert.Contains("gone.wav", play.Console[0]);
        }
    }
}
