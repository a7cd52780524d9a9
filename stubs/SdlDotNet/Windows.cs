// Stand-in for the SdlDotNet media library's SurfaceControl (SdlDotNet.Windows): a PictureBox
// that shows the last surface blitted to it.
using System.Drawing;
using System.Windows.Forms;
using SdlDotNet.Graphics;

namespace SdlDotNet.Windows
{
    public class SurfaceControl : PictureBox
    {
        public void Blit(Surface surface)
        {
            Image shown = Image;
            Image = (Image)surface.Bitmap.Clone();
            if (shown != null) shown.Dispose();
        }
    }
}
