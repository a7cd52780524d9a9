/*
 * Places a 6×6 icon drawn from the "di" image, with a red outline when selected. It stores only
 * name, position and display level. Serialize writes these as one ';'-separated line and
 * Deserialize reads them back; keys missing from the line keep their constructor values.
 */
using System;
using System.Drawing;
using SdlDotNet.Graphics;
using SdlDotNet.Core;
using SdlDotNet.Input;

namespace RuckingenurPlayer.Widgets
{
    class DebugIcon : Widget
    {
        /// <param name="level">Level this widget will belong to</param>
        public DebugIcon(Level level)
            : base(level)
        {
            // Saved and restored with the other fields; a line without "displaylevel" keeps this
            // value.
            DisplayLevel = 20;
        }

        public override Rectangle GetBoundingBox()
        {
            // Fixed size, independent of the image's own dimensions.
            return new Rectangle( X, Y, 6, 6 );
        }

        /// <param name="surface">The surface to blit to</param>
        public override void Draw(Surface srfScreen, bool selected, bool highlightClickRegions)
        {
            srfScreen.Blit( ResourceDatabase.GetImage( "di" ), new Point( X, Y ) );
            if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // Example: "DebugIcon;name=DebugIcon1;x=5;y=7;displaylevel=20".
            return "DebugIcon;name=" + Name + ";x=" + X + ";y=" + Y + ";displaylevel=" + DisplayLevel;
        }

        public override void Deserialize( string serialData )
        {
            foreach( string s in serialData.Split( ";".ToCharArray() ) )
            {
                // Only '=' splits here, and a pair must give exactly two pieces. A value
                // containing '=' therefore drops the whole pair, and the leading type tag, which
                // gives one piece, is skipped.
                string[] combo = s.Split( "=".ToCharArray() );
                if( combo.Length == 2 )
                {
                    switch( combo[0].ToLower() )
                    {
                        case "name":
                            Name = combo[1];
                            break;
                        case "x":
                            X = int.Parse( combo[1] );
                            break;
                        case "y":
                            Y = int.Parse( combo[1] );
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse( combo[1] );
                            break;
                    }
                }
            }
        }

        /// <param name="mouseLocation">The location of the mouse, relative to the widget's position</param>
        public override bool HitTest( Point mouseLocation)
        {
            //Make bounding box
            return GetBoundingBox().Contains( new Point( X + mouseLocation.X, Y + mouseLocation.Y ) );
        }

        public override string ToString()
        {
            return this.Name + " [DebugIcon]";
        }
    }
}
