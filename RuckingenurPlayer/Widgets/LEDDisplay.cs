/*
 * Draws a two-digit seven-segment display in LightColor over a dimmed background, with the
 * characters taken from PropValue. The PropValue setter keeps the first two characters within "#",
 * 0-9 and A-F. DrawDigit looks up each character's seven on/off flags in SegmentList and paints
 * the lit segments through DrawSegment. Draw then lays the "7seg" image over both digits. Only the
 * colour, position and display level are saved; the shown value is not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Drawing;
using SdlDotNet.Core;
using SdlDotNet.Graphics;

namespace RuckingenurPlayer.Widgets
{
    class LEDDisplay : Widget
    {
        Color m_color;
        private string m_value = "##";

        /// <summary>
        /// Each array holds seven flags in the order DrawDigit reads them: top, left-top,
        /// right-top, middle, left-bottom, right-bottom, bottom. "#" lights none of them.
        /// </summary>
        Dictionary<string, bool[]> SegmentList = new Dictionary<string, bool[]>();

        public string PropValue
        {
            get { return m_value; }
            // Normalisation examples: null or "" becomes "##", "5" becomes "5#", "Z7" becomes
            // "#7", and "3x9" becomes "3#". Only the first two characters are checked, so "123" is
            // kept whole and Draw shows "12". Lowercase letters are not in the set and turn into
            // "#".
            set { m_value = value; if (m_value == null || m_value.Length == 0) m_value = "##"; if (m_value.Length == 1) m_value = m_value + "#"; 
                  if (!"#0123456789ABCDEF".Contains(m_value[0] + "")) m_value = "#" + m_value.Substring(1);
                  if (!"#0123456789ABCDEF".Contains(m_value[1] + "")) m_value = m_value[0] + "#"; }
        }

        public LEDDisplay(Level level)
            : base(level)
        {
            DisplayLevel = 10;
            ScriptProperties = "value (String): Value displayed. Two chars (# for blank, 0-9, A-F).";
            LightColor = Color.Red;

            SegmentList.Add("#", new bool[] { false, false, false, false, false, false, false });
            SegmentList.Add("0", new bool[] { true, true, true, false, true, true, true });
            SegmentList.Add("1", new bool[] { false, false, true, false, false, true, false });
            SegmentList.Add("2", new bool[] { true, false, true, true, true, false, true });
            SegmentList.Add("3", new bool[] { true, false, true, true, false, true, true });
            SegmentList.Add("4", new bool[] { false, true, true, true, false, true, false });
            SegmentList.Add("5", new bool[] { true, true, false, true, false, true, true });
            SegmentList.Add("6", new bool[] { true, true, false, true, true, true, true });
            SegmentList.Add("7", new bool[] { true, false, true, false, false, true, false });
            SegmentList.Add("8", new bool[] { true, true, true, true, true, true, true });
            SegmentList.Add("9", new bool[] { true, true, true, true, false, true, true });
            SegmentList.Add("A", new bool[] { true, true, true, true, true, true, false });
            SegmentList.Add("B", new bool[] { false, true, false, true, true, true, true });
            SegmentList.Add("C", new bool[] { true, true, false, false, true, false, true });
            SegmentList.Add("D", new bool[] { false, false, true, true, true, true, true });
            SegmentList.Add("E", new bool[] { true, true, false, true, true, false, true });
            SegmentList.Add("F", new bool[] { true, true, false, true, true, false, false });

        }

        /// <summary>
        /// (Color) Color of the display when on (darker when off).
        /// </summary>
        [CategoryAttribute("Specific Properties"), DescriptionAttribute("(Color) Color of the display when on (darker when off).")]
        public Color LightColor 
        {
            get { return m_color;}
            set { m_color = value; } 
        }

        public override Rectangle GetBoundingBox()
        {
            return new Rectangle(X, Y, 148, 102);
        }

        public void DrawSegment(Surface srfScreen, int left, int top, int right, int bottom, int digitIndex)
        {
            // Offsets are relative to the digit cell at X+18+64*digitIndex, Y+5, and right and
            // bottom are inclusive. For example, the top segment (22..53, 1..8) on digit 1 becomes
            // a 32x8 fill starting at X+104, Y+6.
            srfScreen.Fill(new Rectangle(X + 18 + 64 * digitIndex + left, Y + 5 + top, right - left + 1, bottom - top + 1), m_color);
        }

        public void DrawDigit(Surface srfScreen, int digitIndex, string character)
        {
            // This public method normalises on its own. Any character outside the set, after
            // uppercasing, is drawn as blank rather than failing the dictionary lookup.
            character = character.ToUpper();
            if (!"#0123456789ABCDEF".Contains(character))
                character = "#";

            bool[] seg = SegmentList[character];

            // Dims the whole 60x82 cell to a third of the light colour first so that unlit
            // segments still show; red (255,0,0) gives (85,0,0).
            srfScreen.Fill(new Rectangle(X + 18 + 64 * digitIndex, Y + 5, 60, 82), Color.FromArgb(m_color.R / 3, m_color.G / 3, m_color.B / 3));

            if (seg[0]) //TOP
                DrawSegment(srfScreen, 22, 1, 53, 8, digitIndex);
            if (seg[1]) //LT
            {
                DrawSegment(srfScreen, 7, 7, 14, 38, digitIndex);
                DrawSegment(srfScreen, 14, 7, 22, 35, digitIndex);
            }
            if (seg[2]) //RT
            {
                DrawSegment(srfScreen, 45, 10, 53, 38, digitIndex);
                DrawSegment(srfScreen, 53, 7, 60, 31, digitIndex);
            }
            if (seg[3]) //MID
                DrawSegment(srfScreen, 14, 37, 45, 44, digitIndex);
            if (seg[4]) //LB
            {
                DrawSegment(srfScreen, 0, 43, 6, 75, digitIndex);
                DrawSegment(srfScreen, 6, 43, 13, 72, digitIndex);
            }
            if (seg[5])//RB
            {
                DrawSegment(srfScreen, 38, 45, 45, 74, digitIndex);
                DrawSegment(srfScreen, 45, 43, 51, 68, digitIndex);
            }
            if (seg[6]) //BOT
                DrawSegment(srfScreen, 6, 73, 37, 80, digitIndex);
        }

        public override void Draw(Surface srfScreen, bool selected, bool highlightClickRegions)
        {
            DrawDigit(srfScreen, 0, "" + PropValue[0]);
            DrawDigit(srfScreen, 1, "" + PropValue[1]);
            // The overlay is blitted after the digits so it sits on top of them; drawing it first
            // would let the fills paint over it.
            srfScreen.Blit(ResourceDatabase.GetImage("7seg"), new Point(X, Y));
            if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // The colour is written as "color=R,G,B", with no alpha channel.
            return "LEDDisplay;name=" + Name + ";x=" + X + ";y=" + Y + ";color=" + m_color.R + "," + m_color.G + "," + m_color.B + ";displaylevel=" + DisplayLevel;
        }

        public override void Deserialize(string serialData)
        {
            foreach (string prop in serialData.Split(";".ToCharArray()))
            {
                // Splitting on both '=' and ',' turns "color=255,0,0" into four parts, so
                // argarr[1] to argarr[3] are the channels; this is why the length test is ">= 2".
                // FromArgb with three values gives an opaque colour.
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
                        case "color":
                            LightColor = Color.FromArgb(int.Parse(argarr[1]), int.Parse(argarr[2]), int.Parse(argarr[3]));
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
            return (GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y)));
        }

        public override string ToString()
        {
            return Name + " [LEDDisplay]";
        }
    }
}
