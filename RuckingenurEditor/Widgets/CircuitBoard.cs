/*
 * Defines a resizable rectangular circuit-board widget for the level editor. Width and Height are
 * editable in a property grid under "Specific Properties", and together with X and Y they form the
 * bounding box used by Draw and HitTest. Serialize writes a semicolon-separated key=value line,
 * and Deserialize reads it back, so a board keeps its name, position, size and display level
 * through the level file.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using SdlDotNet.Graphics;

namespace RuckingenurEditor.Widgets
{
    class CircuitBoard : Widget
    {
        int m_width;
        /// <summary>
        /// Width of the circuit board
        /// </summary>
        [CategoryAttribute("Specific Properties"),
            DescriptionAttribute("(Int) Width of the circuit board, in pixels.")]
        public int Width
        {
            get { return this.m_width; }
            set { m_width = value; }
        }

        int m_height;
        /// <summary>
        /// Height of the circuit board
        /// </summary>
        [CategoryAttribute("Specific Properties"),
            DescriptionAttribute("(Int) Height of the circuit board, in pixels.")]
        public int Height
        {
            get { return this.m_height; }
            set 
            {
                m_height = value; 
            }
        }


        public CircuitBoard(Level level) : base(level)
        {
            // Boards start at display level 0 and 300 by 200 pixels. Deserialize overwrites only
            // the fields whose keys it finds and keeps the rest.
            DisplayLevel = 0;
            Width = 300;
            Height = 200;
        }

        /// <summary>
        /// Return the bounding box of this widget
        /// </summary>
        public override Rectangle GetBoundingBox()
        {
            return new Rectangle(X, Y, Width, Height);
        }


        /// <summary>
        /// Render the widget on the target surface
        /// </summary>
        public override void Draw(Surface srfScreen, bool selected)
        {
            // The green fill is drawn first and the 2-pixel black outline second, so the border
            // sits on top of the fill.
            srfScreen.Fill(GetBoundingBox(), Color.FromArgb(5,105,10));
            DrawRectangle(srfScreen, GetBoundingBox(), System.Drawing.Color.Black, 2);

            // Show mouse over
            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        /// <summary>
        /// Convert into string
        /// </summary>
        public override string Serialize()
        {
            // Values are written with no escaping, so a Name must not contain ';' or '=' if it is
            // to read back intact. The leading type token has no '=' and Deserialize skips it.
            return "CircuitBoard;"+
                "name="+Name+";"+
                "x="+X+";"+
                "y="+Y+";"+
                "width="+Width+";"+
                "height="+Height+";"+
                "displaylevel=" + DisplayLevel;
        }

        /// <summary>
        /// Recover structure from string
        /// </summary>
        public override void Deserialize(string serialData)
        {
            // Example: "CircuitBoard;name=b1;x=5;width=400" gives four tokens. The first is
            // ignored, and the others set Name, X and Width. Y, Height and DisplayLevel keep their
            // current values.
            string[] aryStrings = serialData.Split(";".ToCharArray());
            foreach (string token in aryStrings)
            {
                string[] s = token.Split("=".ToCharArray());
                // Tokens that do not split into exactly one key and one value are skipped, such as
                // the bare type name or a value holding a second '='.
                if (s.Length == 2)
                {
                    // Keys are matched case-insensitively, and unknown keys fall through the
                    // switch with no effect.
                    switch (s[0].ToLower())
                    {
                        case "name":
                            Name = s[1];
                            break;
                        case "x":
                            // int.Parse throws a FormatException on a non-numeric value. Fields
                            // set by earlier tokens stay changed.
                            X = int.Parse(s[1]);
                            break;
                        case "y":
                            Y = int.Parse(s[1]);
                            break;
                        case "width":
                            Width = int.Parse(s[1]);
                            break;
                        case "height":
                            Height = int.Parse(s[1]);
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse(s[1]);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Determine if something is clicked on
        /// </summary>
        public override bool HitTest(System.Drawing.Point mouseLocation)
        {
            // The widget's origin is added to mouseLocation before the test, so the result is true
            // when mouseLocation lies in 0..Width-1 by 0..Height-1. With X=10 and Width=300, a
            // mouse X of 295 becomes 305, which is inside 10..309.
            return GetBoundingBox().Contains(new System.Drawing.Point(X + mouseLocation.X, Y + mouseLocation.Y));
        }
        public override string ToString()
        {
            return Name + " [CircuitBoard]";
        }
    }
}
