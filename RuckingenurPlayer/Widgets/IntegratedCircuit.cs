/*
 * Draws a chip as a strip of tiles whose length grows with the pin-row count: one end image,
 * Size-2 repeated middle images and a closing end image. The strip runs along Y when Alignment is
 * true and along X when false. GetBoundingBox computes the same extent arithmetically, so the tile
 * offsets in Draw and the formula there must change together. Serialize and Deserialize round-trip
 * name, position, alignment, size, display level and datasheet as semicolon-separated key=value
 * pairs.
 */
using System;
using SdlDotNet.Graphics;
using System.Drawing;

namespace RuckingenurPlayer.Widgets
{
    class IntegratedCircuit : Widget
    {
        private bool m_alignment;
        private int m_size;
        private string m_datasheet;

        [System.ComponentModel.Description("(Boolean) True=Vertical, False=Horizontal.")]
        [System.ComponentModel.Category("Specific Properties")]
        public bool Alignment
        {
            get { return m_alignment; }
            set
            {
                m_alignment = value;
            }
        }

        [System.ComponentModel.Description("(Int) Number of rows of pins on the chip.")]
        [System.ComponentModel.Category("Specific Properties")]
        public int Size
        {
            get { return m_size; }
            set
            {
                // Values below 2 are clamped to 2, so the middle-tile count Size-2 never goes
                // negative; Deserialize also passes through this setter.
                if (value < 2) m_size = 2;
                else m_size = value;
            }
        }

        [System.ComponentModel.Description("(String) The local image to be displayed in the datasheet window when this part is clicked. Leaving it blank will display \"No Component Selected\", while using \"unknown\" will display \"Unknown Component\".")]
        [System.ComponentModel.Category("Specific Properties")]
        public string Datasheet
        {
            get { return this.m_datasheet; }
            set { this.m_datasheet = value; }
        }


        /// <summary>
        /// Defaults to a vertical chip with 4 pin rows at display level 10.
        /// </summary>
        public IntegratedCircuit(Level level)
            : base(level)
        {
            this.Size = 4;
            this.Alignment = true;
            this.DisplayLevel = 10;
        }

        public override System.Drawing.Rectangle GetBoundingBox()
        {
            // The long side is 60 + 24*(Size-2) and the short side is 90; for example, Size 4
            // vertical gives a box 90 wide by 108 tall.
            if (this.Alignment)
                return new Rectangle(this.X, this.Y, 90, 60 + 24 * (this.Size - 2));
            else
                return new Rectangle(this.X, this.Y, 60 + 24 * (this.Size - 2), 90);
        }

        public override void Draw(SdlDotNet.Graphics.Surface srfScreen, bool selected, bool highlightClickRegions)
        {
            if (Alignment)
            {
                srfScreen.Blit(ResourceDatabase.GetImage("ic_v_1"), new Point(X, Y));
                // The closing tile sits 30 past the origin plus 24 per middle tile. For Size 4 the
                // middle tiles go at Y+30 and Y+54 and the closing tile at Y+78, which leaves 30
                // pixels for it within the 108-pixel box.
                srfScreen.Blit(ResourceDatabase.GetImage("ic_v_3"), new Point(X, Y + 30 + 24 * (Size - 2)));
                for (int i = 0; i < Size - 2; ++i)
                {
                    srfScreen.Blit(ResourceDatabase.GetImage("ic_v_2"), new Point(X, Y + 30 + 24 * i));
                }
            }
            else
            {
                srfScreen.Blit(ResourceDatabase.GetImage("ic_h_1"), new Point(X, Y));
                srfScreen.Blit(ResourceDatabase.GetImage("ic_h_3"), new Point(X + 30 + 24 * (Size - 2), Y));
                for (int i = 0; i < Size - 2; ++i)
                {
                    srfScreen.Blit(ResourceDatabase.GetImage("ic_h_2"), new Point(X + 30 + 24 * i, Y));
                }
            }

            if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            return "IntegratedCircuit" +
                ";name=" + Name +
                ";x=" + X +
                ";y=" + Y +
                ";alignment=" + this.Alignment +
                ";size=" + this.Size +
                ";displaylevel=" + this.DisplayLevel +
                ";datasheet=" + this.Datasheet;
        }
        public override void Deserialize(string serialData)
        {
            foreach (string a in serialData.Split(";".ToCharArray()))
            {
                string[] varSplit = a.Split("=".ToCharArray());
                if (varSplit.Length != 2) continue;
                switch (varSplit[0].ToLower())
                {
                    case "name": this.Name = varSplit[1]; break;
                    case "x": this.X = Int32.Parse(varSplit[1]); break;
                    case "y": this.Y = Int32.Parse(varSplit[1]); break;
                    // Boolean.Parse accepts the "True"/"False" text that Serialize produces from
                    // the bool.
                    case "alignment": this.Alignment = Boolean.Parse(varSplit[1]); break;
                    case "size": this.Size = Int32.Parse(varSplit[1]); break;
                    case "displaylevel": this.DisplayLevel = Int32.Parse(varSplit[1]); break;
                    // A null Datasheet serializes as an empty value, so "datasheet=" still splits
                    // into two parts and reads back as an empty string rather than null.
                    case "datasheet": this.Datasheet = varSplit[1]; break;
                }
            }
        }
        public override bool HitTest(System.Drawing.Point mouseLocation)
        {
            return this.GetBoundingBox().Contains(new Point(this.X + mouseLocation.X, this.Y + mouseLocation.Y));
        }
        public override string ToString()
        {
            return this.Name + " [IntegratedCircuit]";
        }
    }
}
