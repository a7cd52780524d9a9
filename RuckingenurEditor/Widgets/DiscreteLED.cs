using System;
using System.ComponentModel;
using SdlDotNet.Graphics;
using System.Drawing;
using System.Windows.Forms;

namespace RuckingenurEditor.Widgets
{
    /// <summary>
    /// This is a fixed 14 by 14 LED whose only saved setting, apart from position and layer, is its
    /// on color.
    /// </summary>
    class DiscreteLED : Widget
    {
        private Color m_color;

        public DiscreteLED(Level level)
            : base(level) 
        {
            DisplayLevel = 15;
            ScriptProperties = "enabled (Boolean): Sets if LED is on or off.";
            LightColor = Color.Red;
        }

        [Category("Specific Properties"), Description("(Color) Color of the LED when on (darker when off).")]
        public Color LightColor
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public override Rectangle GetBoundingBox()
        {
            return new Rectangle(X, Y, 14, 14);
        }

        public override void Draw(Surface srfScreen, bool selected)
        {
            // First draw the LED itself, which has a translucent transparent hole for supporting
            // alpha blend effects (vacuum fluorescent displays, etc), and then blit a foreground
            // image over that after to add the outlines, black portions of the LED, etc.

            srfScreen.Fill(new Rectangle(X + 2, Y + 2, 10, 10), Color.FromArgb(m_color.R / 2, m_color.G / 2, m_color.B / 2));  // fill it darker

            srfScreen.Blit(ResourceDatabase.GetImage("led"), new Point(X, Y));

            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            return "DiscreteLED"
                    + ";name=" + Name
                    + ";x=" + X
                    + ";y=" + Y
                    + ";color=" + m_color.R + "," + m_color.G + "," + m_color.B
                    + ";displaylevel=" + DisplayLevel;
        }

        public override void Deserialize(String serialData)
        {
            // turn one long comma and semicolon delimited string into an array of strings (split along the semicolons)
            foreach (string str in serialData.Split(";".ToCharArray()))
            {
                // each of these variables should be of the form "name=value"
                string[] var = str.Split("=,".ToCharArray());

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
                    case "color":
                        // This expects exactly three numbers after "color="; fewer throws an index
                        // error and more are ignored.
                        LightColor = Color.FromArgb(int.Parse(var[1]), int.Parse(var[2]), int.Parse(var[3]));
                        break;
                    case "displaylevel":
                        DisplayLevel = int.Parse(var[1]);
                        break;
                }
            }
        }

        public override bool HitTest(Point mouseLocation)
        {
            return GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y));
        }

        public override String ToString()
        {
            return Name + " [DiscreteLED]";
        }
    }
}
