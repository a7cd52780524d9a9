/*
 * Models a plain board widget: a green filled rectangle of settable size with a black 2-pixel
 * border and a red outline when selected. Its state is name, position, size and display level.
 * Serialize writes them as a semicolon-separated list that starts with the type name, and
 * Deserialize reads them back as key=value pairs, so the two methods must keep the same keys.
 */
using System;
using SdlDotNet.Graphics;
using System.Drawing;

namespace RuckingenurPlayer.Widgets
{
    class CircuitBoard : Widget
    {
        private int m_width, m_height;

        [System.ComponentModel.Description("(Int) Width of the circuit board, in pixels.")]
        [System.ComponentModel.Category("Specific Properties")]
        public int Width
        {
            get { return this.m_width; }
            set { this.m_width = value; }
        }

        [System.ComponentModel.Description("(Int) Height of the circuit board, in pixels.")]
        [System.ComponentModel.Category("Specific Properties")]
        public int Height
        {
            get { return m_height; }
            set { this.m_height = value; }
        }


        /// <summary>
        /// Defaults to a 300x200 board at display level 0, the lowest default among the widget
        /// types here (traces use 5, chips, switches and test points 10, icons and labels 20).
        /// </summary>
        public CircuitBoard(Level level)
            : base(level)
        {
            DisplayLevel = 0;
            Width = 300;
            Height = 200;
        }

        public override System.Drawing.Rectangle GetBoundingBox()
        {
            return new System.Drawing.Rectangle(this.X, this.Y, this.Width, this.Height);
        }

        public override void Draw(SdlDotNet.Graphics.Surface srfScreen, bool selected, bool highlightClickRegions)
        {
            srfScreen.Fill(this.GetBoundingBox(), Color.FromArgb(5, 105, 10));

            DrawRectangle(srfScreen, this.GetBoundingBox(), Color.Black, 2);

            if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            return "CircuitBoard" +
                ";name=" + this.Name +
                ";x=" + this.X +
                ";y=" + this.Y +
                ";width=" + this.Width +
                ";height=" + this.Height +
                ";displaylevel=" + this.DisplayLevel;
        }
        /// <summary>
        /// Entries that do not split into exactly two parts, such as the leading type name, are
        /// skipped, as are unknown keys. A non-numeric number throws from Int32.Parse. Values must
        /// not contain ';' or '='.
        /// </summary>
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
                    case "width": this.Width = Int32.Parse(varSplit[1]); break;
                    case "height": this.Height = Int32.Parse(varSplit[1]); break;
                    case "displaylevel": this.DisplayLevel = Int32.Parse(varSplit[1]); break;
                }
            }
        }
        /// <summary>
        /// mouseLocation is taken as an offset from the board's corner: with the board at (10,20),
        /// an offset of (5,5) tests (15,25), which lies inside a 300x200 box.
        /// </summary>
        public override bool HitTest(System.Drawing.Point mouseLocation)
        {
            return this.GetBoundingBox().Contains(new Point(this.X + mouseLocation.X, this.Y + mouseLocation.Y));
        }
        public override string ToString()
        {
            return this.Name + " [CircuitBoard]";
        }
    }
}
