/*
 * Places a stock component chosen from the StandardParts enumeration, drawn as the image named
 * "part_" followed by the member's name. Setting Part reloads that image and resizes the bounding
 * box to match it, so Draw, the selection outline and HitTest all follow the chosen part.
 * Serialize stores Part as its integer value. Deserialize casts that integer back and assigns it
 * through the setter, which reloads the icon.
 */
using System;
using System.Drawing;
using SdlDotNet.Graphics;
using System.ComponentModel;

namespace RuckingenurEditor.Widgets
{
    class StandardPart : Widget
    {
        Surface srfIcon;
        StandardParts m_part;
        string m_datasheet;
        /// <summary>
        /// Holds the size of the last image loaded. If a lookup returns null, the earlier size
        /// stays and Draw blits nothing.
        /// </summary>
        Size boundingBoxSize;

        [Category("Specific Properties"), Description("(StandardPart) The part to display.")]
        public StandardParts Part
        {
            get { return m_part; }
            set { m_part = value; LoadIcon(); }
        }

        [Category("Specific Properties"), Description("(String) The local image to be displayed in the datasheet window when this part is clicked. Leaving it blank will display \"No Component Selected\", while using \"unknown\" will display \"Unknown Component\".")]
        public string Datasheet
        {
            get { return m_datasheet; }
            set { m_datasheet = value; }
        }

        public StandardPart(Level level)
            : base(level)
        {
            DisplayLevel = 10;
            // Assigning through the property rather than the field makes the constructor load the
            // icon and set the box size.
            Part = StandardParts.PiezoBuzzer;
        }

        void LoadIcon()
        {
            // PiezoBuzzer, for example, looks up "part_PiezoBuzzer".
            srfIcon = ResourceDatabase.GetImage("part_" + Part.ToString());
            if (srfIcon != null)
                boundingBoxSize = new Size(srfIcon.Width, srfIcon.Height);
        }
        
        public override Rectangle GetBoundingBox()
        {
            return new Rectangle(new Point(X, Y), boundingBoxSize);
        }

        public override void Draw(SdlDotNet.Graphics.Surface srfScreen, bool selected)
        {
            if (srfIcon != null)
                srfScreen.Blit(srfIcon, new Point(X, Y));
            
            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // Part is written as a number, so changing a member's numeric value changes which part
            // a saved level loads.
            return "StandardPart" +
                ";name=" + Name +
                ";x=" + X +
                ";y=" + Y +
                ";displaylevel=" + DisplayLevel +
                ";part=" + (int)Part +
                ";datasheet=" + Datasheet;
        }

        public override void Deserialize(string serialData)
        {
            foreach (string pair in serialData.Split(";".ToCharArray()))
            {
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
                        case "displaylevel":
                            DisplayLevel = int.Parse(varSplit[1]);
                            break;
                        case "part":
                            // An integer with no matching member still casts. Its ToString is then
                            // the number itself, so LoadIcon looks up an image named "part_" plus
                            // that number.
                            Part = (StandardParts)int.Parse(varSplit[1]);
                            break;
                        case "datasheet":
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
            return Name + " [StandardPart]";
        }
    }
}
