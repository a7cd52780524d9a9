using System.Windows.Forms;

namespace RuckingenurEditor
{
    /// <summary>
    /// The panel under the canvas, double buffered so that redraws do not flicker.
    /// </summary>
    public class DoubleBufferedPanel : Panel
    {
        public DoubleBufferedPanel()
        {
            DoubleBuffered = true;
        }
    }
}
