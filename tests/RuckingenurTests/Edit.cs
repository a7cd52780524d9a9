using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RuckingenurEditor;

namespace RuckingenurTests
{
    /// <summary>
    /// The editor's main form, shown as Program.Main shows it, with its handlers at hand.
    /// </summary>
    class Edit : IDisposable
    {
        public readonly frmMain Form;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ruck-" + Guid.NewGuid().ToString("N"));

        public Edit()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Folder);
            Form = new frmMain();
            Form.Show();
            Application.DoEvents();
        }

        public RuckingenurEditor.Level Level { get { return Get<RuckingenurEditor.Level>("openedLevel"); } }

        public T Get<T>(string field)
        {
            return (T)typeof(frmMain).GetField(field, Play.Any).GetValue(Form);
        }

        public void Set(string field, object value)
        {
            typeof(frmMain).GetField(field, Play.Any).SetValue(Form, value);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(frmMain).GetMethod(method, Play.Any).Invoke(Form, args);
        }

        /// <summary>
        /// The colour that the canvas shows at the point.
        /// </summary>
        public System.Drawing.Color Pixel(int x, int y)
        {
            return Get<SdlDotNet.Graphics.Surface>("srfScreen").GetColors(new System.Drawing.Rectangle(x, y, 1, 1))[0, 0];
        }

        /// <summary>
        /// Presses, moves or releases the left (or right) button on the canvas.
        /// </summary>
        public void Mouse(string handler, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            Call("pnlRender_" + handler, null, new MouseEventArgs(button, 1, x, y, 0));
        }

        /// <summary>
        /// Runs the action while the dialogs that open are answered, in turn, with the buttons of
        /// those texts; true if all were.
        /// </summary>
        public static bool Answer(Action action, params string[] buttons)
        {
            int answered = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                    foreach (Button b in Buttons(form))
                        if (b.Text.Replace("&", "") == buttons[answered] && form.Modal)
                        {
                            if (++answered == buttons.Length) timer.Stop();
                            b.PerformClick();
                            return;
                        }
            };
            timer.Start();
            action();
            timer.Stop();
            return answered == buttons.Length;
        }

        static System.Collections.Generic.IEnumerable<Button> Buttons(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button) yield return (Button)c;
                foreach (Button b in Buttons(c)) yield return b;
            }
        }

        public T Widget<T>(string kind, int x, int y) where T : RuckingenurEditor.Widget
        {
            T w = (T)Form.CreateWidget(kind);
            w.X = x;
            w.Y = y;
            Call("UpdateWidgetList");
            return w;
        }

        public void Menu(string item, params string[] answers)
        {
            Action click = () => Call(item + "ToolStripMenuItem_Click", null, EventArgs.Empty);
            if (answers.Length == 0) click();
            else Answer(click, answers);
        }

        public void Dispose()
        {
            Set("fileDirty", false);
            Form.Close();
            Form.Dispose();
        }
    }
}
