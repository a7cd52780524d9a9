/*
 * Places a colored push button in a level. The constructor sets its defaults, and Draw paints two
 * overlapping fills in ButtonColor with the "button" image on top. Serialize and Deserialize
 * convert the widget to and from a line of semicolon-separated key=value pairs. GetBoundingBox
 * returns a fixed 44 by 42 box, which Draw uses for the selection outline and HitTest uses for
 * picking.
 */
using System;
using System.Drawing;
using SdlDotNet.Graphics;

namespace RuckingenurEditor.Widgets
{
    class Button : Widget
    {
        Color m_color;
        
        public Button(Level level)
            : base(level)
        {
            DisplayLevel = 10;
            // Lists the one script event this widget offers, in "name: description" form, for
            // level authors.
            ScriptActions = "pressed: Called when the button is pressed.";
            ButtonColor = Color.Yellow;
        }

        [System.ComponentModel.Category("Specific Properties"), System.ComponentModel.Description("(Color) Color of the button.")]
        public Color ButtonColor
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public override Rectangle GetBoundingBox()
        {
            return new Rectangle(X, Y, 44, 42);
        }

        public override void Draw(Surface srfScreen, bool selected)
        {
            // The two fills are 2 pixels apart and are drawn before the image, so the "button"
            // image is drawn over the color.
            srfScreen.Fill(new Rectangle(X + 2, Y + 6, 38, 34), m_color);
            srfScreen.Fill(new Rectangle(X + 4, Y + 2, 38, 32), m_color);
            srfScreen.Blit(ResourceDatabase.GetImage("button"), new Point(X, Y));

            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // The color is written as three comma-separated channels, so yellow gives
            // "color=255,255,0". Alpha is not stored.
            return "Button" +
                ";name=" + Name +
                ";x=" + X +
                ";y=" + Y +
                ";color=" + m_color.R + "," + m_color.G + "," + m_color.B +
                ";displaylevel=" + DisplayLevel;
        }

        public override void Deserialize(string serialData)
        {
            foreach (string pair in serialData.Split(";".ToCharArray()))
            {
                // Splitting on both '=' and ',' turns "color=255,255,0" into four pieces, so
                // FromArgb reads R, G and B from indexes 1 to 3. A piece with no '=', such as the
                // leading "Button" tag, yields one element and is skipped.
                string[] varSplit = pair.Split("=,".ToCharArray());
                if (varSplit.Length >= 2)
                    switch (varSplit[0].ToLower())
                    {
                        case "name":
                            Name = varSplit[1];
                            break;
                        case "x":
                            X = int.Parse(varSplit[1]);
                            break;
                        case "y":
                            Y = int.Parse(varSplit[1]);
                            break;
                        case "color":
                            ButtonColor = Color.FromArgb(int.Parse(varSplit[1]), int.Parse(varSplit[2]), int.Parse(varSplit[3]));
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
            return Name + " [Button]";
        }
    }
}
