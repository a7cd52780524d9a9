using System;
using System.ComponentModel;
using System.Drawing;

using SdlDotNet.Graphics;

namespace RuckingenurEditor
{
    /// <summary>
    /// The most basic visual object. All widgets on a level subclass Widget.
    /// </summary>
    [DefaultPropertyAttribute("Name")]
    public class Widget : IComparable<Widget>
    {
        private string m_name;
        private int m_x;
        private int m_y;
        private int m_depth;

        protected Level m_myLevel;

        public string ScriptProperties = "";
        public string ScriptActions = "";

        [CategoryAttribute("General Properties"), DescriptionAttribute("(String) Identifier for the widget.")]
        public string Name
        {
            get { return m_name; }
            // '=', ';', '!' and spaces are stripped, since they split the level format and the
            // widget list entries.
            set { m_name = value.Replace("=", "").Replace(";", "").Replace("!", "").Replace(" ", ""); }
        }

        [CategoryAttribute("General Properties"), DescriptionAttribute("(Int) Distance between the left side of the screen and the origin of the widget, in pixels.")]
        public int X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        [CategoryAttribute("General Properties"), DescriptionAttribute("(Int) Distance between the top of the screen and the origin of the widget, in pixels.")]
        public int Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        [CategoryAttribute("General Properties"), DescriptionAttribute("(Int) Used for sorting widgets for drawing and selection. Higher values are closer to the top.")]
        public int DisplayLevel
        {
            get { return m_depth; }
            set { m_depth = value; }
        }

        /// <summary>
        /// Adds the widget to the level, then gives it a free default name such as "Button1".
        /// </summary>
        public Widget(Level level)
        {
            m_myLevel = level;
            m_myLevel.AddWidget(this);

            Name = m_myLevel.GenerateName(GetType().ToString());
            X = 0;
            Y = 0;
        }

        protected void DrawRectangle(Surface surface, Rectangle rect, Color color)
        {
            DrawRectangle(surface, rect, color, 1);
        }

        /// <summary>
        /// Draws the outline of rect inside it, thickness pixels wide.
        /// </summary>
        protected void DrawRectangle(Surface surface, Rectangle rect, Color color, int thickness)
        {
            surface.Fill(new Rectangle(rect.Left, rect.Top, thickness, rect.Height), color);
            surface.Fill(new Rectangle(rect.Right - thickness, rect.Top, thickness, rect.Height), color);
            surface.Fill(new Rectangle(rect.Left, rect.Top, rect.Width, thickness), color);
            surface.Fill(new Rectangle(rect.Left, rect.Bottom - thickness, rect.Width, thickness), color);
        }

        /// <summary>
        /// Orders widgets by DisplayLevel, for drawing and for selection by clicking.
        /// </summary>
        public int CompareTo(Widget rhs)
        {
            return DisplayLevel.CompareTo(rhs.DisplayLevel);
        }

        public virtual void Draw(Surface srfScreen, bool selected)
        {
        }

        /// <summary>
        /// The widget's line in the level file: the class name, then ";key=value" pairs.
        /// </summary>
        public virtual string Serialize()
        {
            return "Widget;name=" + Name + ";x=" + X + ";y=" + Y;
        }

        public virtual void Deserialize(string serialData)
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
                    }
                }
            }
        }

        /// <summary>
        /// True if the point, relative to the widget's origin, falls on the widget.
        /// </summary>
        public virtual bool HitTest(Point mouseLocation)
        {
            return (mouseLocation.X >= 0 && mouseLocation.Y >= 0 && mouseLocation.X < 50 && mouseLocation.Y < 50);
        }

        public override string ToString()
        {
            return Name + " [Widget]";
        }

        public virtual Rectangle GetBoundingBox()
        {
            return new Rectangle(X, Y, 0, 0);
        }

        /// <summary>
        /// Reloads images in case the level file or an image property changed.
        /// </summary>
        public virtual void ReloadImage()
        {
        }
    }
}
