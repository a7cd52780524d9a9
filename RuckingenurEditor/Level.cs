/*
 * Holds one editor level: a widget list, a background image name and an objective. Save writes it
 * as a text file with one semicolon-delimited line per widget, then a final "_Level" line. Open
 * rebuilds WidgetList by matching each line's first field to a widget constructor, and that widget
 * then parses its own line. The background surface is found relative to Filename's directory, so
 * Filename must be set before ImageFilename for the image to load. Draw blits the background,
 * sorts and draws the widgets, then draws the multimeter image along the bottom.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SdlDotNet.Graphics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RuckingenurEditor.Widgets;

namespace RuckingenurEditor
{
    public class Level
    {
        public String Filename;
        public List<Widget> WidgetList;

        /// <summary>
        /// Stays null while no image file was found, and Draw then skips the background.
        /// </summary>
        private Surface srfBackground;
        private String m_background;
        private String m_objective;

        [Category("Specific Properties"), Description("(String) Name of the image file to use as a background.")]
        public String ImageFilename
        {
            get { return m_background; }
            set
            {
                m_background = value;
                // Reloads at once; if Filename is still null, ReloadImage does nothing and the
                // previous background stays shown.
                ReloadImage();
            }
        }

        [Category("Specific Properties"), Description("(String) Objective displayed to the player for this level.")]
        public String Objective
        {
            get { return m_objective; }
            set { m_objective = value; }
        }

        public Level()
        {
            Filename = null;
            WidgetList = new List<Widget>();
        }

        public void Draw(Surface srfScreen, Widget selectedWidget)
        {
            if (srfBackground != null)
                srfScreen.Blit(srfBackground);

            // Sorting in place relies on Widget's own comparison and changes WidgetList's order.
            // That order is the paint order, with later widgets drawn over earlier ones, and also
            // the line order Save writes.
            WidgetList.Sort();

            // Only the widget equal to selectedWidget gets the selected flag, so a null
            // selectedWidget draws none as selected.
            foreach (Widget widget in WidgetList)
                widget.Draw(srfScreen, widget == selectedWidget);

            // Draw multimeter marquee
            srfScreen.Blit(ResourceDatabase.GetImage("multimeter"), new Point(0, 606));
        }

        public void ReloadImage()
        {
            if (Filename != null)
            {
                // For Filename "levels/one.txt" and ImageFilename "bg.png", this gives "levels" +
                // separator + "bg.png". A null image name leaves only the directory and separator,
                // File.Exists fails, and the background becomes null.
                string filePath = Path.GetDirectoryName(Filename) + Path.DirectorySeparatorChar + ImageFilename;

                if (File.Exists(filePath))
                    srfBackground = new Surface(filePath);
                else
                    srfBackground = null;
            }
        }

        public void Save(string filename)
        {
            // Set before writing so later ReloadImage calls resolve the image beside the newly
            // saved file.
            Filename = filename;

            // FileMode.Create truncates an existing file, so the old contents are fully replaced.
            StreamWriter sw = new StreamWriter(new FileStream(filename, FileMode.Create));

            foreach (Widget widget in this.WidgetList)
                sw.WriteLine(widget.Serialize());

            // now write levelproperties (we write it after because it needs add'l variables set first!)
            sw.WriteLine(this.Serialize());

            sw.Close();
        }

        private String Serialize()
        {
            // With background "bg.png" and objective "Fix it", this gives
            // "_Level;background=bg.png;objective=Fix it". A null value leaves nothing after '='.
            return "_Level" + ";background=" + ImageFilename + ";objective=" + Objective;
        }

        /// <summary>
        /// The leading "_Level" field has no '=', so it is skipped like any other field without
        /// one. Unknown names are ignored.
        /// </summary>
        private void Deserialize(String serialData)
        {
            // turn one long comma and semicolon delimited string into an array of strings (split along the semicolons)
            foreach (String str in serialData.Split(";".ToCharArray()))
            {
                // each of these variables should be of the form "name=value"
                string[] var = str.Split("=".ToCharArray(), 2);

                // Only the first '=' splits, so an objective or background name may hold '=' or
                // ','; one containing ';' is cut there.
                if (var.Length != 2)
                    continue;

                switch (var[0].ToLower())
                {
                    case "background":
                        // Goes through the property, so the image is loaded using the Filename
                        // that Open has already set.
                        ImageFilename = var[1];
                        break;
                    case "objective":
                        Objective = var[1];
                        break;
                }
            }
        }

        public bool Open(string filename)
        {
            // Assigned before any line is read so the "_Level" line's background resolves against
            // this file's folder.
            Filename = filename;

            // Replaced before reading, so if an IOException stops the load partway, the level
            // keeps the widgets read up to that point.
            WidgetList = new List<Widget>();

            StreamReader sr = null;
            try
            {
                sr = new StreamReader(new FileStream(filename, FileMode.Open));

                while (!sr.EndOfStream)
                {
                    String strSerialData = sr.ReadLine();
                    String[] var = strSerialData.Split(";".ToCharArray());

                    if (var.Length > 0)
                    {
                        Widget widget = null;

                        // Tags match case-sensitively here, unlike the field names inside each
                        // Deserialize, which are lowercased first.
                        switch (var[0])
                        {
                            case "Button":
                                widget = new Widgets.Button(this);
                                break;
                            case "CircuitBoard":
                                widget = new CircuitBoard(this);
                                break;
                            case "DebugIcon":
                                widget = new DebugIcon(this);
                                break;
                            case "DiscreteLED":
                                widget = new DiscreteLED(this);
                                break;
                            case "IntegratedCircuit":
                                widget = new IntegratedCircuit(this);
                                break;
                            case "LEDDisplay":
                                widget = new LEDDisplay(this);
                                break;
                            case "LCDDisplay":
                                widget = new LCDDisplay(this);
                                break;
                            case "Switch":
                                widget = new Switch(this);
                                break;
                            case "TestPoint":
                                widget = new TestPoint(this);
                                break;
                            case "TextLabel":
                                widget = new TextLabel(this);
                                break;
                            case "ClickRegion":
                                widget = new ClickRegion(this);
                                break;
                            case "ProjectBox":
                                widget = new ProjectBox(this);
                                break;
                            case "ExternalImage":
                                widget = new ExternalImage(this);
                                break;
                            case "StandardIcon":
                                widget = new StandardIcon(this);
                                break;
                            case "StandardPart":
                                widget = new StandardPart(this);
                                break;
                            case "Wire":
                                widget = new Wire(this);         // first version, simple wire, no waypoints
                                break;
                            case "TraceStraight":
                                widget = new TraceStraight(this);  // second version, waypoints deprecated
                                break;
                            case "TraceAngle":
                                widget = new TraceAngle(this);     // third version, entire spec refactored
                                break;
                            case "TraceJoint":
                                widget = new TraceJoint(this);     // fourth version (also called "Traces+")
                                break;
                            case "_Level":
                                // Level sets its serialization header with an underscore (to keep it first after sorting)...
                                Deserialize(strSerialData);
                                break;
                            default:
                                // The line is skipped after the message, and loading carries on
                                // with the next line.
                                System.Windows.Forms.MessageBox.Show("Error loading level - widget type \"" + var[0].ToLower() + "\" not found!");
                                break;
                        }

                        // The widget receives the whole line, tag included, and picks out its own
                        // named fields.
                        if (widget != null)     // deserialize if we found a widget to match the string
                            widget.Deserialize(strSerialData);
                    }
                }

                sr.Close();
            }
            catch (IOException ex)
            {
                // Only IOException is caught here; the finally block still closes the reader
                // before false is returned.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return false;
            }
            finally
            {
                if (sr != null) sr.Close();
            }

            return true;
        }

        public String GenerateName(String typeName)
        {
            // Turns a full type name into its short form, e.g. "RuckingenurEditor.Widgets.Switch"
            // becomes "Switch".
            typeName = typeName.Replace("RuckingenurEditor.Widgets.", "");

            // enumerate the widgets until we find one that has no conflicts...
            int i = 1;
            string strName;
            bool noConflicts;

            // Tries suffixes from 1 upward and returns the first one unused. With Switch1 and
            // Switch2 present, it rejects both and returns "Switch3"; a freed Switch1 would be
            // reused first.
            do
            {
                strName = typeName + i;
                noConflicts = true;

                foreach (Widget checkWidget in WidgetList)
                {
                    if (checkWidget.Name == strName)
                        noConflicts = false;
                }

                i++;
            }
            while (!noConflicts);

            return strName;
        }

        public void AddWidget(Widget widget)
        {
            // No duplicate or name check is made; GenerateName does not reserve a name, so callers
            // must assign it themselves.
            WidgetList.Add(widget);
        }

        public void RemoveWidget(Widget widget)
        {
            // Removing a widget that is not in the list is a no-op.
            if (WidgetList.Contains(widget))
                WidgetList.Remove(widget);
        }
    }
}
