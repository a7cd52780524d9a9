/*
 * Implements a clickable two-state switch: each mouse press flips PropValue, raises a "toggled"
 * widget event carrying the switch's name and plays a click sound. Draw picks one of four images
 * from the current state and whether click regions are being highlighted. Only name, position and
 * display level are serialized, so a loaded switch starts with PropValue false.
 */
using System;
using SdlDotNet.Graphics;
using System.Drawing;
using SdlDotNet.Core;

namespace RuckingenurPlayer.Widgets
{
    class Switch : Widget
    {
        public bool PropValue;

        public Switch(Level level)
            : base(level)
        {
            DisplayLevel = 10;
            // These strings describe the event and property this widget type exposes to scripts.
            ScriptActions = "toggled: Called when the switch is toggled.";
            ScriptProperties = "value (Boolean): Current state of the switch.";
        }

        public override System.Drawing.Rectangle GetBoundingBox()
        {
            // A fixed 22x22 box at the widget's position.
            return new Rectangle(X, Y, 22, 22);
        }

        public override void Draw(SdlDotNet.Graphics.Surface srfScreen, bool selected, bool highlightClickRegions)
        {
            if (PropValue)
            {
                // The "-inv" images are used while click regions are highlighted.
                if (highlightClickRegions)
                {
                    srfScreen.Blit(ResourceDatabase.GetImage("switch-up-inv"), new Point(X, Y));
                }
                else
                {
                    srfScreen.Blit(ResourceDatabase.GetImage("switch-up"), new Point(X, Y));
                }
            }
            else
            {
                if (highlightClickRegions)
                {
                    srfScreen.Blit(ResourceDatabase.GetImage("switch-down-inv"), new Point(X, Y));
                }
                else
                {
                    srfScreen.Blit(ResourceDatabase.GetImage("switch-down"), new Point(X, Y));
                }
            }

            if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            return "Switch" +
                ";name=" + Name + 
                ";x=" + X +
                ";y=" + Y +
                ";displaylevel=" + DisplayLevel;
        }
        public override void Deserialize(string serialData)
        {
            foreach (string a in serialData.Split(";".ToCharArray()))
            {
                // Splitting on ',' as well as '=' means a value containing a comma yields more
                // than two parts, and that entry is skipped.
                string[] varSplit = a.Split("=,".ToCharArray());
                if (varSplit.Length != 2) continue;
                switch (varSplit[0].ToLower())
                {
                    case "name": this.Name = varSplit[1]; break;
                    case "x": this.X = Int32.Parse(varSplit[1]); break;
                    case "y": this.Y = Int32.Parse(varSplit[1]); break;
                    case "displaylevel": this.DisplayLevel = Int32.Parse(varSplit[1]); break;
                }
            }
        }
        public override bool HitTest(System.Drawing.Point mouseLocation)
        {
            return this.GetBoundingBox().Contains(new Point(this.X + mouseLocation.X, this.Y + mouseLocation.Y));
        }
        public override string ToString()
        {
            return this.Name + " [Switch]";
        }

        public override void MouseDown(Point mousePosition)
        {
            // The value is flipped before the event is raised, so handlers see the new state.
            PropValue = !PropValue;
            OnWidgetEvent(new WidgetEventArgs(Name, "toggled"));

            ResourceDatabase.GetSound("_switch").Play();
        }

        /// <summary>
        /// Releasing the mouse has no effect; the toggle happens entirely on press.
        /// </summary>
        public override void MouseUp()
        {
        }
    }
}
