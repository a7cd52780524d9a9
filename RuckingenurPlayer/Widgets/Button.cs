/*
 * Draws a fixed 44×42 button as two filled rectangles of its colour covered by an image chosen by
 * state: pressed, highlighted or normal. MouseDown marks it pressed, raises a "pressed" widget
 * event and plays the "_button" sound; MouseUp releases it. Serialize and Deserialize round-trip
 * name, position, colour and display level on one ';'-separated line.
 */
using System;
using System.Drawing;

using SdlDotNet.Graphics;
using SdlDotNet.Core;
using SdlDotNet.Input;

namespace RuckingenurPlayer.Widgets
{
	/// <summary>
	/// Button widget
	/// </summary>
	class Button : Widget
	{
		private Color m_color;
		/// <summary>
		/// Runtime state only. It is not saved, so a loaded button always starts released.
		/// </summary>
		private bool buttonDown = false;

		/// <param name="level">Level this widget will belong to</param>
		public Button(Level level) : base(level)
		{
			DisplayLevel = 10;
			ScriptActions = "pressed: Called when the button is pressed.";
			ButtonColor = Color.Yellow;
		}

		[System.ComponentModel.Category("Specific Properties"),
		System.ComponentModel.Description("(Color) Color of the button.")]
		public Color ButtonColor
		{
			get { return m_color; }
			set { m_color = value; }
		}

		public override Rectangle GetBoundingBox()
		{
			return new Rectangle(X, Y, 44, 42);
		}

		/// <param name="surface">The surface to blit to</param>
		public override void Draw(Surface srfScreen, bool selected, bool highlightClickRegions )
		{
			if (buttonDown)
			{
				// The pressed state uses slightly smaller fills than the other two states, under
				// the "button-down" image.
				srfScreen.Fill(new Rectangle(X + 2, Y + 6, 36, 32), m_color);
				srfScreen.Fill(new Rectangle(X + 4, Y + 2, 36, 30), m_color);
				srfScreen.Blit(ResourceDatabase.GetImage("button-down"), new Point(X, Y));
			}
			else if( highlightClickRegions )
			{
				// With highlightClickRegions on and the button up, the fills use the inverted
				// colour and the "button-inv" image.
				srfScreen.Fill( new Rectangle( X + 2, Y + 6, 38, 34 ), InvertColor( m_color ) );
				srfScreen.Fill( new Rectangle( X + 4, Y + 2, 38, 32 ), InvertColor( m_color ) );
				srfScreen.Blit( ResourceDatabase.GetImage( "button-inv" ), new Point( X, Y ) );
			}
			else
			{
				srfScreen.Fill(new Rectangle(X + 2, Y + 6, 38, 34), m_color);
				srfScreen.Fill(new Rectangle(X + 4, Y + 2, 38, 32), m_color);
				srfScreen.Blit(ResourceDatabase.GetImage("button"), new Point(X, Y));
			}
			if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
		}

		public override string Serialize()
		{
			// Example: a yellow button gives
			// "Button;name=Button1;x=10;y=20;color=255,255,0;displaylevel=10".
			return "Button;name=" + Name + ";x=" + X + ";y=" + Y + ";color="
				+ m_color.R + "," + m_color.G + "," + m_color.B + ";displaylevel=" + DisplayLevel;
		}

		public override void Deserialize( string serialData )
		{
			foreach( string s in serialData.Split( ";".ToCharArray() ) )
			{
				// Splitting on ',' as well as '=' turns "color=255,255,0" into four pieces, but it
				// also cuts a name containing ',' or '=' at that character.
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
                            ButtonColor = Color.FromArgb( int.Parse( combo[1] ), int.Parse( combo[2] ), int.Parse( combo[3] ) );
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse( combo[1] );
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
			return this.Name + " [Button]";
		}

		public override void MouseDown( Point mousePosition )
		{
			buttonDown = true;
			// Raised before the sound plays; the name and the action "pressed" identify this
			// button to the level's listeners.
			OnWidgetEvent(new WidgetEventArgs(Name, "pressed"));
			// For "_button", ResourceDatabase loads sounds/button.wav once and reuses it
			// afterwards.
			ResourceDatabase.GetSound("_button").Play();
		}

		public override void MouseUp()
		{
			// Only clears the pressed look; no event is raised on release.
			buttonDown = false;
		}
	}
}
