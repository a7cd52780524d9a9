/*
 * Runs the game player through the Play harness on small levels and Lua scripts written for each
 * test, then checks its console, its screen pixels and its private fields. Actions that need the
 * game loop running are passed as steps, each running on its own tick before the update.
 * Everything else is asserted after Run returns. Probe drags a probe from its tray so that its tip
 * rests on the given point, which is (311, 211), the test point's centre, in most tests here.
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
    public class PlayerTests
    {
        // The test point's centre is at (311, 211).
        const string Point1 = "TestPoint;name=TP;x=300;y=200;displaylevel=10;id=1";
        // A display that scripts write to, so that the console stays closed.
        const string Log = "LCDDisplay;name=Log;x=600;y=300;width=30;height=2;fcolor=0,0,0;bcolor=200,200,200;displaylevel=15";

        [Fact]
        public void PlaysALevelAndCallsUpdateEveryTick()
        {
            // The script counts updates and prints once, on the third, adding " ok" only when dt
            // is above zero.
            Play play = new Play(Point1, "n = 0\nfunction LEVEL_Update(dt) n = n + 1 if n == 3 then print('updated ' .. n .. (dt > 0 and ' ok' or '')) end end");
            play.Run(6);
            Assert.Contains("updated 3 ok", play.Console);
            // Main must return without throwing, both with no arguments and with a level file that
            // does not exist.
            RuckingenurPlayer.RuckingenurPlayer.Main(new string[0]);
            RuckingenurPlayer.RuckingenurPlayer.Main(new[] { Path.Combine(play.Folder, "none.ruck") });
        }

        [Fact]
        public void LuaErrorsGoToTheConsole()
        {
            Play play = new Play(Point1, "function LEVEL_Update(dt) error('broken wire') end");
            play.Run(2);
            Assert.Contains(play.Console, line => line.StartsWith("script.lua:1:") && line.Contains("broken wire"));
        }

        [Fact]
        public void ProbesAreDraggedOntoTheBoardAndBackToTheirTray()
        {
            Play play = new Play(Point1, "");
            play.Run(2, () =>
            {
                play.Probe(2, 311, 211);
                Assert.True(play.Get<bool[]>("probeOut")[2]);
                Assert.Equal(new Point(311, 211), play.Get<Point[]>("probeLoc")[2]);
                // The point (331, 181) is on the probe that is already out. A plain click there
                // leaves it out.
                play.Click(311 + 20, 211 - 30);
                Assert.True(play.Get<bool[]>("probeOut")[2]);
                play.Raise("MouseButtonDown", new SdlDotNet.Input.MouseButtonEventArgs(new Point(311 + 20, 211 - 30)));
                // A press on the probe and a release at (311, 600) put it back in its tray.
                play.Raise("MouseButtonUp", new SdlDotNet.Input.MouseButtonEventArgs(new Point(311, 600)));
                Assert.False(play.Get<bool[]>("probeOut")[2]);
            });
        }

        [Fact]
        public void TheMeterReadsTheVoltageOfTheProbedPoint()
        {
            // The script records which id was asked for, prints it on the next update, then clears
            // it.
            Play play = new Play(Point1, "function LEVEL_ReadVoltage(id) asked = id return 3 end\nfunction LEVEL_Update(dt) if asked then print('asked ' .. asked) asked = nil end end");
            Surface screen = play.Get<Surface>("texScreen");
            bool blankWithout = false, textWith = false;
            // The readout area is checked before probe 0 touches the point and again on the tick
            // after, when it holds dark text.
            play.Run(4, () => blankWithout = !Dark(screen, new Rectangle(38, 635, 80, 25)), () => play.Probe(0, 311, 211),
                () => textWith = Dark(screen, new Rectangle(38, 635, 80, 25)));
            Assert.True(blankWithout);
            Assert.True(textWith);
            Assert.Contains("asked 1", play.Console);
        }

        [Fact]
        public void PulseButtonsDriveThePinsOfTheProbedPoints()
        {
            // Only a change of state is logged, as "id:state ".
            Play play = new Play(Point1 + "\n" + Log, "function LEVEL_SetPulse(id, state) if state ~= last then last = state " +
                "API_WidgetSet('Log', 'value', API_WidgetGet('Log', 'value') .. id .. ':' .. state .. ' ') end end");
            play.Run(5, () => play.Probe(1, 311, 211), () => play.Click(200, 680), () => play.Click(150, 688), () => play.Click(150, 688));
            // The four entries are the changes across the five ticks: 0 from probing, then 2, 1
            // and 0 from the three clicks.
            Assert.Equal("1:0 1:2 1:1 1:0 ", play.Shown("Log"));
        }

        /// <summary>
        /// ADD0 can be written and STAT can only be read. A write prints "id register value".
        /// </summary>
        const string Registers = "function LEVEL_ReadDebug(id) return { { name = 'ADD0', value = '0000001F', access = REGACCESS_READWRITE }, " +
            "{ name = 'STAT', value = '00000001', access = REGACCESS_READ } } end\n" +
            "function LEVEL_WriteDebug(id, register, value) print(id .. ' ' .. register .. ' ' .. value) end";

        [Fact]
        public void TheDebugProbeWritesEightHexDigitsToAWritableRegister()
        {
            Play play = new Play(Point1, Registers);
            play.Run(2, () =>
            {
                play.Probe(3, 311, 211);
                // A click at y = 656 starts no write, while the click at y = 640 starts writing
                // register index 0.
                play.Click(300, 656);
                Assert.Equal(-1, play.Get<int>("debugRegisterWriting"));
                play.Click(300, 640);
                Assert.Equal(0, play.Get<int>("debugRegisterWriting"));
                // The x is dropped and a and b become A and B, giving 1234AB. Two backspaces leave
                // 1234, and ABCD fill the eight digits.
                foreach (char c in "12x34ab")
                    play.Type(Keys.A, c.ToString());
                play.Type(Keys.Back, "");
                play.Type(Keys.Back, "");
                foreach (char c in "ABCDE")
                    play.Type(Keys.A, c.ToString());
            });
            Assert.Equal("1 1 1234ABCD", play.Console[0]);
            // After eight digits the write ends, so the E typed afterwards is not added.
            Assert.Equal(-1, play.Get<int>("debugRegisterWriting"));
        }

        [Fact]
        public void EscapeCancelsARegisterWriteWithoutOpeningTheMenu()
        {
            Play play = new Play(Point1, Registers);
            play.Run(2, () =>
            {
                play.Probe(3, 311, 211);
                play.Click(300, 640);
                play.Type(Keys.D1, "1");
                // Escape during a write only cancels the write, so the menu stays closed and
                // nothing is printed.
                play.Type(Keys.Escape, "");
            });
            Assert.Equal(-1, play.Get<int>("debugRegisterWriting"));
            Assert.Equal(GameState.Game, play.Get<GameState>("gameState"));
            Assert.DoesNotContain(play.Console, line => line.StartsWith("1 1"));
        }

        [Fact]
        public void TheSerialProbeSendsTypedCharactersAndShowsWhatTheBoardEmits()
        {
            Play play = new Play(Point1, "function LEVEL_WriteSerial(id, c) if c == 'A' then API_EmitSerial(id, 'OK') end end");
            play.Run(30, () =>
            {
                play.Probe(4, 311, 211);
                play.Type(Keys.A, "a");
                // Right after a character is sent, the output light level is 0.3.
                Assert.Equal(0.3f, play.Get<float>("serialOutLED"));
            });
            // The buffer holds the sent character, upper-cased, followed by the board's reply.
            Assert.Equal("AOK", play.Get<string>("serialBuffer"));
            // The clear button works through Raise even after the game loop has ended.
            play.Click(770, 650);
            Assert.Equal("", play.Get<string>("serialBuffer"));
        }

        static bool Dark(Surface screen, Rectangle area)
        {
            // A pixel counts as dark when it is opaque and its red value is below 128.
            return screen.GetColors(area).Cast<Color>().Any(c => c.A == 255 && c.R < 128);
        }
    }
}
