/*
 * Places a straight wire of adjustable pixel length and color, pre-rendered to a cached surface.
 * The surface is horizontal for rotations 0 and 180 and vertical for 90 and 270. The Length,
 * Rotation and WireColor setters each rebuild it, and GetBoundingBox and Draw build it if it is
 * missing, so the selection box and HitTest match what is drawn. The 180 and 270 cases are made by
 * flipping the 0 and 90 surfaces. Serialize and Deserialize use semicolon-separated key=value
 * pairs, with the color written as R,G,B.
 */
using System;
using SdlDotNet.Graphics;
using System.Drawing;

namespace RuckingenurEditor.Widgets
{
    class Wire : Widget
    {
        int m_length;
        int m_rotation;
        Color m_color;
        Surface srfWire;

        [System.ComponentModel.Category("Specific Properties"), System.ComponentModel.Description("(Int) Length of the wire, in pixels.")]
        public int Length
        {
            get { return m_length; }
            set { m_length = value; BuildWire(); }
        }
        [System.ComponentModel.Category("Specific Properties"), System.ComponentModel.Description("(Int) Rotation of wire, in degrees. Possible values are 0, 90, 180, and 270.")]
        public int Rotation
        {
            get { return m_rotation; }
            // Same normalization as in TraceAngle: -90 gives 90, and 359 gives 270.
            set { m_rotation = Math.Abs(value) % 360 / 90 * 90; BuildWire(); }
        }
        [System.ComponentModel.Category("Specific Properties"), System.ComponentModel.Description("(Color) Color of the wire.")]
        public Color WireColor
        {
            get { return m_color; }
            set { m_color = value; BuildWire(); }
        }

        public Wire(Level level)
            : base(level)
        {
            DisplayLevel = 15;
            // Length's rebuild runs while the color is still the default value. WireColor's
            // assignment below rebuilds the surface again with the real color.
            Length = 200;
            Rotation = 0;
            WireColor = Color.Gray;
        }

        public override Rectangle GetBoundingBox()
        {
            if (srfWire == null)
                BuildWire();
            return new Rectangle(X, Y, srfWire.Width, srfWire.Height);
        }

        void BuildWire()
        {
            if (Rotation == 0 || Rotation == 180)
            {
                // The horizontal surface is 20 pixels longer than the wire and 20 tall, so Length
                // 200 gives 220 by 20.
                srfWire = new Surface(Length + 20, 20);
                srfWire.Transparent = true;
                srfWire.TransparentColor = System.Drawing.Color.Fuchsia;
                srfWire.Fill(Color.Fuchsia);
                // The black outline starts at x = 18 and ends in a short cap at x = 18 + Length.
                // The color fill starts at x = 8 and runs 10 pixels past Length, and "w_h" is
                // drawn last, over both.
                DrawRectangle(srfWire, new Rectangle(18, 0, Length, 10), Color.Black, 2);
                DrawRectangle(srfWire, new Rectangle(18 + Length, 2, 2, 6), Color.Black, 2);
                srfWire.Fill(new Rectangle(8, 2, Length + 10, 6), WireColor);
                srfWire.Fill(new Rectangle(6, 2, 6, 12), WireColor);
                srfWire.Blit(ResourceDatabase.GetImage("w_h"));

                if (Rotation == 180)
                {
                    // Flipping makes the wire extend from the other side. The crop keeps a Length
                    // + 20 by 20 area starting at (2, 2), and transparency is set again because
                    // the result is a new surface.
                    srfWire = srfWire.CreateFlippedHorizontalSurface().CreateSurfaceFromClipRectangle(new Rectangle(2, 2, Length + 20, 20));
                    srfWire.Transparent = true;
                    srfWire.TransparentColor = System.Drawing.Color.Fuchsia;
                }
            }
            else
            {
                // The vertical surface is 18 wide and Length + 18 tall, so Length 200 gives 18 by
                // 218. The "w_v" image sits at y = Length + 2, the bottom end.
                srfWire = new Surface(18, Length + 18);
                srfWire.Transparent = true;
                srfWire.TransparentColor = System.Drawing.Color.Fuchsia;
                srfWire.Fill(Color.Fuchsia);
                DrawRectangle(srfWire, new Rectangle(4, 2, 10, Length), Color.Black, 2);
                DrawRectangle(srfWire, new Rectangle(6, 0, 6, 2), Color.Black, 2);
                srfWire.Fill(new Rectangle(6, 2, 6, Length + 10), WireColor);
                srfWire.Blit(ResourceDatabase.GetImage("w_v"), new Point(0, Length + 2));
                
                if (Rotation == 270)
                {
                    // At 270 the 90 surface is flipped top to bottom, which moves the end image to
                    // the top.
                    srfWire = srfWire.CreateFlippedVerticalSurface();
                    srfWire.Transparent = true;
                    srfWire.TransparentColor = System.Drawing.Color.Fuchsia;
                }
            }
        }

        public override void Draw(Surface srfScreen, bool selected)
        {
            if (srfWire == null)
                BuildWire();
            srfScreen.Blit(srfWire, new Point(X, Y));

            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // The color is written last, as R,G,B. Alpha is not stored, so a loaded color is
            // opaque.
            return "Wire" +
                ";name=" + Name +
                ";x=" + X +
                ";y=" + Y +
                ";length=" + Length +
                ";rotation=" + Rotation +
                ";displaylevel=" + DisplayLevel +
                ";color=" + m_color.R + "," + m_color.G + "," + m_color.B;
        }

        public override void Deserialize(string serialData)
        {
            // Length, Rotation and color each go through a setter that rebuilds the surface, so
            // loading one wire can rebuild it up to three times.
            foreach (string pair in serialData.Split(";".ToCharArray()))
            {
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
                        case "length":
                            Length = int.Parse(varSplit[1]);
                            break;
                        case "rotation":
                            Rotation = int.Parse(varSplit[1]);
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse(varSplit[1]);
                            break;
                        case "color":
                            // After the "=," split, the channels are at indexes 1 to 3. Assigning
                            // through WireColor rebuilds the surface in the loaded color.
                            WireColor = Color.FromArgb(int.Parse(varSplit[1]), int.Parse(varSplit[2]), int.Parse(varSplit[3]));
                            break;
                    }
            }
        }

        public override bool HitTest(System.Drawing.Point mouseLocation)
        {
            return GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y));
        }

        public override string ToString()
        {
            return Name + " [Wire]";
        }
    }
}
