/*
 * Defines a fixed-size 28 by 28 switch widget that always draws its "switch-down" image from the
 * resource database. It offers a "toggled" script action and a boolean "value" script property.
 * Its state is saved as name, position and display level only, in the same semicolon-separated
 * key=value form that Deserialize reads.
 */
using System;
using System.Drawing;

using SdlDotNet.Graphics;

namespace RuckingenurEditor.Widgets
{
    class Switch : Widget
    {
        public Switch(Level level) : base(level)
        {
            DisplayLevel = 10;
            // These strings only describe the action and property available to scripts. The switch
            // itself keeps no toggled state here.
            ScriptActions = "toggled: Called when the switch is toggled.";
            ScriptProperties = "value (Boolean): Current state of the switch.";
        }

        /// <summary>
        /// Return the bounding box of this widget
        /// </summary>
        public override Rectangle GetBoundingBox()
        {
            // The size is constant and matches the drawn image area, so neither width nor height
            // is stored or serialized.
            return new Rectangle(X, Y, 28, 28);
        }


        /// <summary>
        /// Render the widget on the target surface
        /// </summary>
        public override void Draw(Surface srfScreen, bool selected)
        {
            // The same image is drawn whatever the value, so the editor always shows the switch in
            // its down position.
            srfScreen.Blit(ResourceDatabase.GetImage("switch-down"), new System.Drawing.Point(X,Y));

            // Show mouse over
            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        /// <summary>
        /// Convert into string
        /// </summary>
        public override string Serialize()
        {
            return "Switch;" +
                "name=" + Name + ";" +
                "x=" + X + ";" +
                "y=" + Y + ";" +
                "displaylevel=" + DisplayLevel;
        }

        /// <summary>
        /// Recover structure from string
        /// </summary>
        public override void Deserialize(string serialData)
        {
            string[] aryStrings = serialData.Split(";".ToCharArray());
            foreach (string token in aryStrings)
            {
                // Tokens are split on both '=' and ','. A value containing a comma gives three
                // parts and is skipped, so a name like "a,b" is not restored.
                string[] s = token.Split("=,".ToCharArray());
                if (s.Length == 2)
                {
                    switch (s[0].ToLower())
                    {
                        case "name":
                            Name = s[1];
                            break;
                        case "x":
                            X = int.Parse(s[1]);
                            break;
                        case "y":
                            Y = int.Parse(s[1]);
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse(s[1]);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Determine if something is clicked on
        /// </summary>
        public override bool HitTest(System.Drawing.Point mouseLocation)
        {
            // As with the other widgets, X and Y are added to mouseLocation first, so a hit means
            // mouseLocation is within 0..27 on both axes. With X=40, a mouse X of 10 becomes 50,
            // which is inside 40..67.
            return GetBoundingBox().Contains(new System.Drawing.Point(X + mouseLocation.X, Y + mouseLocation.Y));
        }
        public override string ToString()
        {
            return Name + " [Switch]";
        }
    }
}
