using System;

using System.ComponentModel;
using System.Drawing;

using SdlDotNet.Core;
using SdlDotNet.Graphics;

namespace RuckingenurPlayer
{
    /// <summary>
    /// The most basic visual object.  All visual objects (widgets) will subclass Widget.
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

        /// <summary>
        /// (String) Identifier for the widget.
        /// </summary>
        [CategoryAttribute("General Properties"), DescriptionAttribute("(String) Identifier for the widget.")]
        public string Name
        {
            get { return m_name; }
            // Strips '=', ';', '!' and spaces, since '=' and ';' split keys and values in the
            // level format. For example, "led 1;x" becomes "led1x".
            set { m_name = value.Replace("=", "").Replace(";", "").Replace("!", "").Replace(" ", ""); }
        }

        /// <summary>
        /// (Int) Distance between the left side of the screen and the origin of the widget, in pixels.
        /// </summary>
        [CategoryAttribute("General Properties"), DescriptionAttribute("(Int) Distance between the left side of the screen and the origin of the widget, in pixels.")]
        public int X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        /// <summary>
        /// (Int) Distance between the top of the screen and the origin of the widget, in pixels.
        /// </summary>
        [CategoryAttribute("General Properties"), DescriptionAttribute("(Int) Distance between the top of the screen and the origin of the widget, in pixels.")]
        public int Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        /// <summary>
        /// (Int) Used for sorting widgets for drawing and selection.  Higher values are closer to the top.
        /// </summary>
        [CategoryAttribute("General Properties"), DescriptionAttribute("(Int) Used for sorting widgets for drawing and selection. Higher values are closer to the top.")]
        public int DisplayLevel
        {
            get { return m_depth; }
            set { m_depth = value; }
        }

        public class WidgetEventArgs : EventArgs
        {
            public string Name;
            public string Event;

            public WidgetEventArgs(string widgetName, string eventName)
            {
                Name = widgetName;
                Event = eventName;
            }
        }
        protected void OnWidgetEvent(WidgetEventArgs e) { if (WidgetEvent != null) WidgetEvent(this, e); }
        public event EventHandler<WidgetEventArgs> WidgetEvent;


        /// <summary>
        /// Widget constructor.  Adds widget to level, then sets default name and position.  Don't call this manually.
        /// </summary>
        /// <param name="level">Level that will own this new widget.</param>
        public Widget(Level level)
        {
            // The level is stored before AddWidget and GenerateName, because both are called on
            // it.
            m_myLevel = level;
            m_myLevel.AddWidget(this);

            // The default name is built from the full type name, namespace included.
            Name = m_myLevel.GenerateName(GetType().ToString());
            X = 0;
            Y = 0;
        }

        /// <summary>
        /// Draws a rectangle to a Surface.  Only works for rotations of 0, 90, 180, 270.
        /// </summary>
        /// <param name="surface">Surface to which to draw.</param>
        /// <param name="rect">Location/size of rectangle to draw.</param>
        /// <param name="color">Colour of rectangle.</param>
        protected void DrawRectangle(Surface surface, Rectangle rect, Color color)
        {
            DrawRectangle(surface, rect, color, 1);
        }

        /// <summary>
        /// Draws a rectangle to a Surface.  Only works for rotations of 0, 90, 180, 270.
        /// </summary>
        /// <param name="surface">Surface to which to draw.</param>
        /// <param name="rect">Location/size of rectangle to draw.</param>
        /// <param name="color">Colour of rectangle.</param>
        /// <param name="thickness">Thickness of the rectangle's line.</param>
        protected void DrawRectangle(Surface surface, Rectangle rect, Color color, int thickness)
        {
            // All four strips lie inside rect, so a thick outline grows inward and never leaves
            // the bounding box. The strips overlap at the corners.
            surface.Fill(new Rectangle(rect.Left, rect.Top, thickness, rect.Height), color); //Left
            surface.Fill(new Rectangle(rect.Right - thickness, rect.Top, thickness, rect.Height), color); //Right
            surface.Fill(new Rectangle(rect.Left, rect.Top, rect.Width, thickness), color); //Top
            surface.Fill(new Rectangle(rect.Left, rect.Bottom - thickness, rect.Width, thickness), color); //Bottom
        }

