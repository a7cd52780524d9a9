/*
 * Shows the icon of a part chosen from the StandardParts enum and holds the datasheet name linked
 * to it. Setting Part calls LoadIcon, which fetches the icon from ResourceDatabase and sizes the
 * bounding box from it. GetBoundingBox, HitTest and the selection outline all use that size. The
 * part is saved as its integer enum value and Datasheet as plain text.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using SdlDotNet.Core;
using SdlDotNet.Graphics;

namespace RuckingenurPlayer.Widgets
{
    class StandardPart : Widget
    {
        /// <summary>
        /// Starts at 0x0 and changes only when an icon is found, so a missing icon keeps the
        /// previous part's size.
        /// </summary>
        Size boundingBoxSize;
        Surface srfIcon;

        private string m_datasheet;
        private StandardParts m_part;

        /// <summary>
        /// (StandardPart) The part to display.
        /// </summary>
        [CategoryAttribute("Specific Properties"), DescriptionAttribute("(StandardPart) The part to display.")]
        public StandardParts Part
        {
            get { return m_part; }
            set { m_part = value; LoadIcon(); }
        }

        /// <summary>
        /// (String) The local image to be displayed in the datasheet window when this part is clicked.  Leaving it blank will display "No Component Selected", while using "unknown" will display "Unknown Component".
        /// </summary>
        [CategoryAttribute("Specific Properties"), DescriptionAttribute("(String) The local image to be displayed in the datasheet window when this part is clicked. Leaving it blank will display \"No Component Selected\", while using \"unknown\" will display \"Unknown Component\".")]
        public string Datasheet 
        {
            get { return m_datasheet; }
            set { m_datasheet = value; }
        }

        /// <summary>
        /// Constructor for StandardPart, which loads the Piezo Buzzer image as the part.
        /// </summary>
        /// <param name="level">Level instance to add this widget to.</param>
        public StandardPart(Level level)
            : base(level)
        {
            DisplayLevel = 10;
            // Assigning through the property loads the icon immediately, so the widget has a size
            // before it is first drawn.
            Part = StandardParts.PiezoBuzzer;
        }

        void LoadIcon()
        {
            // The key is built from the enum member's name, for example "part_PiezoBuzzer" for the
            // default part.
            srfIcon = ResourceDatabase.GetImage("part_" + Part);
            if (srfIcon != null) boundingBoxSize = new Size(srfIcon.Width, srfIcon.Height);
        }

        public override Rectangle GetBoundingBox()
        {
            return new Rectangle(new Point(X, Y), boundingBoxSize);
        }

        public override void Draw(Surface srfScreen, bool selected, bool highlightClickRegions)
        {
            // With no icon nothing is drawn, though a selected widget still gets its red outline.
            if (srfIcon != null) srfScreen.Blit(srfIcon, new Point(X, Y));
            if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // Because the part is written as a number, saved levels depend on the enum's numeric
            // values staying the same. A null Datasheet is written as an empty value.
            return "StandardPart;name=" + Name + ";x=" + X + ";y=" + Y + ";displaylevel=" + DisplayLevel + ";part=" + ((int)Part) + ";datasheet=" + Datasheet;
        }

        public override void Deserialize(string serialData)
        {
            foreach (string prop in serialData.Split(";".ToCharArray()))
            {
                string[] argarr = prop.Split("=".ToCharArray());
                if (argarr.Length == 2)
                {
                    switch (argarr[0].ToLower())
                    {
                        case "name":
                            Name = argarr[1];
                            break;
                        case "x":
                            X = int.Parse(argarr[1]);
                            break;
                        case "y":
                            Y = int.Parse(argarr[1]);
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse(argarr[1]);
                            break;
                        case "part":
                            // The cast accepts any integer, whether or not it names a member of
                            // the enum.
                            Part = (StandardParts)int.Parse(argarr[1]);
                            break;  
                        case "datasheet":
                            // The "datasheet=" written for an unset Datasheet loads back as an
                            // empty string, not null.
                            Datasheet = argarr[1];
                            break;
                    }
                }
            }
        }

        public override bool HitTest(Point mouseLocation)
        {
            // Adds the origin back to the relative point, so the test becomes 0 <= x < icon width
            // and 0 <= y < icon height.
            return (GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y)));
        }

        public override string ToString()
        {
            return Name + " [StandardPart]";
        }
    }
}
