/*
 * Drives the level editor form through its event handlers, mouse events and menus, then reads its
 * controls, fields and title to check placing, selecting, dragging, rotating, deleting, saving,
 * opening, image reloads, widget naming and starting the player. Each test builds its own Edit in
 * a using block, so the editor is disposed even when an assertion fails. Most handlers are called
 * directly with a null sender. The Shift drag and the Run test also act on the real X display
 * through the xdotool program, and the three static helpers at the end wrap those process calls
 * and the lookups of windows and command lines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RuckingenurEditor;
using RuckingenurEditor.Widgets;
using Xunit;

namespace RuckingenurTests
{
    public class EditorJobTests
    {
        [Fact]
        public void ToolboxGroupsShowTheirWidgets()
        {
            using (Edit edit = new Edit())
            {
                ListView toolBox = edit.Get<ListView>("toolBox");
                // Names are sorted before they are joined, so each expected string below is in
                // alphabetical order, not in toolbox order.
                Func<string> shown = () => string.Join(",", toolBox.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                // Before any group button is clicked, the toolbox shows the board group.
                Assert.Equal("Circuit Board,Project Box,Test Point,Trace - Angle,Trace - Joint,Trace - Straight", shown());
                // Each group handler replaces the whole list. Together the four groups hold 6 + 6
                // + 3 + 4 = 19 kinds.
                edit.Call("toolboxGroupParts_Click", null, EventArgs.Empty);
                Assert.Equal("Debug Icon,Integrated Circuit,Standard Icon,Standard Part,Text Label,Wire", shown());
                edit.Call("toolboxGroupInput_Click", null, EventArgs.Empty);
                Assert.Equal("Button,Click Region,Switch", shown());
                edit.Call("toolboxGroupOutput_Click", null, EventArgs.Empty);
                Assert.Equal("Discrete LED,External Image,LCD Display,LED Display", shown());
            }
        }

        [Fact]
        public void EveryToolboxItemIsPlacedByDraggingItOntoTheCanvas()
        {
            using (Edit edit = new Edit())
            {
                ListView toolBox = edit.Get<ListView>("toolBox");
                // Group indexes 0 to 3 select the same four lists that the previous test opened
                // with its buttons.
                for (int group = 0; group < 4; group++)
                {
                    edit.Form.SelectToolGroup(group);
                    // The items are copied with ToList first, so the loop keeps its own list even
                    // if the toolbox items change during the drag.
                    foreach (ListViewItem item in toolBox.Items.Cast<ListViewItem>().ToList())
                    {
                        item.Selected = true;
                        // A drag is played as the three handlers fire in turn: a left press on the
                        // toolbox, the pointer leaving it, then the pointer entering the render
                        // panel, which creates and selects the widget.
                        edit.Call("toolBox_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                        edit.Call("toolBox_MouseLeave", null, EventArgs.Empty);
                        edit.Call("pnlRender_MouseEnter", null, EventArgs.Empty);
                        Widget w = edit.Get<Widget>("selectedWidget");
                        // Until the pointer first moves over the canvas, the new widget sits at X
                        // = 1024.
                        Assert.Equal(1024, w.X);
                        Assert.Equal(w.ToString(), edit.Get<ComboBox>("widgetList").SelectedItem);
                        edit.Mouse("MouseMove", 301, 151);
                        edit.Mouse("MouseUp", 301, 151);
                        // The widget ends one pixel short of the pointer on each axis, at (300,
                        // 150).
                        Assert.Equal(new Point(300, 150), new Point(w.X, w.Y));
                        // The class name is the item text with " - " and spaces removed. For
                        // example, "Trace - Angle" gives TraceAngle and "Discrete LED" gives
                        // DiscreteLED.
                        Assert.Equal(item.Text.Replace(" - ", "").Replace(" ", ""), w.GetType().Name);
                    }
                }
                Assert.Equal(19, edit.Level.WidgetList.Count);
                // The list holds one more entry than the 19 widgets: the "_Level" entry.
                Assert.Equal(20, edit.Get<ComboBox>("widgetList").Items.Count);
                // The asterisk after the title marks unsaved changes.
                Assert.Equal("Untitled Level* - Ruckingenur Editor", edit.Form.Text);
            }
        }

        [Fact]
        public void ClicksAndTheWidgetListSelectTheTopmostWidgetOrTheLevel()
        {
            using (Edit edit = new Edit())
            {
                CircuitBoard board = edit.Widget<CircuitBoard>("Circuit Board", 100, 100);
                RuckingenurEditor.Widgets.Button button = edit.Widget<RuckingenurEditor.Widgets.Button>("Button", 150, 150);
                // Both the board and the button lie under (160, 160), and the click picks the
                // button.
                edit.Mouse("MouseDown", 160, 160);
                edit.Mouse("MouseUp", 160, 160);
                Assert.Same(button, edit.Get<PropertyGrid>("propertyGrid").SelectedObject);
                Assert.Equal(button.ScriptActions, edit.Get<Label>("lblActions").Text);
                // The point (350, 250) lies on the board only.
                edit.Mouse("MouseDown", 350, 250);
                Assert.Same(board, edit.Get<Widget>("selectedWidget"));
                // The point (900, 500) hits no widget, so the selection clears and the level
                // itself goes into the property grid.
                edit.Mouse("MouseDown", 900, 500);
                Assert.Null(edit.Get<Widget>("selectedWidget"));
                Assert.Same(edit.Level, edit.Get<PropertyGrid>("propertyGrid").SelectedObject);
                Assert.Equal("_Level", edit.Get<ComboBox>("widgetList").SelectedItem);
                // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the
                // handler is called after it. List entries read "Name [Type]".
                edit.Get<ComboBox>("widgetList").SelectedItem = "Button1 [Button]";
                edit.Call("widgetList_SelectionChangeCommitted", null, EventArgs.Empty);
                Assert.Same(button, edit.Get<Widget>("selectedWidget"));
            }
        }

        [Fact]
        public void EditingAPropertyMarksTheLevelAndARenameUpdatesTheList()
        {
            using (Edit edit = new Edit())
            {
                edit.Widget<Widget>("Switch", 100, 100);
                edit.Mouse("MouseDown", 105, 105);
                PropertyGrid grid = edit.Get<PropertyGrid>("propertyGrid");
                // The walk climbs to the grid's root, because Name sits two levels under it,
                // inside a category.
                GridItem root = grid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                GridItem name = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).First(i => i.Label == "Name");
                // Setting the value through the descriptor does not make the grid raise
                // PropertyValueChanged, so the handler is called by hand with the old value
                // "Switch1".
                name.PropertyDescriptor.SetValue(grid.SelectedObject, "Power Switch");
                edit.Call("propertyGrid_PropertyValueChanged", grid, new PropertyValueChangedEventArgs(name, "Switch1"));
                Assert.Equal("Untitled Level* - Ruckingenur Editor", edit.Form.Text);
                // The list entry shows "PowerSwitch", without the space.
                Assert.Equal("PowerSwitch [Switch]", edit.Get<ComboBox>("widgetList").SelectedItem);

                // A display wider than the preview text, or of a negative width, still draws.
                LCDDisplay display = edit.Widget<LCDDisplay>("LCD Display", 300, 300);
                display.Width = 120;
                edit.Call("Redraw");
                display.Width = -1;
                edit.Call("Redraw");
            }
        }

        [Fact]
        public void DraggingMovesInStepsOfTwoAndShiftCarriesWhatIsStackedOnABoard()
        {
            using (Edit edit = new Edit())
            {
                CircuitBoard board = edit.Widget<CircuitBoard>("Circuit Board", 100, 100);
                Widget chip = edit.Widget<Widget>("Integrated Circuit", 150, 150);
                Widget led = edit.Widget<Widget>("Discrete LED", 600, 600);
                // The press lands 10 pixels right of and below the board's corner at (100, 100).
                edit.Mouse("MouseDown", 110, 110);
                edit.Mouse("MouseMove", 7, 5);
                // Moving to (7, 5) minus the grab offset (10, 10) gives (-3, -5). Each coordinate
                // then goes to the even value toward zero, giving (-2, -4).
                Assert.Equal(new Point(-2, -4), new Point(board.X, board.Y));
                edit.Mouse("MouseMove", 215, 127);
                edit.Mouse("MouseUp", 215, 127);
                // The same offset turns (215, 127) into (205, 117), which becomes (204, 116).
                // Without Shift the chip on the board stays put.
                Assert.Equal(new Point(204, 116), new Point(board.X, board.Y));
                Assert.Equal(new Point(150, 150), new Point(chip.X, chip.Y));
                Assert.Equal("Untitled Level* - Ruckingenur Editor", edit.Form.Text);

                // Shift is held on the X display only around the press and is released in finally,
                // so a failure leaves no key down. The chip still moves after Shift is released,
                // so the choice to carry it is made at the press.
                Xdotool("keydown Shift_L");
                try
                {
                    edit.Mouse("MouseDown", 210, 120);
                }
                finally
                {
                    Xdotool("keyup Shift_L");
                }
                edit.Mouse("MouseMove", 250, 140);
                edit.Mouse("MouseUp", 250, 140);
                // The press at (210, 120) on the board at (204, 116) grabs at offset (6, 4). The
                // move to (250, 140) puts the board at (244, 136), 40 right and 20 down.
                Assert.Equal(new Point(244, 136), new Point(board.X, board.Y));
                // The chip on the board shifts by the same (40, 20), while the LED off the board
                // stays where it was.
                Assert.Equal(new Point(190, 170), new Point(chip.X, chip.Y));
                Assert.Equal(new Point(600, 600), new Point(led.X, led.Y));
            }
        }

        [Fact]
        public void RightClickRotatesTracesAndDeletesWidgets()
        {
            using (Edit edit = new Edit())
            {
                Wire wire = edit.Widget<Wire>("Wire", 100, 100);
                edit.Widget<Widget>("Button", 400, 400);
                // A right-click on a wire opens the rotate menu. The right-click on the button
                // below opens the plain widget menu.
                edit.Mouse("MouseDown", 110, 105, MouseButtons.Right);
                Assert.True(edit.Get<ContextMenuStrip>("widgetContextMenuRotate").Visible);
                // The menu is closed, and the handler of its item is called directly.
                edit.Get<ContextMenuStrip>("widgetContextMenuRotate").Close();
                edit.Call("rotateWidgetToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(90, wire.Rotation);
                Assert.Equal("Untitled Level* - Ruckingenur Editor", edit.Form.Text);
                // The dirty flag is cleared so that the delete can be seen to set it again.
                edit.Set("fileDirty", false);
                edit.Mouse("MouseDown", 410, 410, MouseButtons.Right);
                Assert.True(edit.Get<ContextMenuStrip>("widgetContextMenu").Visible);
                edit.Get<ContextMenuStrip>("widgetContextMenu").Close();
                edit.Call("widgetDelete_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { wire }, edit.Level.WidgetList);
                // The two remaining list entries are the wire and "_Level".
                Assert.Equal(2, edit.Get<ComboBox>("widgetList").Items.Count);
                Assert.True(edit.Get<bool>("fileDirty"));
            }
        }

        [Fact]
        public void LevelsAreSavedAndOpenedWithAPromptForUnsavedChanges()
        {
            using (Edit edit = new Edit())
            {
                string path = Path.Combine(edit.Folder, "a.ruck");
                edit.Widget<Widget>("Button", 10, 10);
                // Marking the level dirty makes the "new" command ask about unsaved changes.
                edit.Call("DirtyLevel");
                // Answering Cancel at the prompt leaves the button in place.
                edit.Menu("new", "Cancel");
                Assert.Single(edit.Level.WidgetList);
                edit.Call("Redraw");
                // The point (20, 20) lies on the button at (10, 10), so it is not white after a
                // redraw.
                Assert.NotEqual(Color.White.ToArgb(), edit.Pixel(20, 20).ToArgb());
                // Answering No discards the level, leaving an empty one and a white canvas.
                edit.Menu("new", "No");
                Assert.Empty(edit.Level.WidgetList);
                Assert.Same(edit.Level, edit.Get<PropertyGrid>("propertyGrid").SelectedObject);
                Assert.Equal(Color.White.ToArgb(), edit.Pixel(20, 20).ToArgb());
                Assert.Equal("Untitled Level - Ruckingenur Editor", edit.Form.Text);

                edit.Widget<Widget>("Switch", 30, 40);
                edit.Call("DirtyLevel");
                // Answering Yes opens the save dialog. Cancelling that dialog cancels the whole
                // "new", so the switch is kept.
                edit.Menu("new", "Yes", "Cancel");
                Assert.Single(edit.Level.WidgetList);
                edit.Get<SaveFileDialog>("saveFile").FileName = path;
                edit.Menu("saveAs", "Save");
                // The file holds one line per widget, with the type first and semicolon-separated
                // key=value fields after it, and ends with the "_Level" line.
                Assert.Equal(new[] { "Switch;name=Switch1;x=30;y=40;displaylevel=10", "_Level;background=;objective=" }, File.ReadAllLines(path));
                Assert.Equal("a.ruck - Ruckingenur Editor", edit.Form.Text);

                // After the save the level is clean, so "new" needs no answer.
                edit.Menu("new");
                edit.Get<OpenFileDialog>("openFile").FileName = path;
                edit.Menu("open", "Open");
                Assert.Equal("Switch1 [Switch]", edit.Level.WidgetList.Single().ToString());
                Assert.Equal("a.ruck - Ruckingenur Editor", edit.Form.Text);

                edit.Level.WidgetList[0].X = 50;
                edit.Call("DirtyLevel");
                Assert.Equal("a.ruck* - Ruckingenur Editor", edit.Form.Text);
                // The level now has a file, so Yes saves straight to a.ruck, which then holds
                // x=50.
                edit.Menu("new", "Yes");
                Assert.StartsWith("Switch;name=Switch1;x=50;", File.ReadAllLines(path)[0]);

                edit.Call("DirtyLevel");
                // Cancel at the prompt raised by closing keeps the form alive.
                Assert.True(Edit.Answer(() => edit.Form.Close(), "Cancel"));
                Assert.False(edit.Form.IsDisposed);
            }
        }

        [Fact]
        public void ImagesReloadBesideTheSavedLevelFile()
        {
            using (Edit edit = new Edit())
            {
                ExternalImage picture = edit.Widget<ExternalImage>("External Image", 10, 10);
                picture.ImageFilename = "pic.png";
                edit.Level.ImageFilename = "bg.png";
                // Neither image file exists yet, so the reload shows a message that is answered
                // with OK.
                Assert.True(Edit.Answer(() => edit.Menu("reloadAllImagesF"), "OK"));
                new Bitmap(30, 20).Save(Path.Combine(edit.Folder, "pic.png"));
                using (Bitmap background = new Bitmap(40, 40))
                {
                    Graphics.FromImage(background).Clear(Color.Red);
                    background.Save(Path.Combine(edit.Folder, "bg.png"));
                }
                // The level's file name only needs to point into the folder. b.ruck itself is
                // never written.
                edit.Level.Filename = Path.Combine(edit.Folder, "b.ruck");
                // Before the reload, the image widget still has its 200 by 50 box.
                Assert.Equal(new Size(200, 50), picture.GetBoundingBox().Size);
                // This time both files exist beside the level, and no message appears.
                Assert.False(Edit.Answer(() => edit.Menu("reloadAllImagesF"), "OK"));
                Assert.Equal(new Size(30, 20), picture.GetBoundingBox().Size);
                // The point (35, 35) lies in the 40 by 40 red background but below the picture,
                // which spans y 10 to 30.
                Assert.Equal(Color.Red.ToArgb(), edit.Pixel(35, 35).ToArgb());
            }
        }

        [Fact]
        public void RunStartsThePlayerOnTheSavedLevel()
        {
            // The editor starts the player from its own folder, so this runs the editor program.
            Play level = new Play("TestPoint;name=TP;x=300;y=200;displaylevel=10;id=1", "");
            // level.ruck is the file that Play wrote into its folder.
            string path = Path.Combine(level.Folder, "level.ruck");
            // The editor is started as a separate mono process so that it runs from its own
            // folder.
            Process editor = Process.Start(new ProcessStartInfo("mono", "RuckingenurEditor.exe") { UseShellExecute = false });
            try
            {
                // The helper waits for the editor's window, focuses it and sends Ctrl+O.
                Xdotool("windowfocus --sync " + Window("Ruckingenur Editor") + " key ctrl+o");
                Window("Open");
                Xdotool("type " + path);
                Xdotool("key Return");
                // Waiting for the title naming level.ruck confirms that the file opened before the
                // click at (80, 12).
                Xdotool("mousemove --window " + Window("level.ruck - Ruckingenur Editor") + " 80 12 click 1");
                Assert.NotNull(Window("Ruckingenur Player"));
                // In /proc, arguments are separated by NUL bytes and the list ends with one. The
                // match needs the player program followed by the level path as the last two
                // arguments.
                Assert.Contains(Process.GetProcesses(), p => CommandLine(p).EndsWith("RuckingenurPlayer.exe\0" + path + "\0"));
            }
            finally
            {
                // The player window is closed, then every player process and the editor still
                // running are killed, even when the test fails.
                Xdotool("search --name \"Ruckingenur Player\" windowclose");
                foreach (Process p in Process.GetProcesses().Where(p => CommandLine(p).Contains("RuckingenurPlayer.exe")).Concat(new[] { editor }))
                    if (!p.HasExited) p.Kill();
            }
        }

        [Fact]
        public void ExitClosesTheEditor()
        {
            using (Edit edit = new Edit())
            {
                // The exit command disposes the form.
                edit.Menu("exit");
                Assert.True(edit.Form.IsDisposed);
            }
        }

        [Fact]
        public void NewWidgetsTakeTheFirstFreeNumber()
        {
            using (Edit edit = new Edit())
            {
                Widget first = edit.Form.CreateWidget("Button");
                edit.Form.CreateWidget("Button");
                // Names take the first number not already in use. Button1 and Button2 exist, so
                // Button3 comes next.
                Assert.Equal("Button3", edit.Form.CreateWidget("Button").Name);
                edit.Form.DeleteWidget(first);
                // Deleting Button1 frees number 1, which is taken again before 4.
                Assert.Equal("Button1", edit.Form.CreateWidget("Button").Name);
                // "Trace - Joint" becomes TraceJoint, the same way as the class names in the drag
                // test.
                Assert.Equal("TraceJoint1", edit.Form.CreateWidget("Trace - Joint").Name);
            }
        }

        static string Xdotool(string arguments)
        {
            // Standard output is redirected so that the caller gets the window ids that a search
            // prints.
            Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            // The output is read to its end before WaitForExit, so a full pipe cannot block the
            // child while the test waits for it.
            string output = xdotool.StandardOutput.ReadToEnd().Trim();
            xdotool.WaitForExit();
            return output;
        }

        /// <summary>
        /// The id of the first window whose name holds the text, waiting up to ten seconds.
        /// </summary>
        static string Window(string name)
        {
            // The sleep sits in the loop's step, so it follows each failed search, including the
            // last one.
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                string found = Xdotool("search --onlyvisible --name \"" + name + "\"");
                // A search prints one id per line. Empty output means no visible window matched
                // yet.
                if (found != "") return found.Split('\n')[0];
            }
            return null;
        }

        static string CommandLine(Process p)
        {
            try
            {
                // The file holds the arguments separated by NUL bytes.
                return File.ReadAllText("/proc/" + p.Id + "/cmdline");
            }
            catch (IOException)
            {
                // A process that has already exited has no readable file, and it yields "", which
                // matches no name.
                return "";
            }
        }
    }
}
