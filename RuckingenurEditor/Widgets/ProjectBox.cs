/*
 * Draws a grey box from overlapping filled, black-outlined rectangles, corner images and a front
 * face, all sized from Width, Height and Depth, and saves those with name, position and display
 * level as a key=value line. The setters only store numbers; every size is recomputed from them on
 * each Draw and GetBoundingBox call. Depth widens the outline by 2*Depth+2 on both axes.
 */
using System;

using System.ComponentModel;

using System.Drawing;
using SdlDotNet.Graphics;


namespace RuckingenurEditor.Widgets
{
    /// <summary>
    /// An instance of ProjectBox displays an isometric box outline.
    /// </summary>
    class ProjectBox : Widget
    {
        int m_width;
        int m_height;
        int m_depth;

        /// <summary>
        /// (Int) Width of the project box, in pixels.
        /// </summary>
        [CategoryAttribute("Specific Properties"), DescriptionAttribute("(Int) Width of the project box, in pixels.")]
        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        /// <summary>
        /// (Int) Height of the project box, in pixels.
        /// </summary>
        [CategoryAttribute("Specific Properties"), DescriptionAttribute("(Int) Height of the project box, in pixels.")]
        public int Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        /// <summary>
        /// (Int) Depth of the project box.
        /// </summary>
        [CategoryAttribute("Specific Properties"), DescriptionAttribute("(Int) Depth of the project box.")]
        public int Depth
        {
            get { return m_depth; }
            set { m_depth = value; }
        }
        
        /// <summary>
        /// Constructor for ProjectBox.
        /// </summary>
        /// <param name="level">Level that owns this widget.</param>
        public ProjectBox(Level level)
            : base(level)
        {
            // With these defaults the bounding box is 312 by 412: 300 + 2*5 + 2 and 400 + 2*5 + 2.
            DisplayLevel = 0;
            Width = 300;
            Height = 400;
            Depth = 5;
        }

        public override Rectangle GetBoundingBox()
        {
            return new Rectangle(X, Y, Width + 2 * Depth + 2, Height + 2 * Depth + 2);
        }

        public override void Draw(Surface srfScreen, bool selected)
        {
            // This band spans the full outline width but is inset vertically by 2*Depth+2, (X,
            // Y+12, 312, 388) with the defaults; filling before outlining keeps the black border
            // on top.
            srfScreen.Fill(new Rectangle(X, Y + 2 * Depth + 2, Width + 2 * Depth + 2, Height - 2 * Depth - 2), Color.FromArgb(200, 200, 200));
            DrawRectangle(srfScreen, new Rectangle(X, Y + 2 * Depth + 2, Width + 2 * Depth + 2, Height - 2 * Depth - 2), Color.Black, 2);

            // The matching band is inset horizontally instead, (X+12, Y, 288, 412) by default, so
            // the two bands leave the outline's corners for the images below.
            srfScreen.Fill(new Rectangle(X + 2 * Depth + 2, Y, Width - 2 * Depth - 2, Height + 2 * Depth + 2), Color.FromArgb(200, 200, 200));
            DrawRectangle(srfScreen, new Rectangle(X + 2 * Depth + 2, Y, Width - 2 * Depth - 2, Height + 2 * Depth + 2), Color.Black, 2);

            // Each corner image is cut as a square whose top edge in the source is 400 - 2*Depth -
            // 2, so a larger Depth takes a bigger square reaching further up; for Depth 5, pb1 and
            // pb3 take 12x12 from row 388 and pb2 takes 14x14 from row 386.
            srfScreen.Blit(ResourceDatabase.GetImage("pb1"), new Point(X, Y + 2), new Rectangle(0, 400 - 2 * Depth - 2, 2 * Depth + 2, 2 * Depth + 2));
            srfScreen.Blit(ResourceDatabase.GetImage("pb2"), new Point(X, Y + Height - 2), new Rectangle(0, 400 - 2 * Depth - 4, 2 * Depth + 4, 2 * Depth + 4));
            srfScreen.Blit(ResourceDatabase.GetImage("pb3"), new Point(X + Width - 2, Y + Height), new Rectangle(0, 400 - 2 * Depth - 2, 2 * Depth + 2, 2 * Depth + 2));

            // The front face is drawn last at full Width by Height, offset right by 2*Depth+2, so
            // it covers whatever parts of the bands and corners lie behind it.
            srfScreen.Fill(new Rectangle(X + Depth * 2 + 2, Y, Width, Height), Color.FromArgb(200, 200, 200));
            DrawRectangle(srfScreen, new Rectangle(X + Depth * 2 + 2, Y, Width, Height), Color.Black, 2);

            if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            return "ProjectBox;name=" + Name + ";x=" + X + ";y=" + Y + ";width=" + Width + ";height=" + Height + ";displaylevel=" + DisplayLevel + ";depth=" + Depth;
        }

        public override void Deserialize(string serialData)
        {
            foreach (string prop in serialData.Split(";".ToCharArray()))
            {
                // Only '=' splits here and exactly two pieces are needed, so the leading type name
                // and any value containing '=' are skipped; int.Parse throws on a non-numeric
                // number field.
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
                        case "width":
                            Width = int.Parse(argarr[1]);
                            break;
                        case "height":
                            Height = int.Parse(argarr[1]);
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse(argarr[1]);
                            break;
                        case "depth":
                            Depth = int.Parse(argarr[1]);
                            break;
                    }
                }
            }
        }

        public override bool HitTest(Point mouseLocation)
        {
            return (GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y)));
        }

        public override string ToString()
        {
            return Name + " [ProjectBox]";
        }
    }
}
