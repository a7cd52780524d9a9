/*
 * Draws two dimmed digit cells under a frame image at a fixed size, and saves name, position,
 * light colour and display level as a semicolon-separated line of key=value fields. Deserialize
 * reads the same keys back in any order, so its key names must stay in step with Serialize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using SdlDotNet.Graphics;

namespace RuckingenurEditor.Widgets
{
    /// <summary>
    /// A two-digit seven-segment display. The editor shows both digits unlit; scripts set the
    /// value while the level plays.
    /// </summary>
    class LEDDisplay : Widget
    {
        Color m_color;

        /// <summary>
        /// Draw never uses the script value, so the editor only shows the unlit cells;
        /// ScriptProperties just describes what a script may set.
        /// </summary>
        public LEDDisplay(Level level)
            : base(level)
        {
            DisplayLevel = 10;
            ScriptProperties = "value (String): Value displayed. Two chars (# for blank, 0-9, A-F).";
            LightColor = Color.Red;
        }

        [CategoryAttribute("Specific Properties"), DescriptionAttribute("(Color) Color of the display when on (darker when off).")]
        public Color LightColor
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public override Rectangle GetBoundingBox()
        {
            // The size is fixed at 148 by 102 pixels whatever the colour, and the selection
            // outline in Draw uses this same rectangle.
            return new Rectangle(X, Y, 148, 102);
        }

        public override void Draw(Surface srfScreen, bool selected)
        {
            // Each unlit digit cell is the light colour at a third strength, under the frame image.
            for (int digitIndex = 0; digitIndex < 2; digitIndex++)
                srfScreen.Fill(new Rectangle(X + 18 + 64 * digitIndex, Y + 5, 60, 82), Color.FromArgb(m_color.R / 3, m_color.G / 3, m_color.B / 3));
            srfScreen.Blit(ResourceDatabase.GetImage("7seg"), new Point(X, Y));
            if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // Only R, G and B are written, comma-separated, so alpha is not kept; red saves as
            // color=255,0,0.
            return "LEDDisplay;name=" + Name + ";x=" + X + ";y=" + Y + ";color=" + m_color.R + "," + m_color.G + "," + m_color.B + ";displaylevel=" + DisplayLevel;
        }

        public override void Deserialize(string serialData)
        {
            foreach (string prop in serialData.Split(";".ToCharArray()))
            {
                // Splitting on both '=' and ',' turns color=255,0,0 into four pieces, which the
                // color case reads as indices 1 to 3; a name containing either character keeps
                // only its first piece.
                string[] argarr = prop.Split("=,".ToCharArray());
                if (argarr.Length >= 2)
                {
                    switch (argarr[0].ToLower())
                    {
                        case "name":
                            Name = argarr[1];
                            break;
                        case "x":
                            X = int.Parse(argarr[1]);
                            break;
                        case "y":
                            Y = int.Parse(argarr[1]);
                            break;
                        case "color":
                            LightColor = Color.FromArgb(int.Parse(argarr[1]), int.Parse(argarr[2]), int.Parse(argarr[3]));
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse(argarr[1]);
                            break;
                    }
                }
            }
        }

        public override bool HitTest(Point mouseLocation)
        {
            // The point tested is the widget position plus mouseLocation, so mouseLocation is read
            // as an offset from this widget.
            return (GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y)));
        }

        public override string ToString()
        {
            return Name + " [LEDDisplay]";
        }
    }
}
