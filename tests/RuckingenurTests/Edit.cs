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
        /// Presses, moves or releases the left (or right) button on the canvas.
        /// </summary>
        public void Mouse(string handler, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            Call("pnlRender_" + handler, null, new MouseEventArgs(button, 1, x, y, 0));
        }

        public void Dispose()
        {
            Set("fileDirty", false);
            Form.Close();
            Form.Dispose();
        }
    }
}
