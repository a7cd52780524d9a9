/*
 * Defines a rectangular widget that has no visible content of its own and raises script events
 * when it is pressed. Its size is stored in two fields behind Width and Height, and GetBoundingBox
 * joins them with the inherited X and Y. Drawing, the selection outline and hit testing all use
 * that box. Serialize writes a semicolon-separated line of key=value pairs that Deserialize reads
 * back, and mouse presses are passed on as named events through OnWidgetEvent.
 */
using System;
using System.Drawing;
using SdlDotNet.Graphics;
using SdlDotNet.Core;

namespace RuckingenurPlayer.Widgets
{
    /// <summary>
    /// An invisible rectangle that responds to clicks. It is drawn only as an inverted area while
    /// highlighting is on.
    /// </summary>
    class ClickRegion : Widget
    {
        /// <summary>
        /// Size in pixels, set to 100 by 100 in the constructor and changed only through Width and
        /// Height, with no range check.
        /// </summary>
        private int m_width, m_height;

        [System.ComponentModel.Description("(Int) Width of the click region, in pixels.")]
        [System.ComponentModel.Category("Specific Properties")]
        public int Width
        {
            get { return this.m_width; }
            set { this.m_width = value; }
        }

        [System.ComponentModel.Description("(Int) Height of the click region, in pixels.")]
        [System.ComponentModel.Category("Specific Properties")]
        public int Height
        {
            get { return this.m_height; }
            set { this.m_height = value; }
        }


        public ClickRegion(Level level)
            : base(level)
        {
            this.DisplayLevel = 40;
            this.Width = 100;
            this.Height = 100;

            // Lists the event names this widget raises, one per line, matching the strings passed
            // in MouseDown and MouseUp.
            ScriptActions = "mousedown: Called on mouse down.\r\nmouseup: Called on mouse up.";
        }

        public override System.Drawing.Rectangle GetBoundingBox()
        {
            return new Rectangle(this.X, this.Y, this.Width, this.Height);
        }

        public override void Draw(SdlDotNet.Graphics.Surface srfScreen, bool selected, bool highlightClickRegions)
        {
            if (highlightClickRegions)
            {
                Rectangle boundingBox = this.GetBoundingBox();
                srfScreen.Lock();
                // Reads the pixels under the region so they can be inverted in place; the surface
                // stays locked until the write-back.
                Color[,] pixels = srfScreen.GetColors(this.GetBoundingBox());

                // The first index is the column and the second the row, over the same box that
                // sized the array read above.
                for (int i = 0; i < boundingBox.Width; i++)
                {
                    for (int j = 0; j < boundingBox.Height; j++)
                    {
                        // Inverts each RGB channel, for example (5,105,10) becomes (250,150,245);
                        // alpha is not kept.
                        pixels[i, j] = System.Drawing.Color.FromArgb(255 - pixels[i, j].R, 255 - pixels[i, j].G, 255 - pixels[i, j].B);
                    }
                }

                // Writes the inverted block back at (X, Y), the origin of the box it was read
                // from.
                srfScreen.SetPixels(new Point(this.X, this.Y), pixels);
                srfScreen.Unlock();
            }

            // The red selection outline is drawn after the inversion, so the outline itself is not
            // inverted.
            if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // With name "r1" at (10,20) and the constructor defaults, this gives
            // "ClickRegion;name=r1;x=10;y=20;width=100;height=100;displaylevel=40".
            return "ClickRegion" +
                ";name=" + this.Name +
                ";x=" + this.X +
                ";y=" + this.Y +
                ";width=" + this.Width +
                ";height=" + this.Height +
                ";displaylevel=" + this.DisplayLevel;
        }
        public override void Deserialize(string serialData)
        {
            // The leading "ClickRegion" token has no '=' and is skipped. Keys missing from the
            // data keep their current values, and unknown keys are ignored.
            foreach (string a in serialData.Split(";".ToCharArray()))
            {
                // Splits only on '=', so a field must hold exactly one '=' to be read.
                string[] varSplit = a.Split("=".ToCharArray());
                if (varSplit.Length != 2) continue;
                switch (varSplit[0].ToLower())
                {
                    case "name": this.Name = varSplit[1]; break;
                    // Int32.Parse throws on non-numeric text, which ends the loop with the earlier
                    // fields already set.
                    case "x": this.X = Int32.Parse(varSplit[1]); break;
                    case "y": this.Y = Int32.Parse(varSplit[1]); break;
                    case "width": this.Width = Int32.Parse(varSplit[1]); break;
                    case "height": this.Height = Int32.Parse(varSplit[1]); break;
                    case "displaylevel": this.DisplayLevel = Int32.Parse(varSplit[1]); break;
                }
            }
        }
        public override bool HitTest(System.Drawing.Point mouseLocation)
        {
            return this.GetBoundingBox().Contains(new Point(this.X + mouseLocation.X, this.Y + mouseLocation.Y));
        }
        public override string ToString()
        {
            return this.Name + " [ClickRegion]";
        }

        /// <summary>
        /// Raises "mousedown" and "mouseup", the script actions declared above.
        /// </summary>
        public override void MouseDown(Point mousePosition)
        {
            // Carries the widget's Name so listeners can tell which region fired.
            OnWidgetEvent(new WidgetEventArgs(Name, "mousedown"));
        }

        public override void MouseUp()
        {
            OnWidgetEvent(new WidgetEventArgs(Name, "mouseup"));
        }
    }
}
