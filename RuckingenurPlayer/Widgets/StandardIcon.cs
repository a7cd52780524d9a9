/*
 * Shows one of the StandardIcons images, rotated in 90-degree steps. Setting either Icon or
 * Rotation reloads the rotated surface through LoadIcon and caches its size, which GetBoundingBox
 * then uses, so the box follows the last successful load. The icon is serialized as its integer
 * enum value and restored with a cast.
 */
using System;
using SdlDotNet.Graphics;
using System.Drawing;
using SdlDotNet.Core;

namespace RuckingenurPlayer.Widgets
{
    class StandardIcon : Widget
    {
        private StandardIcons m_icon;
        private int m_rotation;
        /// <summary>
        /// Cached from the last non-null surface produced by LoadIcon; it stays 0x0 until one
        /// loads.
        /// </summary>
        Size boundingBoxSize;
        Surface srfIcon;

        [System.ComponentModel.Description("(StandardIcon) The icon to display.")]
        [System.ComponentModel.Category("Specific Properties")]
        public StandardIcons Icon
        {
            get { return m_icon; }
            set
            {
                m_icon = value;
                LoadIcon();
            }
        }

        [System.ComponentModel.Description("(Int) Rotation of icon, in degrees. Possible values are 0, 90, 180, and 270.")]
        [System.ComponentModel.Category("Specific Properties")]
        public int Rotation
        {
            get { return m_rotation; }
            set
            {
                // Normalises to 0, 90, 180 or 270 by taking the absolute value modulo 360 and
                // rounding down to a multiple of 90: 359 becomes 270, -100 becomes 90, and -90
                // becomes 90 rather than 270.
                m_rotation = Math.Abs(value) % 360;
                m_rotation = (m_rotation / 90) * 90;
                LoadIcon();
            }
        }

        public StandardIcon(Level level) : base(level)
        {
            DisplayLevel = 20;
            // Setting Icon here loads the image at the default rotation of 0.
            Icon = StandardIcons.UnmarkedChip;
        }

        private void LoadIcon()
        {
            // The image key is "icon_" followed by the enum member name, for example
            // icon_UnmarkedChip for the default.
            srfIcon = ResourceDatabase.GetImage("icon_" + Icon.ToString()).CreateRotatedSurface(this.Rotation, false);
            if (srfIcon != null) boundingBoxSize = new Size(srfIcon.Width, srfIcon.Height);
        }

        public override System.Drawing.Rectangle GetBoundingBox()
        {
            return new Rectangle(new Point(X, Y), boundingBoxSize);
        }

        public override void Draw(SdlDotNet.Graphics.Surface srfScreen, bool selected, bool highlightClickRegions)
        {
            if (srfIcon != null)
                srfScreen.Blit(srfIcon, new Point(X, Y));
            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            return "StandardIcon" +
                ";name=" + Name +
                ";x=" + X +
                ";y=" + Y +
                ";displaylevel=" + DisplayLevel +
                ";icon=" + (int)Icon +
                ";rotation=" + Rotation;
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
                    case "displaylevel": this.DisplayLevel = Int32.Parse(varSplit[1]); break;
                    // Icon and Rotation each trigger a reload, so a record with both loads the
                    // image twice; whichever comes last still sees the other's current value.
                    case "icon": this.Icon = (StandardIcons)Int32.Parse(varSplit[1]); break;
                    case "rotation": this.Rotation = Int32.Parse(varSplit[1]); break;
                }
            }
        }
        public override bool HitTest(System.Drawing.Point mouseLocation)
        {
            return this.GetBoundingBox().Contains(new Point(this.X + mouseLocation.X, this.Y + mouseLocation.Y));
        }
        public override string ToString()
        {
            return this.Name + " [StandardIcon]";
        }
    }
}