        /// <summary>
        /// CompareTo allows us to sort widgets for drawing in Level, but sorting on DisplayLevel will sort widgets for selection by clicking.
        /// </summary>
        /// <param name="rhs">Widget to compare to this one.</param>
        /// <returns>-1, 0, or 1 depending on whether this widget is less than, equal to, or greater than the right-hand side.</returns>
        public int CompareTo(Widget rhs)
        {
            // Orders by DisplayLevel alone. Widgets with equal levels compare as 0, so their
            // relative order is left to the sort.
            return DisplayLevel.CompareTo(rhs.DisplayLevel);
        }

        /// <summary>
        /// Widget drawing event.  Should draw the widget to the supplied surface at the current X and Y properties.
        /// </summary>
        /// <param name="srfScreen">Surface to which to draw.</param>
        public virtual void Draw(Surface srfScreen, bool selected, bool highlightClickRegions)
        {
        }

        /// <summary>
        /// Called on saving the level file.  Should export widget name and properties into a semicolon-delimited string, starting with className (without namespace prefix) and a semicolon.
        /// </summary>
        /// <returns>Serialized string of widget attributes.</returns>
        public virtual string Serialize()
        {
            // The output starts with the bare class name, then ";key=value" pairs that Deserialize
            // reads back.
            return "Widget;name=" + Name + ";x=" + X + ";y=" + Y;
        }

        /// <summary>
        /// Called on loading the level file.  Should read in a string as exported by Serialize(), minus the className and semicolon.
        /// </summary>
        /// <param name="serialData">Semicolon-delimited string of widget attributes.</param>
        public virtual void Deserialize(string serialData)
        {
            foreach (string prop in serialData.Split(";".ToCharArray()))
            {
                // A pair must split into exactly two parts. A value holding '=' gives three parts
                // and is skipped, as is an empty segment.
                string[] argarr = prop.Split("=".ToCharArray());
                if (argarr.Length == 2)
                {
                    // Keys are matched case-insensitively. Unknown keys are ignored, and a
                    // non-numeric x or y makes int.Parse throw.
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
        /// Checks to see if the specified point is within the widget's boundaries.  If so, return True.
        /// </summary>
        /// <param name="mouseLocation">Point of the mouse cursor, relative to the widget's position.</param>
        /// <returns>true if mouse click is within bounds, false if not.</returns>
        public virtual bool HitTest(Point mouseLocation)
        {
            // In this base version a point counts as inside when it falls in a fixed 50x50 square
            // starting at 0,0, whatever X and Y are.
            return (mouseLocation.X >= 0 && mouseLocation.Y >= 0 && mouseLocation.X < 50 && mouseLocation.Y < 50);
        }

        public override string ToString()
        {
            return Name + " [Widget]";
        }

        /// <summary>
        /// Returns the bounding rectangle of the widget on the screen.  This will be used both for hit-testing and inverting.
        /// </summary>
        /// <returns>Rectangle defining bounding box.</returns>
        public virtual Rectangle GetBoundingBox()
        {
            // The base box has zero size, so it contains no point.
            return new Rectangle(X, Y, 0, 0);
        }

        /// <summary>
        /// Reloads images in case there was a change to an underlying data property.
        /// </summary>
        public virtual void ReloadImage()
        {

        }

        /// <summary>
        /// Handler for a widget being clicked in play mode.
        /// </summary>
        public virtual void MouseDown(Point mousePosition)
        {

        }

        /// <summary>
        /// Handler for a widget being released in play mode.
        /// </summary>
        public virtual void MouseUp()
        {

        }

        /// <summary>
        /// Inverts the colour of the passed colour.
        /// </summary>
        /// <param name="color">Color to invert.</param>
        /// <returns>Inverted color.</returns>
        public static Color InvertColor(Color color)
        {
            // Alpha is not carried over, so the result is always opaque. For example, (10, 200,
            // 255) becomes (245, 55, 0).
            return Color.FromArgb(255 - color.R, 255 - color.G, 255 - color.B);
        }
    }
}
