/*
 * Draws a debug marker by blitting the shared "di" image at its position, and uses a fixed 6 x 6
 * box for both the red selection outline and hit testing. Its name, position and DisplayLevel are
 * saved and reloaded as one line of ";"-joined key=value pairs, led by the type name.
 */
using System;
using System.Drawing;
using SdlDotNet.Graphics;

namespace RuckingenurEditor.Widgets
{
    /// <summary>
    /// A small marker for debugging positions on the board.
    /// </summary>
    class DebugIcon : Widget
    {
        public DebugIcon(Level level)
            : base(level)
        {
            // This is the highest DisplayLevel among the widgets in these files.
            DisplayLevel = 20;
        }

        public override Rectangle GetBoundingBox()
        {
            // The box is a fixed 6 x 6, whatever the size of the "di" image.
            return new Rectangle(X, Y, 6, 6);
        }

        public override void Draw(Surface srfScreen, bool selected)
        {
            srfScreen.Blit(ResourceDatabase.GetImage("di"), new Point(X, Y));

            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // The leading type word has no "=", so Deserialize skips it; the other fields may be
            // read back in any order.
            return "DebugIcon" +
                ";name=" + Name +
                ";x=" + X +
                ";y=" + Y +
                ";displaylevel=" + DisplayLevel;
        }

        public override void Deserialize(string serialData)
        {
            foreach (string pair in serialData.Split(";".ToCharArray()))
            {
                string[] varSplit = pair.Split("=".ToCharArray());
                // Only pieces with exactly one "=" are read. int.Parse throws on a non-numeric
                // value, which stops the rest of the line from loading.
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
                    }
            }
        }

        public override bool HitTest(Point mouseLocation)
        {
            // The point is offset by the widget's own position before the test. With X=10 and a
            // point of (3,3), (13,13) is tested, which falls inside 10 to 15.
            return GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y));
        }

        public override string ToString()
        {
            return Name + " [DebugIcon]";
        }
    }
}
