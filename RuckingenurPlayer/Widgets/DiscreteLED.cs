/*
 * Shows an LED as a 10×10 square of colour inside a 14×14 box, with the "led" image drawn over it.
 * PropEnabled selects the full colour when on and each channel halved when off. Only name,
 * position, colour and display level are saved, so the on/off state starts off after every load.
 */
using System;
using System.Drawing;

using SdlDotNet.Graphics;
using SdlDotNet.Core;
using SdlDotNet.Input;

namespace RuckingenurPlayer.Widgets
{
	/// <summary>
	/// LED widget
	/// </summary>
	class DiscreteLED : Widget
	{
		private Color m_color;
		/// <summary>
		/// Public runtime flag read by Draw; it is not serialized.
		/// </summary>
		public bool PropEnabled = false;

		/// <param name="level">Level this widget will belong to</param>
		public DiscreteLED(Level level) : base(level)
		{
			DisplayLevel = 15;
			ScriptProperties = "enabled (Boolean): Sets if LED is on or off.";

			LightColor = Color.Red;
		}

		[System.ComponentModel.Category("Specific Properties"),
		System.ComponentModel.Description("(Color) Color of the LED when on (darker when off).")]
		public Color LightColor
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public override Rectangle GetBoundingBox()
		{
			return new Rectangle(X, Y, 14, 14);
		}

		/// <param name="surface">The surface to blit to</param>
		public override void Draw(Surface srfScreen, bool selected, bool highlightClickRegions )
		{
			// The off colour uses integer halving, so red (255, 0, 0) becomes (127, 0, 0).
			if( PropEnabled ) srfScreen.Fill( new Rectangle( X + 2, Y + 2, 10, 10 ), m_color );
			else srfScreen.Fill( new Rectangle( X + 2, Y + 2, 10, 10 ), Color.FromArgb( m_color.R / 2, m_color.G / 2, m_color.B / 2 ) );
			srfScreen.Blit(ResourceDatabase.GetImage("led" ), new Point(X, Y));
			if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
		}

		public override string Serialize()
		{
			// Example: "DiscreteLED;name=DiscreteLED1;x=30;y=40;color=255,0,0;displaylevel=15".
			return "DiscreteLED;name=" + Name + ";x=" + X + ";y=" + Y + ";color="
				+ m_color.R + "," + m_color.G + "," + m_color.B + ";displaylevel=" + DisplayLevel;
		}

		public override void Deserialize( string serialData )
		{
			foreach( string s in serialData.Split( ";".ToCharArray() ) )
			{
				// ',' also separates, so "color" yields its three components in combo[1] to
				// combo[3]. A name containing ',' or '=' is cut at that character.
				string[] combo = s.Split( "=,".ToCharArray() );
				if( combo.Length >= 2 )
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
						case "color":
							LightColor = Color.FromArgb( int.Parse( combo[1] ), int.Parse( combo[2] ), int.Parse( combo[3] ) );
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
			return this.Name + " [DiscreteLED]";
		}
	}
}
