/*
 * Draws a wire of a given length, rotation and colour from a surface prebuilt by BuildWire.
 * Setting Length, Rotation or WireColor rebuilds that surface, so Draw only blits it. Horizontal
 * wires (0 and 180) are 20 + Length wide and 20 high; vertical ones (90 and 270) are 18 wide and
 * Length + 18 high. Rotations 180 and 270 are mirror images of 0 and 90, and fuchsia fills the
 * unused area as the transparent colour.
 */
using System;
using System.Drawing;

using SdlDotNet.Graphics;
using SdlDotNet.Core;
using SdlDotNet.Input;

namespace RuckingenurPlayer.Widgets
{
	/// <summary>
	/// Wire widget
	/// </summary>
	class Wire : Widget
	{
		private int m_length;
		private int m_rotation;
		private Color m_color;
		private Surface srfWire;

		/// <param name="level">Level this widget will belong to</param>
		public Wire(Level level) : base(level)
		{
			DisplayLevel = 15;
			// Each of these setters rebuilds the surface, so construction builds it three times,
			// the last with all defaults in place.
			Length = 200;
			Rotation = 0;
            WireColor = Color.Gray;
		}

		[System.ComponentModel.Description("(Int) Length of the wire, in pixels."),
		System.ComponentModel.Category("Specific Properties")]
		public int Length
		{
			get { return m_length; }
			set { m_length = value; BuildWire(); }
		}

		[System.ComponentModel.Description("(Int) Rotation of wire, in degrees. Possible values are 0, 90, 180, and 270."),
		System.ComponentModel.Category("Specific Properties")]
		public int Rotation
		{
			get { return m_rotation; }
			// Snaps down to a multiple of 90: -100 becomes 100 and then 90, 359 becomes 270, and
			// 450 becomes 90. For int.MinValue, Math.Abs throws OverflowException.
			set { m_rotation = Math.Abs(value) % 360 / 90 * 90; BuildWire(); }
		}

		[System.ComponentModel.Description("(Color) Color of the wire."),
		System.ComponentModel.Category("Specific Properties")]
		public Color WireColor
		{
			get { return m_color; }
			set { m_color = value; BuildWire(); }
		}

		public override Rectangle GetBoundingBox()
		{
            if( srfWire == null ) BuildWire();
            // Example: length 200 gives 220 by 20 at rotation 0, and 18 by 218 at rotation 90.
            return new Rectangle( X, Y, srfWire.Width, srfWire.Height );
        }

		private void BuildWire()
		{
			if (Rotation == 0 || Rotation == 180) // Horizontal
			{
				srfWire = new Surface( 20 + Length, 20 );
				srfWire.Transparent = true;
				srfWire.TransparentColor = Color.Fuchsia;
				srfWire.Fill( Color.Fuchsia );
                // The outline, end cap, colour fill and then the "w_h" image at the left end are
                // each painted over what came before.
                DrawRectangle( srfWire, new Rectangle( 18, 0, Length, 10 ), Color.Black, 2 );
                DrawRectangle( srfWire, new Rectangle( 18 + Length, 2, 2, 6 ), Color.Black, 2 );
                srfWire.Fill( new Rectangle( 8, 2, Length + 10, 6 ), WireColor );
                srfWire.Fill( new Rectangle( 6, 2, 6, 12 ), WireColor );
                srfWire.Blit( ResourceDatabase.GetImage( "w_h" ) );

				if( Rotation == 180 )
				{
					// The mirrored and clipped surface replaces the built one, so its transparent
					// colour has to be set again.
					srfWire = srfWire.CreateFlippedHorizontalSurface().CreateSurfaceFromClipRectangle( new Rectangle( 2, 2, 20 + Length, 20 ) );
					srfWire.Transparent = true;
					srfWire.TransparentColor = Color.Fuchsia;
				}
			}
			else // Vertical
			{
				srfWire = new Surface( 18, Length + 18 );
				srfWire.Transparent = true;
				srfWire.TransparentColor = Color.Fuchsia;
				srfWire.Fill( Color.Fuchsia );
                DrawRectangle( srfWire, new Rectangle( 4, 2, 10, Length ), Color.Black, 2 );
                DrawRectangle( srfWire, new Rectangle( 6, 0, 6, 2 ), Color.Black, 2 );
                srfWire.Fill( new Rectangle( 6, 2, 6, Length + 10 ), WireColor );
                // The vertical end image goes at the bottom; rotation 270 flips it to the top.
                srfWire.Blit( ResourceDatabase.GetImage( "w_v" ), new Point( 0, Length + 2 ) );

                if( Rotation == 270 )
				{
					srfWire = srfWire.CreateFlippedVerticalSurface();
					srfWire.Transparent = true;
					srfWire.TransparentColor = Color.Fuchsia;
				}
			}
		}

		/// <param name="surface">The surface to blit to</param>
		public override void Draw(Surface srfScreen, bool selected, bool highlightClickRegions )
		{
			if (srfWire == null) BuildWire();
			srfScreen.Blit(srfWire, new Point(X, Y));
			if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
		}

		public override string Serialize()
		{
			// Example:
			// "Wire;name=Wire1;x=0;y=0;length=200;rotation=0;displaylevel=15;color=128,128,128".
			return "Wire;name=" + Name + ";x=" + X + ";y=" + Y + ";length=" + Length + ";rotation="
				+ Rotation + ";displaylevel=" + DisplayLevel
				+ ";color=" + m_color.R + "," + m_color.G + "," + m_color.B;
		}

		public override void Deserialize(string serialData)
		{
			foreach (string s in serialData.Split(";".ToCharArray()))
			{
				// Each length, rotation or colour pair read here rebuilds the surface through its
				// setter, so one line can trigger three rebuilds.
				string[] combo = s.Split("=,".ToCharArray());
				if (combo.Length >= 2)
				{
					switch (combo[0].ToLower())
					{
						case "name":
							Name = combo[1];
							break;
						case "x":
							X = int.Parse(combo[1]);
							break;
						case "y":
							Y = int.Parse(combo[1]);
							break;
						case "length":
							Length = int.Parse(combo[1]);
							break;
						case "rotation":
							Rotation = int.Parse(combo[1]);
							break;
						case "displaylevel":
							DisplayLevel = int.Parse(combo[1]);
							break;
						case "color":
							WireColor = Color.FromArgb(int.Parse(combo[1]), int.Parse(combo[2]), int.Parse(combo[3]));
							break;
					}
				}
			}
		}

		/// <param name="mouseLocation">The location of the mouse, relative to the widget's position</param>
		public override bool HitTest(Point mouseLocation)
		{
			//Make bounding box
			return GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y));
		}

		public override string ToString()
		{
			return this.Name + " [Wire]";
		}
	}
}
