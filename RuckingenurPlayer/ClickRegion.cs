/*
 * Pairs a rectangle with a string tag; HitTest scans the array in order and returns the tag of the
 * first rectangle containing the point, or null if none does.
 */
using System;
using System.Drawing;

namespace RuckingenurPlayer
{
    public class ClickRegion
    {
        public Rectangle Rectangle;
        public string Tag;

        public ClickRegion(Rectangle rectangle, string tag)
        {
            this.Rectangle = rectangle;
            this.Tag = tag;
        }

        public static string HitTest(ClickRegion[] regionList, Point point)
        {
            foreach (ClickRegion a in regionList)
            {
                if (a.Rectangle.Contains(point))
                    return a.Tag;
            }
            return null;
        }
    }
}
