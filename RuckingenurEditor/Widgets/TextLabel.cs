using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SdlDotNet.Graphics;

namespace RuckingenurEditor.Widgets
{
    class TextLabel : Widget
    {
        private string m_text = "";
        private int m_rotation;             // (In degrees) can be 0, 90, 180, or 270
        private int m_size = 0;             // size of the font to render (width of normal letter)
        private Color m_color;

        private Surface srfText;

        [Category("Specific Properties"), Description("(Int) Rotation of font, in degrees. Possible values are 0, 90, 180, and 270.")]
        public int Rotation
        {
            get { return m_rotation; }
            set
            {
                // Negative angles are folded to their absolute value and anything not a multiple
                // of 90 is rounded down, so -90 becomes 90 and 100 becomes 90; 0, 90, 180 and 270
                // are the only stored values.
                m_rotation = (Math.Abs(value) % 360 / 90) * 90;
                RenderText();
            }
        }

        [Category("Specific Properties"), Description("(Int) Font size to use when rendering text.")]
        public int Size
        {
            get { return m_size; }
            set
            {
                // Negative sizes are clamped to 0 rather than rejected, and the label is
                // re-rendered either way.
                if (value >= 0)
                    m_size = value;
                else
                    m_size = 0;

                RenderText();
            }
        }

        [Category("Specific Properties"), Description("(String) Text to render. Supports Chinese characters!")]
        public String Text
        {
            get { return m_text; }
            set
            {
                m_text = value;
                RenderText();
            }
        }

        [Category("Specific Properties"), Description("(Color) Color to use when rendering text.")]
        public Color TextColor
        {
            get { return m_color; }
            set
            {
                m_color = value;
                RenderText();
            }
        }

        public TextLabel(Level level)
            : base(level)
        {
            // Each property setter re-renders the text, so this constructor renders several times;
            // Text is set before TextColor, so the early renders use the default empty color.
            DisplayLevel = 20;
            Size = 16;
            Rotation = 0;
            Text = "TextLabel/文字标签";
            TextColor = Color.Black;
        }

        // re-render all of our text images as one image
        private void RenderText()
        {
            // render all lines of text

            SdlDotNet.Graphics.Font font = ResourceDatabase.GetFont("uming:" + Size);
            // The font is looked up by size on every render, so changing Size picks a different
            // font entry named "uming:" plus the size.
            Surface srfTextLines = font.Render(Text, TextColor, false);

            // rotate, and then "scale double", so our image will match the SubSurface locations, which are at half-scale...

            if (srfText != null) srfText.Dispose();
            srfText = srfTextLines.CreateRotatedSurface(Rotation, false).CreateScaleDoubleSurface();
            srfTextLines.Dispose();
            return;
        }

        public override Rectangle GetBoundingBox()
        {
            // re-render image if none exists
            if (srfText == null)
                RenderText();

            // we need to return a Rectangle in "screen" size, not "desktop" size
            Rectangle rect = srfText.Rectangle;

			// set the proper screen location
            rect.X = X;
            // The rectangle keeps the rendered surface's width and height, which already include
            // the rotation and the doubling, and only takes its position from the widget.
            rect.Y = Y;

            return rect;
        }

        public override void Draw(Surface srfScreen, bool selected)
        {
            // re-render image if none exists
            if (srfText == null)
                RenderText();

            srfScreen.Blit(srfText, new Point(X, Y));

            // draw a box around the image if we're in the middle of editing it...

            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // Text must stay last and follow the single '!' because it may itself contain ';',
            // '=', ',' or '!', which would break the field split.
            return "TextLabel"
                    + ";name=" + Name
                    + ";x=" + X
                    + ";y=" + Y
                    + ";displaylevel=" + DisplayLevel
                    + ";rotation=" + Rotation
                    + ";size=" + Size
                    + ";color=" + m_color.R + "," + m_color.G + "," + m_color.B
                    + "!"             // the exclamation mark signals the start of Text, which can have any characters
                    + Text;
        }

        public override void Deserialize(String serialData)
        {
            // extract text, as it's the only unlimited field we have...
            int i = serialData.IndexOf('!');

            if (i >= 0)
            {
                // The first '!' starts the text, so a '!' in the name or any earlier field would
                // cut the text short on load.
                Text = serialData.Substring(i + 1);
                serialData = serialData.Substring(0, i);
            }
            else
            {
                // A line with no '!' leaves every field at its constructor default, text included.
                MessageBox.Show("Error parsing serialized TextLabel.");
                return;
            }

            // now process the widget properties..
            foreach (string str in serialData.Split(";".ToCharArray()))
            {
                // each of these variables should be of the form "name=value"
                string[] var = str.Split("=,".ToCharArray());

                // Fields are also split on commas, so a name containing ',' or '=' keeps only its
                // first piece.
                if (var.Length < 2)
                    continue;

                switch (var[0].ToLower())
                {
                    case "name":
                        Name = var[1];
                        break;
                    case "x":
                        X = int.Parse(var[1]);
                        break;
                    case "y":
                        Y = int.Parse(var[1]);
                        break;
                    case "rotation":
                        Rotation = int.Parse(var[1]);
                        break;
                    case "size":
                        Size = int.Parse(var[1]);
                        break;
                    case "displaylevel":
                        DisplayLevel = int.Parse(var[1]);
                        break;
                    case "color":
                        TextColor = Color.FromArgb(int.Parse(var[1]), int.Parse(var[2]), int.Parse(var[3]));
                        break;
                }
            }
        }

        public override bool HitTest(Point mouseLocation)
        {
            // The point tested is the widget position plus the mouse location, so mouseLocation is
            // treated as an offset from this widget.
            return GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y));
        }

        public override String ToString()
        {
            return Name + " [TextLabel]";
        }
    }
}
