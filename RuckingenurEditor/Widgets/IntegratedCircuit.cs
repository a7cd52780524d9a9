/*
 * Places a chip of adjustable length in a level, drawn vertically or horizontally from three
 * images: one end cap, a middle section repeated for each pin row beyond two, and the other end
 * cap. Size sets both the drawn length and GetBoundingBox, so the selection outline and HitTest
 * follow the chip as it grows. Serialize writes the state as semicolon-separated key=value pairs,
 * and Deserialize reads them back through the property setters, so Size's lower bound also applies
 * on load.
 */
using System;
using System.Drawing;
using SdlDotNet.Graphics;
using System.ComponentModel;

namespace RuckingenurEditor.Widgets
{
    class IntegratedCircuit : Widget
    {
        bool m_alignment;
        int m_size;
        string m_datasheet;

        [Category("Specific Properties"), Description("(Boolean) True=Vertical, False=Horizontal.")]
        public bool Alignment
        {
            get { return m_alignment; }
            set { m_alignment = value; }
        }

        [Category("Specific Properties"), Description("(Int) Number of rows of pins on the chip.")]
        public int Size
        {
            get { return m_size; }
            // Sizes below 2 are raised to 2, so the (Size - 2) count of middle sections used by
            // drawing and bounds is never negative.
            set { if (value >= 2) m_size = value; else m_size = 2; }
        }

        [Category("Specific Properties"), Description("(String) The local image to be displayed in the datasheet window when this part is clicked. Leaving it blank will display \"No Component Selected\", while using \"unknown\" will display \"Unknown Component\".")]
        public string Datasheet
        {
            get { return m_datasheet; }
            set { m_datasheet = value; }
        }

        public IntegratedCircuit(Level level) : base(level)
        {
            Size = 4;
            Alignment = true;
            DisplayLevel = 10;
        }
        
        public override System.Drawing.Rectangle GetBoundingBox()
        {
            // Each row beyond 2 adds 24 pixels to the 60 pixels taken by the ends. Size 4 gives 60
            // + 2 * 24 = 108 pixels along the long side and 90 across.
            if (Alignment)
                return new Rectangle(X, Y, 90, ((Size - 2) * 24) + 60);
            else
                return new Rectangle(X, Y, ((Size - 2) * 24) + 60, 90);
        }

        public override void Draw(SdlDotNet.Graphics.Surface srfScreen, bool selected)
        {
            if (Alignment)
            {
                srfScreen.Blit(ResourceDatabase.GetImage("ic_v_1"), new Point(X, Y));
                // The closing cap starts after the 30-pixel opening cap and all middle sections.
                // For Size 4 the middles sit at Y + 30 and Y + 54, and the cap at Y + 78.
                srfScreen.Blit(ResourceDatabase.GetImage("ic_v_3"), new Point(X, Y + ((Size - 2) * 24) + 30));
                for (int i = 0; i < (Size - 2); i++)
                    srfScreen.Blit(ResourceDatabase.GetImage("ic_v_2"), new Point(X, Y + (24 * i) + 30));
            }
            else
            {
                srfScreen.Blit(ResourceDatabase.GetImage("ic_h_1"), new Point(X, Y));
                // Same layout as the vertical case, laid out along X instead of Y.
                srfScreen.Blit(ResourceDatabase.GetImage("ic_h_3"), new Point(X + ((Size - 2) * 24) + 30, Y));
                for (int i = 0; i < (Size - 2); i++)
                    srfScreen.Blit(ResourceDatabase.GetImage("ic_h_2"), new Point(X + (24 * i) + 30, Y));
            }
            
            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // Alignment is written with bool's ToString, which gives "True" or "False", and
            // bool.Parse accepts both on load.
            return "IntegratedCircuit" +
                ";name=" + Name +
                ";x=" + X +
                ";y=" + Y +
                ";alignment=" + Alignment +
                ";size=" + Size +
                ";displaylevel=" + DisplayLevel +
                ";datasheet=" + Datasheet;
        }

        public override void Deserialize(string serialData)
        {
            foreach (string pair in serialData.Split(";".ToCharArray()))
            {
                // Only '=' separates here, and a pair must split into exactly two pieces. The
                // leading "IntegratedCircuit" tag has no '=' and is skipped.
                string[] varSplit = pair.Split("=".ToCharArray());
                if (varSplit.Length == 2)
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
                        case "alignment":
                            Alignment = bool.Parse(varSplit[1]);
                            break;
                        case "size":
                            // Goes through the Size setter, so a stored value under 2 loads as 2.
                            Size = int.Parse(varSplit[1]);
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse(varSplit[1]);
                            break;
                        case "datasheet":
                            // A Datasheet that was never set is null, which string concatenation
                            // in Serialize writes as an empty value, so it loads back as an empty
                            // string.
                            Datasheet = varSplit[1];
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
            return Name + " [IntegratedCircuit]";
        }
    }
}
