/*
 * Defines an invisible, resizable rectangle that the editor shows as a yellow outline and that
 * offers "mousedown" and "mouseup" script actions. Its X, Y, Width and Height give the bounding
 * box shared by Draw and HitTest. Serialize and Deserialize turn the region into a
 * semicolon-separated key=value line and back again.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using SdlDotNet.Graphics;

namespace RuckingenurEditor.Widgets
{
    class ClickRegion : Widget
    {
        int m_width;
        /// <summary>
        /// Width of the click region
        /// </summary>
        [CategoryAttribute("Specific Properties"),
            DescriptionAttribute("(Int) Width of the click region, in pixels.")]
        public int Width
        {
            get { return this.m_width; }
            set { m_width = value; }
        }

        int m_height;
        /// <summary>
        /// Height of the click region
        /// </summary>
        [CategoryAttribute("Specific Properties"),
            DescriptionAttribute("(Int) Height of the click region, in pixels.")]
        public int Height
        {
            get { return this.m_height; }
            set { m_height = value; }
        }

        public ClickRegion(Level level) : base(level)
        {
            // Regions start at display level 40 and 100 by 100 pixels. ScriptActions lists the
            // event names a script can handle, one per line separated by CRLF.
            DisplayLevel = 40;
            Width = 100;
            Height = 100;
            ScriptActions = "mousedown: Called on mouse down.\r\nmouseup: Called on mouse up.";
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
            // Only a 3-pixel yellow outline is drawn with no fill, so widgets beneath the region
            // stay visible in the editor.
            DrawRectangle(srfScreen, GetBoundingBox(), Color.Yellow, 3);

            // Show mouse over
            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        /// <summary>
        /// Convert into string
        /// </summary>
        public override string Serialize()
        {
            // Width and height are stored with the position because the region has no other source
            // for its size. Name must be free of ';' and '=' to survive the round trip.
            return "ClickRegion;" +
                "name=" + Name + ";" +
                "x=" + X + ";" +
                "y=" + Y + ";" +
                "width=" + Width + ";" +
                "height=" + Height + ";" +
                "displaylevel=" + DisplayLevel;
        }

        /// <summary>
        /// Recover structure from string
        /// </summary>
        public override void Deserialize(string serialData)
        {
            // Each ';'-separated token is split on '='. Only tokens with exactly two parts are
            // applied, so the "ClickRegion" type token is ignored.
            string[] aryStrings = serialData.Split(";".ToCharArray());
            foreach (string token in aryStrings)
            {
                string[] s = token.Split("=".ToCharArray());
                if (s.Length == 2)
                {
                    // Lower-casing the key makes "Width=" and "width=" equivalent. A missing key
                    // leaves the constructor default in place, such as 100 for width.
                    switch (s[0].ToLower())
                    {
                        case "name":
                            Name = s[1];
                            break;
                        case "x":
                            // A non-numeric value makes int.Parse throw, and Deserialize stops
                            // partway with earlier fields already assigned.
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
            // mouseLocation is shifted by X and Y before the containment check, so it is compared
            // as if measured from the region's own corner. With X=50, Width=100 and mouse X=20,
            // the point becomes 70, which lies in 50..149.
            return GetBoundingBox().Contains(new System.Drawing.Point(X + mouseLocation.X, Y+mouseLocation.Y));
        }
        public override string ToString()
        {
            return Name + " [ClickRegion]";
        }
    }
}
