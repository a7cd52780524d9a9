/*
 * Text display whose size is given in characters, Width columns by Height rows. Its box is 8 +
 * 14·Width by 3 + 20·Height pixels, which is 120×123 for the default 8×6. Draw fills the box with
 * the back colour, wraps PropValue into rows with DrawMultilineText, then draws a 2-pixel black
 * border and, when selected, a red outline. Colours, size and position are saved; the displayed
 * text is not.
 */
using System;
using System.Drawing;
using SdlDotNet.Graphics;
using SdlDotNet.Core;
using SdlDotNet.Input;

namespace RuckingenurPlayer.Widgets
{
    class LCDDisplay : Widget
    {
        private Color m_fcolor, m_bcolor;

        private int m_width, m_height;
        /// <summary>
        /// Text shown by Draw, where null is treated as empty. It is not serialized, so a loaded
        /// display starts blank.
        /// </summary>
        public string PropValue = "";

        /// <summary>
        /// Breaks text into chunks of numCols characters, one per row, placed 19 pixels apart from
        /// loc, and stops after numRows rows; any extra text is not shown. Example with 8 columns:
        /// "HELLOWORLD!" renders "HELLOWOR" and then "LD!", and the loop ends on the shorter chunk.
        /// </summary>
        public void DrawMultilineText( Surface surface, string text, Point loc, int numCols, int numRows )
        {
            if( text == null ) text = "";
            for( int i = 0 ; i < numRows ; i++ )
            {
                // A remainder shorter than a full row is the last chunk, so it is drawn and the
                // loop exits.
                if( text.Length < numCols )
                {
					// ResourceDatabase loads ProggySquareSZ.ttf at size 32 for "ProggySquareSZ:32"
					// once and reuses it.
					Surface textSrf = ResourceDatabase.GetFont("ProggySquareSZ:32").Render( text, m_fcolor, m_bcolor, false );
                    surface.Blit( textSrf, new Point( loc.X, loc.Y + 19 * i ) );
                    // A new surface is rendered for each row on every frame, so it is released
                    // right after blitting.
                    textSrf.Dispose();
                    break;
                }
                else
                {
					Surface textSrf = ResourceDatabase.GetFont("ProggySquareSZ:32").Render( text.Substring( 0, numCols ), m_fcolor, m_bcolor, false );
                    surface.Blit( textSrf, new Point( loc.X, loc.Y + 19 * i ) );
                    textSrf.Dispose();
                    // Drops the row just rendered. Text exactly numCols long leaves "" for the
                    // next row.
                    text = text.Substring( numCols );
                }
            }
        }

        [System.ComponentModel.Category("Specific Properties"),
        System.ComponentModel.Description("(Color) Text color of the display.")]
        public Color ForeColor
        {
            get { return m_fcolor; }
            set { m_fcolor = value; }
        }

        [System.ComponentModel.Category("Specific Properties"),
        System.ComponentModel.Description("(Color) Background color of the display.")]
        public Color BackColor
        {
            get { return m_bcolor; }
            set { m_bcolor = value; }
        }
        
        [System.ComponentModel.Category("Specific Properties"),
        System.ComponentModel.Description("(Int) Width of the display, in characters.")]
        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        [System.ComponentModel.Category("Specific Properties"),
        System.ComponentModel.Description("(Int) Height of the display, in characters.")]
        public int Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        /// <param name="level">Level this widget will belong to</param>
        public LCDDisplay(Level level)
            : base(level)
        {
            DisplayLevel = 15;
            ScriptProperties = "value (String): Text displayed on the display.";

            ForeColor = Color.Black;
            BackColor = Color.LightGray;
            Width = 8;
            Height = 6;
        }

        public override Rectangle GetBoundingBox()
        {
            // Example: Width 10 and Height 2 give 148 by 43 pixels.
            return new Rectangle( X, Y, 8 + 14 * Width, 3 + 20 * Height );
        }

        /// <param name="surface">The surface to blit to</param>
        public override void Draw( Surface srfScreen, bool selected, bool highlightClickRegions )
        {
            srfScreen.Fill( GetBoundingBox(), BackColor );
            // Math.Max keeps a negative Width from reaching Substring, which throws on a negative
            // length.
            DrawMultilineText( srfScreen, PropValue, new Point( X + 4, Y + 5 ), Math.Max( Width, 0 ), Height );
            DrawRectangle( srfScreen, GetBoundingBox(), Color.Black, 2 );
            if( selected ) DrawRectangle( srfScreen, GetBoundingBox(), Color.Red );
        }

        public override string Serialize()
        {
            // Example with the defaults:
            // "LCDDisplay;name=LCDDisplay1;x=0;y=0;width=8;height=6;fcolor=0,0,0;bcolor=211,211,211;displaylevel=15".
            return "LCDDisplay;name=" + Name + ";x=" + X + ";y=" + Y + ";width=" + Width + ";height=" + Height + ";fcolor="
                + m_fcolor.R + "," + m_fcolor.G + "," + m_fcolor.B + ";bcolor="
                + m_bcolor.R + "," + m_bcolor.G + "," + m_bcolor.B + ";displaylevel=" + DisplayLevel;
        }

        public override void Deserialize( string serialData )
        {
            foreach( string s in serialData.Split( ";".ToCharArray() ) )
            {
                // Splitting on ',' as well as '=' gives fcolor and bcolor their three separate
                // components. The name is read whole from the pair, so a ',' in it is kept.
                string[] combo = s.Split( "=,".ToCharArray() );
                if( combo.Length >= 2 )
                {
                    switch( combo[0].ToLower() )
                    {
                        case "name":
                            Name = s.Substring( s.IndexOf( '=' ) + 1 );
                            break;
                        case "x":
                            X = int.Parse( combo[1] );
                            break;
                        case "y":
                            Y = int.Parse( combo[1] );
                            break;
                        case "width":
                            Width = int.Parse( combo[1] );
                            break;
                        case "height":
                            Height = int.Parse( combo[1] );
                            break;
                        case "fcolor":
                            ForeColor = Color.FromArgb( int.Parse( combo[1] ), int.Parse( combo[2] ), int.Parse( combo[3] ) );
                            break;
                        case "bcolor":
                            BackColor = Color.FromArgb( int.Parse( combo[1] ), int.Parse( combo[2] ), int.Parse( combo[3] ) );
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
            return this.Name + " [LCDDisplay]";
        }
    }
}
