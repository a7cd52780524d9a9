/*
 * A probe point widget drawn from the "tp" image with a fixed 22x22 box, carrying an integer ID
 * that is saved and loaded with its position and display level.
 */
using System;
using SdlDotNet.Graphics;
using System.Drawing;

namespace RuckingenurEditor.Widgets
{
    /// <summary>
    /// A fixed 22x22 probe point. Its ID is what scripts receive, and nothing here requires IDs to
    /// be unique.
    /// </summary>
    class TestPoint : Widget
    {
        /// <summary>
        /// Defaults to 0 until set or deserialized.
        /// </summary>
        int m_id;

        public TestPoint(Level level)
            : base(level)
        {
            DisplayLevel = 10;
        }

        [System.ComponentModel.Description("(Int) Value passed via pointId to script functions.")]
        [System.ComponentModel.Category("Specific Properties")]
        public int ID
        {
            get { return this.m_id; }
            set { this.m_id = value; }
        }

        public override System.Drawing.Rectangle GetBoundingBox()
        {
            // The box is fixed and does not follow the size of the "tp" image, so the selection
            // outline and hit area stay 22x22.
            return new Rectangle(X, Y, 22, 22);
        }

        public override void Draw(SdlDotNet.Graphics.Surface srfScreen, bool selected)
        {
            // The image is looked up on every draw rather than cached.
            srfScreen.Blit(ResourceDatabase.GetImage("tp"), new Point(X, Y));

            if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            return "TestPoint" +
                ";name=" + this.Name +
                ";x=" + this.X +
                ";y=" + this.Y +
                ";displaylevel=" + this.DisplayLevel +
                ";id=" + this.ID;
        }
        public override void Deserialize(string serialData)
        {
            // Tokens without exactly one '=' are skipped, including the leading "TestPoint" tag.
            // Keys match case-insensitively, and an unparsable number throws FormatException.
            foreach (string a in serialData.Split(";".ToCharArray()))
            {
                string[] varSplit = a.Split("=".ToCharArray());
                if (varSplit.Length != 2) continue;
                switch (varSplit[0].ToLower())
                {
                    case "name": this.Name = varSplit[1]; break;
                    case "x": this.X = Int32.Parse(varSplit[1]); break;
                    case "y": this.Y = Int32.Parse(varSplit[1]); break;
                    case "displaylevel": this.DisplayLevel = Int32.Parse(varSplit[1]); break;
                    case "id": this.ID = Int32.Parse(varSplit[1]); break;
                }
            }
        }
        public override bool HitTest(System.Drawing.Point mouseLocation)
        {
            // mouseLocation is treated as an offset from the widget's corner: adding X and Y back
            // means the test is true only for offsets 0 to 21 on each axis.
            return this.GetBoundingBox().Contains(new Point(this.X + mouseLocation.X, this.Y + mouseLocation.Y));
        }
        public override string ToString()
        {
            return this.Name + " [TestPoint]";
        }
    }
}
