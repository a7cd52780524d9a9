/*
 * Places a text display in a level, sized in character cells, whose preview shows a row of sample
 * digits in ForeColor over BackColor. GetBoundingBox converts the cell counts to pixels. Draw
 * fills, writes text and outlines within that box, and HitTest uses the same box. Serialize writes
 * semicolon-separated key=value pairs with each color as R,G,B, and Deserialize reads them back
 * through the property setters.
 */
using System;
using System.Drawing;
using SdlDotNet.Graphics;

namespace RuckingenurEditor.Widgets
{
    class LCDDisplay : Widget
    {
        /// <summary>
        /// Sample text used for the preview. A Width beyond these 100 characters shows all of them.
        /// </summary>
        string TestString = "0123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890123456789";
        Color m_fcolor;
        Color m_bcolor;
        int m_width;
        int m_height;
        
        public LCDDisplay(Level level)
            : base(level)
        {
            DisplayLevel = 15;
            // Lists the one value scripts can set, in "name (type): description" form.
            ScriptProperties = "value (String): Text displayed on the display.";
            ForeColor = Color.Black;
            BackColor = Color.LightGray;
            Width = 8;
            Height = 6;
        }

        [System.ComponentModel.Category("Specific Properties"), System.ComponentModel.Description("(Color) Text color of the display.")]
        public Color ForeColor
        {
            get { return m_fcolor; }
            set { m_fcolor = value; }
        }
        [System.ComponentModel.Category("Specific Properties"), System.ComponentModel.Description("(Color) Background color of the display.")]
        public Color BackColor
        {
            get { return m_bcolor; }
            set { m_bcolor = value; }
        }
        [System.ComponentModel.Category("Specific Properties"), System.ComponentModel.Description("(Int) Width of the display, in characters.")]
        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }
        [System.ComponentModel.Category("Specific Properties"), System.ComponentModel.Description("(Int) Height of the display, in characters.")]
        public int Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public override Rectangle GetBoundingBox()
        {
            // Each character cell is 14 by 20 pixels, plus 4 pixels of margin on each side. The
            // default 8 by 6 display is 8 + 112 = 120 pixels wide and 8 + 120 = 128 tall.
            return new Rectangle(X, Y, 8 + 14 * Width, 8 + 20 * Height);
        }

        public override void Draw(Surface srfScreen, bool selected)
        {
            srfScreen.Fill(GetBoundingBox(), BackColor);
            // Only one row is previewed, and Height does not affect the text. Width is clamped
            // between 0 and the sample length so Substring stays in range; Width 8 renders
            // "01234567".
            Surface tempLetters = ResourceDatabase.GetFont("ProggySquareSZ:32").Render(TestString.Substring(0, Math.Max(0, Math.Min(Width, TestString.Length))), ForeColor, BackColor);
            srfScreen.Blit(tempLetters, new Point(X + 4, Y + 5));
            // A new text surface is rendered on every Draw call, so it is disposed right after the
            // blit.
            tempLetters.Dispose();
            // The black frame is drawn over the edge of the fill, and the red selection outline,
            // when present, goes on top of it.
            DrawRectangle(srfScreen, GetBoundingBox(), Color.Black, 2);
            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // Both colors are written as three comma-separated channels ("fcolor=R,G,B" and
            // "bcolor=R,G,B"). Alpha is not stored, and FromArgb with three values gives an opaque
            // color on load.
            return "LCDDisplay" +
                ";name=" + Name +
                ";x=" + X +
                ";y=" + Y +
                ";width=" + Width +
                ";height=" + Height +
                ";fcolor=" + m_fcolor.R + "," + m_fcolor.G + "," + m_fcolor.B +
                ";bcolor=" + m_bcolor.R + "," + m_bcolor.G + "," + m_bcolor.B +
                ";displaylevel=" + DisplayLevel;
        }

        public override void Deserialize(string serialData)
        {
            foreach (string pair in serialData.Split(";".ToCharArray()))
            {
                // Also splitting on ',' lets the color values arrive as separate pieces. The name is
                // read whole from the pair, so a ',' in it is kept.
                string[] varSplit = pair.Split("=,".ToCharArray());
                if (varSplit.Length >= 2)
                    switch (varSplit[0].ToLower())
                    {
                        case "name":
                            Name = pair.Substring(pair.IndexOf('=') + 1);
                            break;
                        case "x":
                            X = int.Parse(varSplit[1]);
                            break;
                        case "y":
                            Y = int.Parse(varSplit[1]);
                            break;
                        case "width":
                            Width = int.Parse(varSplit[1]);
                            break;
                        case "height":
                            Height = int.Parse(varSplit[1]);
                            break;
                        case "fcolor":
                            // After the "=," split, "fcolor=0,0,0" gives four pieces, so indexes 1
                            // to 3 hold the channels.
                            ForeColor = Color.FromArgb(int.Parse(varSplit[1]), int.Parse(varSplit[2]), int.Parse(varSplit[3]));
                            break;
                        case "bcolor":
                            BackColor = Color.FromArgb(int.Parse(varSplit[1]), int.Parse(varSplit[2]), int.Parse(varSplit[3]));
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse(varSplit[1]);
                            break;
                    }
            }
        }

        public override bool HitTest(Point mouseLocation)
        {
            return GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y));
        }

        public override string ToString()
        {
            return Name + " [LCDDisplay]";
        }
    }
}
