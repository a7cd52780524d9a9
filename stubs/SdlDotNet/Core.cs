// Stand-in for the SdlDotNet media library's event loop (SdlDotNet.Core): a Windows Forms window
// shows the screen surface, ticks at Fps with the real seconds elapsed, and raises the input
// events. It holds only the members that the player calls.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SdlDotNet.Graphics;
using SdlDotNet.Input;

namespace SdlDotNet.Core
{
    public class QuitEventArgs : EventArgs
    {
    }

    public class TickEventArgs : EventArgs
    {
        public TickEventArgs(float secondsElapsed)
        {
            SecondsElapsed = secondsElapsed;
        }

        public float SecondsElapsed { get; private set; }
    }

    public static class Events
    {
        public static event EventHandler<QuitEventArgs> Quit;
        public static event EventHandler<TickEventArgs> Tick;
        public static event EventHandler<KeyboardEventArgs> KeyboardDown;
        public static event EventHandler<MouseButtonEventArgs> MouseButtonDown;
        public static event EventHandler<MouseButtonEventArgs> MouseButtonUp;
        public static event EventHandler<MouseMotionEventArgs> MouseMotion;

        public static int Fps { get; set; }

        /// <summary>
        /// Shows the game window and raises its events until QuitApplication.
        /// </summary>
        public static void Run()
        {
            using (GameWindow window = new GameWindow())
            {
                Video.Window = window;
                Application.Run(window);
                Video.Window = null;
            }
        }

        public static void QuitApplication()
        {
            if (Video.Window != null) Video.Window.Finish();
        }

        internal static void Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null) handler(null, e);
        }

        internal static void OnQuit() { Raise(Quit, new QuitEventArgs()); }
        internal static void OnTick(float seconds) { Raise(Tick, new TickEventArgs(seconds)); }
        internal static void OnKeyboardDown(KeyboardEventArgs e) { Raise(KeyboardDown, e); }
        internal static void OnMouseButtonDown(Point p) { Raise(MouseButtonDown, new MouseButtonEventArgs(p)); }
        internal static void OnMouseButtonUp(Point p) { Raise(MouseButtonUp, new MouseButtonEventArgs(p)); }
        internal static void OnMouseMotion(Point p) { Raise(MouseMotion, new MouseMotionEventArgs(p)); }
    }

    /// <summary>
    /// The window of Events.Run. Closing it raises Quit and leaves the choice to the program.
    /// </summary>
    class GameWindow : Form
    {
        readonly Timer timer = new Timer();
        readonly Stopwatch clock = Stopwatch.StartNew();
        bool leaving;
        Keys pendingKey = Keys.None;

        public GameWindow()
        {
            Text = Video.WindowCaption;
            ClientSize = Video.Screen.Rectangle.Size;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            DoubleBuffered = true;
            timer.Interval = Math.Max(1, 1000 / Math.Max(1, SdlDotNet.Core.Events.Fps));
            timer.Tick += delegate
            {
                float seconds = (float)clock.Elapsed.TotalSeconds;
                clock.Restart();
                SdlDotNet.Core.Events.OnTick(seconds);
            };
            timer.Start();
        }

        public void Finish()
        {
            leaving = true;
            timer.Stop();
            Close();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Video.Screen.Bitmap != null) e.Graphics.DrawImageUnscaled(Video.Screen.Bitmap, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!leaving)
            {
                e.Cancel = true;
                SdlDotNet.Core.Events.OnQuit();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e) { SdlDotNet.Core.Events.OnMouseButtonDown(e.Location); }
        protected override void OnMouseUp(MouseEventArgs e) { SdlDotNet.Core.Events.OnMouseButtonUp(e.Location); }
        protected override void OnMouseMove(MouseEventArgs e) { SdlDotNet.Core.Events.OnMouseMotion(e.Location); }

        /// <summary>
        /// A key that types a character is raised with it on KeyPress; any other key at once.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!e.Control && !e.Alt && Typing(e.KeyCode)) pendingKey = e.KeyCode;
            else SdlDotNet.Core.Events.OnKeyboardDown(new KeyboardEventArgs(e.KeyCode, ""));
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (pendingKey == Keys.None) return;
            SdlDotNet.Core.Events.OnKeyboardDown(new KeyboardEventArgs(pendingKey, e.KeyChar.ToString()));
            pendingKey = Keys.None;
        }

        static bool Typing(Keys key)
        {
            return (key >= Keys.A && key <= Keys.Z) || (key >= Keys.D0 && key <= Keys.D9)
                || (key >= Keys.NumPad0 && key <= Keys.Divide && key != Keys.Separator)
                || (key >= Keys.OemSemicolon && key <= Keys.OemBackslash) || key == Keys.Space;
        }
    }
}
