/*
 * Holds one level: an optional background surface loaded from beside the level file, and a list of
 * widgets. Open reads a text file line by line. The first ';'-separated field of each line chooses
 * a widget type, that widget parses the whole line, and its WidgetEvent is relayed through the
 * level's own WidgetEvent; a "_Level" line sets the background and objective instead. Save writes
 * one line per widget and then the "_Level" line, in the format Open reads back. Draw, MouseDown
 * and MouseUp pass frame drawing and mouse input on to the widgets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using SdlDotNet.Graphics;
using SdlDotNet.Core;
using SdlDotNet.Input;

using RuckingenurPlayer.Widgets;

namespace RuckingenurPlayer
{
    /// <summary>
    /// A level in the game; contains a background image and multiple widgets.
	/// </summary>
	public class Level
	{
		/// <summary>
		/// Path of the file last opened or saved. ReloadImage resolves the background image
		/// relative to its folder, so it must be set before ImageFilename is assigned for the image
		/// to load.
		/// </summary>
		public string Filename;
		private Surface srfBackground;
		private string m_background;
		private string m_objective;

		[System.ComponentModel.Description("(String) Name of the image file to use as a background."),
		System.ComponentModel.Category("Specific Properties")]
		public string ImageFilename
		{
			get { return m_background; }
			// Setting the name reloads the surface at once, so the order of assignments matters:
			// while Filename is still null, nothing is loaded.
			set { m_background = value; ReloadImage(); }
		}

		[System.ComponentModel.Category("Specific Properties"),
		System.ComponentModel.Description("(String) Objective displayed to the player for this level.")]
		public string Objective
		{
			get { return m_objective; }
			set { m_objective = value; }
		}

		/// <summary>
		/// Public, and replaced wholesale by Open, so a reference held elsewhere to the old list no
		/// longer reflects the level after a load.
		/// </summary>
		public List<Widget> WidgetList;

		/// <summary>
        /// Creates a new Level object in memory.
        /// </summary>
		public Level()
		{
			Filename = null;
			WidgetList = new List<Widget>();
		}

        /// <summary>
        /// Draws the specified level
        /// </summary>
        /// <param name="srfScreen">Surface to draw onto</param>
        public void Draw( Surface srfScreen, Widget selectedWidget, bool highlightClickRegions )
        {
            // Draw background, if we have one
            if (srfBackground != null)
            {
                // The background goes down first so the widgets are painted over it.
                srfScreen.Blit( srfBackground );
            }
            // Draw widgets
			WidgetList.Sort();
            // The list was just sorted in place by Widget's own comparison. Widgets later in that
            // order are painted over earlier ones, and MouseDown afterwards walks the list in the
            // same order.
            foreach( Widget w in WidgetList )
            {
                // Only the widget equal to selectedWidget gets the selected flag, so a null
                // selectedWidget marks none. highlightClickRegions is passed to every widget
                // unchanged.
                w.Draw( srfScreen, ( w == selectedWidget ), highlightClickRegions );
            }
        }

        /// <summary>
        /// Loads and reloads the background image for a level
        /// </summary>
		public void ReloadImage()
		{
			// A level that has never been opened or saved has no folder to look in, so the current
			// background is left as it is.
			if (Filename != null)
			{
				// For "levels/one.lvl" and "bg.png" the path becomes "levels/bg.png". A missing
				// file clears the background instead of throwing.
				string path = Path.GetDirectoryName(Filename) + Path.DirectorySeparatorChar + ImageFilename;
				if (File.Exists(path))
				{
					// Load background image
					srfBackground = new Surface(path);
				}
				else srfBackground = null;
			}
		}

        /// <summary>
		/// Saves the data of the level as a parseable text file
		/// </summary>
		public void Save(string filename)
		{
			// Recorded before writing so later background reloads resolve against the saved file's
			// folder.
			Filename = filename;
			// FileMode.Create truncates an existing file, so its old contents are replaced rather
			// than appended to.
			StreamWriter fileoutput = new StreamWriter(new FileStream(filename, FileMode.Create));
			foreach (Widget w in WidgetList)
			{
                fileoutput.WriteLine( w.Serialize() );
			}
			// Open handles the "_Level" line at any position in the file.
			fileoutput.WriteLine(Serialize());
			fileoutput.Close();
		}

		private string Serialize()
		{
			// Example: background "bg.png" and objective "Find the fault" give
			// "_Level;background=bg.png;objective=Find the fault". A ';' inside either value would
			// be cut off there when read back, since Deserialize splits on it.
			return "_Level;background=" + ImageFilename + ";objective=" + Objective;
		}

		private void Deserialize(string serialData)
		{
			// The leading "_Level" piece has no '=' and drops out at the length check below.
			foreach (string s in serialData.Split(";".ToCharArray()))
			{
				// Splitting at the first '=' only keeps any later '=' inside the value, so
				// "objective=a=b" yields "a=b". Keys are matched case-insensitively, and unknown
				// keys are ignored.
				string[] combo = s.Split("=".ToCharArray(), 2);
				if (combo.Length == 2)
				{
					switch (combo[0].ToLower())
					{
						case "background":
							// Goes through the property, so the background surface is reloaded
							// immediately using Filename.
							ImageFilename = combo[1];
							break;
						case "objective":
							Objective = combo[1];
							break;
					}
				}
			}
		}

        /// <summary>
        /// Opens the level, returns true if ok
        /// </summary>
        /// <param name="filename">Filename of the level to open</param>
		public bool Open(string filename)
		{
			// Set first so that the "_Level" line, wherever it appears, reloads the background
			// from this file's folder.
			Filename = filename;
			// Widgets of a previously loaded level are dropped here, before the file is even
			// opened, so a failed open still leaves the level empty.
			WidgetList = new List<Widget>();
			StreamReader fileInput = null;
			try
			{
				fileInput = new StreamReader(new FileStream(filename, FileMode.Open));
                while( fileInput.EndOfStream == false )
                {
                    string s = fileInput.ReadLine();
                    // String.Split always returns at least one element, so an empty line reaches
                    // the switch as "" and is reported as an unknown type.
                    string[] args = s.Split( ";".ToCharArray() );
                    if( args.Length > 0 )
                    {
                        Widget newW = null;
                        // Type names match the first field case-sensitively, as written by each
                        // widget's Serialize.
                        switch( args[0] )
                        {
                            case "Button":
                                newW = new Widgets.Button( this );
                                break;
                            case "CircuitBoard":
                                newW = new Widgets.CircuitBoard( this );
                                break;
                            case "DebugIcon":
                                newW = new Widgets.DebugIcon( this );
                                break;
                            case "DiscreteLED":
                                newW = new Widgets.DiscreteLED( this );
                                break;
                            case "IntegratedCircuit":
                                newW = new Widgets.IntegratedCircuit( this );
                                break;
                            case "LEDDisplay":
                                newW = new LEDDisplay( this );
                                break;
                            case "LCDDisplay":
                                newW = new LCDDisplay( this );
                                break;
                            case "Switch":
                                newW = new Widgets.Switch( this );
                                break;
                            case "TestPoint":
                                newW = new Widgets.TestPoint( this );
                                break;
                            case "TextLabel":
                                newW = new Widgets.TextLabel( this );
                                break;
                            case "ClickRegion":
                                newW = new Widgets.ClickRegion( this );
                                break;
                            case "ProjectBox":
                                newW = new Widgets.ProjectBox( this );
                                break;
                            case "ExternalImage":
                                newW = new Widgets.ExternalImage( this );
                                break;
                            case "StandardIcon":
                                newW = new Widgets.StandardIcon( this );
                                break;
                            case "StandardPart":
                                newW = new Widgets.StandardPart( this );
                                break;
                            case "Wire":
                                newW = new Widgets.Wire( this );
                                break;
                            case "TraceStraight":
                                newW = new Widgets.TraceStraight( this );
                                break;
                            case "TraceAngle":
                                newW = new Widgets.TraceAngle( this );
                                break;
                            case "TraceJoint":
                                newW = new Widgets.TraceJoint( this );
                                break;
                            case "_Level":
                                // The level line creates no widget, so newW stays null and the
                                // block below is skipped.
                                Deserialize( s );
                                break;
                            default:
                                // An unknown type is reported and its line is skipped; loading
                                // carries on with the next line.
                                System.Windows.Forms.MessageBox.Show( "Error loading level - widget type \"" + args[0].ToLower() + "\" not found!" );
                                break;

                        }
                        if( newW != null )
                        {
                            // The widget receives the whole line, type tag included, and picks out
                            // its own key=value pairs.
                            newW.Deserialize( s );
                            // Routed through w_WidgetEvent so that listeners on the level receive
                            // each widget's events with the level as sender.
                            newW.WidgetEvent += new EventHandler<Widget.WidgetEventArgs>( w_WidgetEvent );
                        }
                    }
                }
				fileInput.Close();
			}
			catch (IOException ex)
			{
				// Only IOException is handled here, and that includes a missing file. Exceptions
				// of other types, such as a widget failing to parse a malformed number, propagate
				// to the caller.
				System.Windows.Forms.MessageBox.Show(ex.Message);
				return false;
			}
			finally
			{
				// Runs on both paths; closing a reader the try block already closed has no further
				// effect.
				if (fileInput != null) fileInput.Close();
			}
			return true;
		}

		void w_WidgetEvent(object sender, Widget.WidgetEventArgs e)
		{
			OnWidgetEvent(e);
		}

		public event EventHandler<Widget.WidgetEventArgs> WidgetEvent;

		protected void OnWidgetEvent(Widget.WidgetEventArgs e)
		{
			// Skips raising the event when nothing has subscribed.
			if (WidgetEvent != null) WidgetEvent(this, e);
		}

		/// <summary>
		/// Returns the first unused name made of the short type name plus a counter. Example: for
		/// "RuckingenurPlayer.Widgets.Button" with Button1 and Button2 present, it tries Button1,
		/// then Button2, and returns Button3. The comparison is exact and case-sensitive, and the
		/// loop ends because the list is finite.
		/// </summary>
		public string GenerateName( string typeName )
		{
			typeName = typeName.Replace( "RuckingenurPlayer.Widgets.", "" );
			int cNum = 1;
			string candidateName;
			bool okName;
			do
			{
				candidateName = typeName + cNum;
				okName = true;
                foreach( Widget w in WidgetList )
                {
                    if( w.Name == candidateName ) okName = false;
                }
				cNum++;
			} while (okName == false);
			return candidateName;
		}

		public void AddWidget(Widget widget)
		{
			// There is no duplicate check, so a widget added twice is drawn twice and receives
			// mouse input twice.
			WidgetList.Add(widget);
		}

		public void RemoveWidget(Widget widget)
		{
			// Removes only the first occurrence; a widget not in the list is a no-op.
			if(WidgetList.Contains(widget)) WidgetList.Remove(widget);
		}

		/// <summary>
		/// Every widget whose bounding box holds the point receives the press, not only the topmost
		/// one. The point is made widget-relative: a click at (110, 60) on a widget at (100, 50)
		/// arrives as (10, 10).
		/// </summary>
		public void MouseDown( Point mousePosition )
		{
			foreach( Widget w in WidgetList )
			{
				if( w.GetBoundingBox().Contains( mousePosition ) )
					w.MouseDown( new Point( mousePosition.X - w.X, mousePosition.Y - w.Y ) );
			}
		}
		
		public void MouseUp()
		{
			// Release goes to every widget regardless of position, so a button pressed and then
			// released elsewhere still returns to its up state.
			foreach( Widget w in WidgetList ) w.MouseUp();
		}

	}
}
