/*
 * Places an L-shaped circuit trace with two arms of adjustable pixel length, pre-rendered to a
 * cached surface that can turn in steps of 90 degrees. The Length1, Length2 and Rotation setters
 * each rebuild that surface. GetBoundingBox and Draw build it first if it is still missing, so the
 * box matches what is drawn. Serialize writes semicolon-separated key=value pairs, and Deserialize
 * assigns them through the setters, so each loaded length or rotation triggers a rebuild.
 */
using System;
using SdlDotNet.Graphics;
using System.Drawing;

namespace RuckingenurEditor.Widgets
{
    class TraceAngle : Widget
    {
        int m_length1;
        int m_length2;
        int m_rotation;
        Surface srfTrace;

        [System.ComponentModel.Category("Specific Properties"), System.ComponentModel.Description("(Int) Length of the first arm of the trace, in pixels.")]
        public int Length1
        {
            get { return m_length1; }
            set { m_length1 = value; BuildTrace(); }
        }
        [System.ComponentModel.Category("Specific Properties"), System.ComponentModel.Description("(Int) Length of the second arm of the trace, in pixels.")]
        public int Length2
        {
            get { return m_length2; }
            set { m_length2 = value; BuildTrace(); }
        }
        [System.ComponentModel.Category("Specific Properties"), System.ComponentModel.Description("(Int) Rotation of trace, in degrees. Possible values are 0, 90, 180, and 270.")]
        public int Rotation
        {
            get { return m_rotation; }
            // Negative values are taken as positive, then wrapped and rounded down to a multiple
            // of 90: 450 gives 90, 135 gives 90, and -200 gives 180.
            set { m_rotation = Math.Abs(value) % 360 / 90 * 90; BuildTrace(); }
        }

        public TraceAngle(Level level)
            : base(level)
        {
            DisplayLevel = 5;
            // Each assignment rebuilds the surface. Length1's rebuild already runs with Length2
            // and Rotation still at their default of 0.
            Length1 = 100;
            Length2 = 100;
            Rotation = 0;
        }

        public override Rectangle GetBoundingBox()
        {
            if (srfTrace == null)
                BuildTrace();
            return new Rectangle(X, Y, srfTrace.Width, srfTrace.Height);
        }

        void BuildTrace()
        {
            // The extra 10 pixels hold the 10-pixel thickness of the other arm, so arms of 100
            // give a 110 by 110 surface.
            srfTrace = new Surface(Length1 + 10, Length2 + 10);
            // Fuchsia marks empty pixels and becomes the transparent color at the end, so only the
            // arms show when drawn.
            srfTrace.Fill(Color.Fuchsia);
            // The first arm runs along the top from x = 10, and the second runs down the left side
            // from y = 10. Each is a black outline with a 6-pixel green fill inside, and the
            // "tr-a" image is drawn at the corner where they meet.
            DrawRectangle(srfTrace, new Rectangle(10, 0, Length1, 10), Color.Black, 2);
            srfTrace.Fill(new Rectangle(10, 2, Length1, 6), Color.FromArgb(0, 208, 122));
            DrawRectangle(srfTrace, new Rectangle(0, 10, 10, Length2), Color.Black, 2);
            srfTrace.Fill(new Rectangle(2, 10, 6, Length2), Color.FromArgb(0, 208, 122));
            srfTrace.Blit(ResourceDatabase.GetImage("tr-a"), new Point(0, 0));
            // The rotated surface replaces the built one. For 90, 180 and 270, the crop below
            // removes 2 pixels from each dimension, starting at an offset that depends on the
            // angle. At 0 nothing is cropped.
            srfTrace = srfTrace.CreateRotatedSurface(Rotation, false);
            switch (Rotation)
            {
                case 90:
                    srfTrace = srfTrace.CreateSurfaceFromClipRectangle(new Rectangle(1, 2, (srfTrace.Width - 2), (srfTrace.Height - 2)));
                    break;
                case 180:
                    srfTrace = srfTrace.CreateSurfaceFromClipRectangle(new Rectangle(2, 2, (srfTrace.Width - 2), (srfTrace.Height - 2)));
                    break;
                case 270:
                    srfTrace = srfTrace.CreateSurfaceFromClipRectangle(new Rectangle(2, 1, (srfTrace.Width - 2), (srfTrace.Height - 2)));
                    break;
            }
            // Transparency is set on the final surface, because the rotate and crop steps replace
            // srfTrace with new surfaces.
            srfTrace.Transparent = true;
            srfTrace.TransparentColor = Color.Fuchsia;
        }

        public override void Draw(Surface srfScreen, bool selected)
        {
            if (srfTrace == null)
                BuildTrace();
            srfScreen.Blit(srfTrace, new Point(X, Y));

            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            return "TraceAngle" +
                ";name=" + Name +
                ";x=" + X +
                ";y=" + Y +
                ";length1=" + Length1 +
                ";length2=" + Length2 +
                ";rotation=" + Rotation +
                ";displaylevel=" + DisplayLevel;
        }

        public override void Deserialize(string serialData)
        {
            foreach (string pair in serialData.Split(";".ToCharArray()))
            {
                string[] varSplit = pair.Split("=,".ToCharArray());
                if (varSplit.Length >= 2)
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
                        case "length1":
                            Length1 = int.Parse(varSplit[1]);
                            break;
                        case "length2":
                            Length2 = int.Parse(varSplit[1]);
                            break;
                        case "rotation":
                            // Goes through the setter, so a stored rotation is normalized to 0,
                            // 90, 180 or 270 again on load.
                            Rotation = int.Parse(varSplit[1]);
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse(varSplit[1]);
                            break;
                    }
            }
        }

        public override bool HitTest(System.Drawing.Point mouseLocation)
        {
            return GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y));
        }

        public override string ToString()
        {
            return Name + " [TraceAngle]";
        }
    }
}
