/*
 * Draws a straight circuit trace of a given length as a pre-built surface that is regenerated
 * whenever Length or Rotation changes. BuildTrace paints a 10-pixel-high strip, rotates it, crops
 * it for non-zero angles and marks fuchsia as transparent. GetBoundingBox takes its size from that
 * surface, so the box matches whatever BuildTrace produced. The surface is rebuilt as Length and
 * Rotation are read back by Deserialize.
 */
using System;
using System.Drawing;
using SdlDotNet.Graphics;

namespace RuckingenurPlayer.Widgets
{
    class TraceStraight : Widget
    {
        private int m_length, m_rotation;
        private Surface srfTrace;

        [System.ComponentModel.Description("(Int) Length of the trace, in pixels.")]
        [System.ComponentModel.Category("Specific Properties")]
        public int Length
        {
            get { return m_length; }
            set { m_length = value; BuildTrace(); }
        }

        [System.ComponentModel.Description("(Int) Rotation of trace, in degrees. Possible values are 0, 90, 180, and 270.")]
        [System.ComponentModel.Category("Specific Properties")]
        public int Rotation
        {
            get { return m_rotation; }
            set
            {
                m_rotation = Math.Abs(value) % 360;
                // Uses the absolute value modulo 360, rounded down to a multiple of 90, so 135
                // gives 90 and 450 also gives 90.
                m_rotation = (m_rotation / 90) * 90;
                BuildTrace();
            }
        }

        public TraceStraight(Level level)
            : base(level)
        {
            // Setting Length builds once at rotation 0, and setting Rotation builds again.
            DisplayLevel = 5;
            Length = 100;
            Rotation = 0;
        }

        public override System.Drawing.Rectangle GetBoundingBox()
        {
            if (srfTrace == null) BuildTrace();
            return new Rectangle(X, Y, srfTrace.Width, srfTrace.Height);
        }

        private void BuildTrace()
        {
            srfTrace = new Surface(Length, 10);

            // The strip is filled fuchsia, given a 2-pixel black border, then covered by a green
            // band over rows 2 to 7 across the full length. The band paints over the border's left
            // and right ends, leaving black only on the top and bottom two rows.
            srfTrace.Fill(Color.Fuchsia);
            DrawRectangle(srfTrace, new Rectangle(0, 0, Length, 10), Color.Black, 2);
            srfTrace.Fill(new Rectangle(0, 2, Length, 6), Color.FromArgb(0, 208, 122));

            srfTrace = srfTrace.CreateRotatedSurface(this.Rotation, false);
            // After rotation the surface is cropped 2 pixels narrower and shorter, starting at
            // (1,2) for 90, (2,2) for 180 and (2,1) for 270; at 0 degrees it is left unchanged.
            switch (Rotation)
            {
                case 90:
                    srfTrace = srfTrace.CreateSurfaceFromClipRectangle(new Rectangle(1, 2, srfTrace.Width - 2, srfTrace.Height - 2));
                    break;

                case 180:
                    srfTrace = srfTrace.CreateSurfaceFromClipRectangle(new Rectangle(2, 2, srfTrace.Width - 2, srfTrace.Height - 2));
                    break;

                case 270:
                    srfTrace = srfTrace.CreateSurfaceFromClipRectangle(new Rectangle(2, 1, srfTrace.Width - 2, srfTrace.Height - 2));
                    break;
            }

            // Fuchsia is the colour key, so pixels still in that colour are skipped when blitted.
            srfTrace.Transparent = true;
            srfTrace.TransparentColor = Color.Fuchsia;
        }

        public override void Draw(SdlDotNet.Graphics.Surface srfScreen, bool selected, bool highlightClickRegions)
        {
            if (srfTrace == null) BuildTrace();
            srfScreen.Blit(srfTrace, new Point(X, Y));
            if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            return "TraceStraight" + 
                ";name=" + Name +
                ";x=" + X + 
                ";y=" + Y + 
                ";length=" + Length + 
                ";rotation=" + Rotation +
                ";displaylevel=" + DisplayLevel;
        }
        public override void Deserialize(string serialData)
        {
            foreach (string a in serialData.Split(";".ToCharArray()))
            {
                string[] varSplit = a.Split("=,".ToCharArray());
                if (varSplit.Length < 2) continue;
                switch (varSplit[0].ToLower())
                {
                    case "name": this.Name = varSplit[1]; break;
                    case "x": this.X = Int32.Parse(varSplit[1]); break;
                    case "y": this.Y = Int32.Parse(varSplit[1]); break;
                    case "length": this.Length = Int32.Parse(varSplit[1]); break;
                    case "rotation": this.Rotation = Int32.Parse(varSplit[1]); break;
                    case "displaylevel": this.DisplayLevel = Int32.Parse(varSplit[1]); break;
                }
            }
        }
        public override bool HitTest(Point mouseLocation)
        {
            return this.GetBoundingBox().Contains(new Point(this.X + mouseLocation.X, this.Y + mouseLocation.Y));
        }
        public override string ToString()
        {
            return this.Name + " [TraceStraight]";
        }
    }
}
