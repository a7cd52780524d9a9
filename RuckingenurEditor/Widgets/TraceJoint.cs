/*
 * Draws an inverted-T trace of three arms into an off-screen surface, turns it to a multiple of 90
 * degrees and blits it at the widget position. It saves the lengths, rotation, name, position and
 * display level as a key=value line. Each length or rotation setter rebuilds the surface at once,
 * and Draw and GetBoundingBox build it only when none exists. Deserialize goes through those
 * setters, so loading rebuilds once per length or rotation field.
 */
using System;
using System.ComponentModel;

using System.Drawing;
using SdlDotNet.Graphics;

namespace RuckingenurEditor.Widgets
{
    class TraceJoint : Widget
    {
        int m_length1;
        int m_length2;
        int m_length3;
        int m_rotation;

        /// <summary>
        /// Holds the rotated, clipped, transparent image; its width and height are the widget's
        /// bounding box size.
        /// </summary>
        Surface srfTrace;

        /// <summary>
        /// (Int) Length of the first arm of the trace, in pixels.
        /// </summary>
        [CategoryAttribute("Specific Properties"), DescriptionAttribute("(Int) Length of the first arm of the trace, in pixels.")]
        public int Length1
        {
            get { return m_length1; }
            set { m_length1 = value; BuildTrace(); }
        }

        /// <summary>
        /// (Int) Length of the second arm of the trace, in pixels.
        /// </summary>
        [CategoryAttribute("Specific Properties"), DescriptionAttribute("(Int) Length of the second arm of the trace, in pixels.")]
        public int Length2
        {
            get { return m_length2; }
            set { m_length2 = value; BuildTrace(); }
        }

        /// <summary>
        /// (Int) Length of the third arm of the trace, in pixels.
        /// </summary>
        [CategoryAttribute("Specific Properties"), DescriptionAttribute("(Int) Length of the third arm of the trace, in pixels.")]
        public int Length3
        {
            get { return m_length3; }
            set { m_length3 = value; BuildTrace(); }
        }

        /// <summary>
        /// (Int) Rotation of trace, in degrees.  Possible values are 0, 90, 180, and 270.
        /// </summary>
        [CategoryAttribute("Specific Properties"), DescriptionAttribute("(Int) Rotation of trace, in degrees. Possible values are 0, 90, 180, and 270.")]
        public int Rotation
        {
            get { return m_rotation; }
            // Folds the angle to 0, 90, 180 or 270: -270 gives 270, 370 gives 10 and then 0, and
            // 135 gives 90.
            set { m_rotation = (Math.Abs(value) % 360) / 90 * 90; BuildTrace(); }
        }

        /// <summary>
        /// Constructor for TraceJoint.
        /// </summary>
        /// <param name="level">Level that will own this widget.</param>
        public TraceJoint(Level level)
            : base(level)
        {
            // Each of the four setters below rebuilds the surface, so construction builds it four
            // times; the defaults give 210 by 110 before rotation.
            DisplayLevel = 5;
            Length1 = 100;
            Length2 = 100;
            Length3 = 100;
            Rotation = 0;
        }

        public override Rectangle GetBoundingBox()
        {
            if (srfTrace == null) BuildTrace();
            return new Rectangle(X, Y, srfTrace.Width, srfTrace.Height);
        }

        void BuildTrace()
        {
            // Arms 1 and 2 lie along the bottom with a 10 px gap between them and arm 3 rises from
            // that gap, so the surface is Length1+Length2+10 wide and Length3+10 tall.
            srfTrace = new Surface(Length1 + Length2 + 10, 10 + Length3);
            srfTrace.Fill(Color.Fuchsia);

            // Each arm is a 10 px band with a black outline and a 6 px green core inset 2 px from
            // its long edges; arm 1 starts at x 0 on row Length3.
            DrawRectangle(srfTrace, new Rectangle(0, Length3, Length1, 10), Color.Black, 2);
            srfTrace.Fill(new Rectangle(0, 2 + Length3, Length1, 6), Color.FromArgb(0, 208, 122));

            DrawRectangle(srfTrace, new Rectangle(Length1 + 10, Length3, Length2, 10), Color.Black, 2);
            srfTrace.Fill(new Rectangle(Length1 + 10, 2 + Length3, Length2, 6), Color.FromArgb(0, 208, 122));

            DrawRectangle(srfTrace, new Rectangle(Length1, 0, 10, Length3), Color.Black, 2);
            srfTrace.Fill(new Rectangle(Length1 + 2, 0, 6, Length3), Color.FromArgb(0, 208, 122));

            // The joint image goes at (Length1, Length3), the gap where all three arms meet.
            srfTrace.Blit(ResourceDatabase.GetImage("tr-j"), new Point(Length1, Length3));

            srfTrace = srfTrace.CreateRotatedSurface(Rotation, false);

            // After rotating, each non-zero angle clips 2 px off both axes from an angle-dependent
            // corner; at 0 the rotated surface is kept unclipped.
            switch (Rotation)
            {
                case 90:
                    srfTrace = srfTrace.CreateSurfaceFromClipRectangle(new Rectangle(
                        1, 2, srfTrace.Width - 2, srfTrace.Height - 2));
                    break;
                case 180:
                    srfTrace = srfTrace.CreateSurfaceFromClipRectangle(new Rectangle(
                        2, 2, srfTrace.Width - 2, srfTrace.Height - 2));
                    break;
                case 270:
                    srfTrace = srfTrace.CreateSurfaceFromClipRectangle(new Rectangle(
                        2, 1, srfTrace.Width - 2, srfTrace.Height - 2));
                    break;
            }

            // Transparency is set on the final surface because rotating and clipping each return a
            // new surface; the fuchsia left from the first fill becomes see-through.
            srfTrace.Transparent = true;
            srfTrace.TransparentColor = Color.Fuchsia;

        }

        public override void Draw(Surface srfScreen, bool selected)
        {
            if (srfTrace == null) BuildTrace();
            srfScreen.Blit(srfTrace, new Point(X, Y));
            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            return "TraceJoint;name=" + Name + ";x=" + X + ";y=" + Y + ";length1=" + Length1 + ";length2=" + Length2 + ";length3=" + Length3 + ";rotation=" + Rotation + ";displaylevel=" + DisplayLevel;
        }

        public override void Deserialize(string serialData)
        {
            foreach (string prop in serialData.Split(";".ToCharArray()))
            {
                // A name containing '=' or ',' keeps only its first piece here; int.Parse throws
                // on a non-numeric number field.
                string[] argarr = prop.Split("=,".ToCharArray());
                if (argarr.Length >= 2)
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
                        case "length1":
                            Length1 = int.Parse(argarr[1]);
                            break;
                        case "length2":
                            Length2 = int.Parse(argarr[1]);
                            break;
                        case "length3":
                            Length3 = int.Parse(argarr[1]);
                            break;
                        case "rotation":
                            Rotation = int.Parse(argarr[1]);
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse(argarr[1]);
                            break;
                    }
                }
            }
        }

        public override bool HitTest(Point mouseLocation)
        {
            // As in the other widgets, mouseLocation is added to the widget position before the
            // bounding box test.
            return (GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y)));
        }

        public override string ToString()
        {
            return Name + " [TraceJoint]";
        }
    }
}
