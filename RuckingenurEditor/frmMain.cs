/*
 * Runs the editor's main window, which holds one open Level that is drawn on an SDL canvas, edited
 * through a property grid and saved to or opened from .ruck files. The handlers share state:
 * openedLevel and fileDirty drive the caption and the save prompts, selectedWidget drives the
 * grid, the widget list and drawing, and placingWidget and draggingWidget carry a drag out of the
 * toolbox onto the canvas. A toolbox drag runs toolBox_MouseDown, toolBox_MouseLeave (arms
 * placement), pnlRender_MouseEnter (creates the widget and starts dragging it),
 * pnlRender_MouseMove and pnlRender_MouseUp. All drawing goes through Redraw, which tmrRedraw
 * repeats while the drag handlers keep it enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using RuckingenurEditor.Widgets;
using System.IO;
using SdlDotNet.Graphics;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace RuckingenurEditor
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Used as the suffix of the window caption and as the title of every message box.
        /// </summary>
        const string appName = "Ruckingenur Editor";

        /// <summary>
        /// Four toolbox groups, indexed by the number in each toolbox item's Tag: 0 board, 1 parts,
        /// 2 input, 3 output, matching the four group buttons.
        /// </summary>
        List<List<ListViewItem>> toolboxItems = new List<List<ListViewItem>>();

        #region DirectInput Hack
            // Import GetAsyncKeyState from User32.dll
            [DllImport("User32.dll")]
            static extern short GetAsyncKeyState(Keys vKey);
        #endregion

        /// <summary>
        /// Builds the offscreen buffer and the toolbox groups before the form is shown; Load then
        /// creates the first level.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            // Sized to the SDL control (1024x768) so that Redraw can blit the whole buffer onto it
            // in one call.
            srfScreen = new Surface(pnlRenderSDL.Width, pnlRenderSDL.Height);

            // Four lists are needed because the Tags only go from "0" to "3"; a Tag outside that
            // range or not numeric would throw here.
            for (int i = 0; i < 4; i++) toolboxItems.Add(new List<ListViewItem>());
            // Each item object is kept in its group list, so SelectToolGroup can put the same
            // items back after clearing the toolbox.
            foreach (ListViewItem lvi in toolBox.Items) toolboxItems[int.Parse((string)lvi.Tag)].Add(lvi);
            SelectToolGroup(0);
        }

        #region Form Startup / Teardown

            /// <summary>
            /// Starts with an empty untitled level, so openedLevel is set before any menu or mouse
            /// handler runs.
            /// </summary>
            void frmMain_Load(object sender, EventArgs e)
            {
                NewLevel();
                // Shows the level itself in the property grid and draws the first frame.
                SelectWidget(null, true);
            }
        
            /// <summary>
            /// Returns false only when the user cancels, at the prompt or in the Save As dialog. The
            /// caller must then abort the new, open or close.
            /// </summary>
            bool SaveLevelBeforeClose(Level level)
            {
                // A clean level, or no level, needs no prompt and lets the caller go ahead.
                if ((fileDirty) && (level != null))
                {
                    switch (MessageBox.Show("The opened level has changed.\r\n\r\nDo you want to save the changes?", appName,
                             MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
                    {
                        case DialogResult.Yes:
                            SaveLevel(level);
                            // If the user cancels the Save As dialog, fileDirty stays true, so
                            // this returns false and the caller aborts.
                            return !fileDirty;
                        case DialogResult.No:
                            return true;
                        case DialogResult.Cancel:
                            return false;
                    }
                }
                return true;
            }

        #endregion

        #region File IO

            /// <summary>
            /// Set by NewLevel at load and afterwards only replaced by a level that opened
            /// successfully.
            /// </summary>
            Level openedLevel;
            /// <summary>
            /// True after any edit until the next successful save, new or open; it adds the "*" to
            /// the caption and triggers the save prompt.
            /// </summary>
            bool fileDirty;

            // Create new level and initialize it.
            // Level does not have a file on disk yet.
            void NewLevel()
            {
                // The new level has no Filename, so the caption reads "Untitled Level" and Save
                // goes through Save As.
                openedLevel = new Level();
                fileDirty = false;
                UpdateCaption();
                UpdateWidgetList();
            }


            // Open level from disk.
            // Returns null if the level couldn't be found on disk.
            Level OpenLevel()
            {
                // Returns null both when the dialog is cancelled and when Level.Open reports
                // failure, so callers cannot tell the two apart.
                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    Level level = new Level();
                    if (level.Open(openFile.FileName))
                    {
                        return level;
                    }
                    else
                    {
                        // Failed to load
                        return null;
                    }
                }
                else
                {
                    // Cancel
                    return null;
                }
            }

            // Save level to disk.
            void SaveLevel(Level level)
            {
                // A level that was never saved has no path, so it falls through to the Save As
                // dialog.
                if (level.Filename == null)
                {
                    SaveAsLevel(level);
                }
                else
                {
                    level.Save(level.Filename);
                    fileDirty = false;
                }
                UpdateCaption();
                // Reloads images after saving because, as the F6 handler warns, image paths are
                // relative to the level file.
                ReloadAllImages();
            }

            void SaveAsLevel(Level level)
            {
                // Cancelling leaves fileDirty as it was, which SaveLevelBeforeClose reads to
                // detect the cancel.
                if (saveFile.ShowDialog() == DialogResult.OK)
                {
                    level.Save(saveFile.FileName);
                    fileDirty = false;
                }
                UpdateCaption();
                ReloadAllImages();
            }

            /// <summary>
            /// Called after every edit: a drag, a rotation, a deletion or a change in the property
            /// grid.
            /// </summary>
            void DirtyLevel()
            {
                fileDirty = true;
                UpdateCaption();
            }

            // Menu File->New
            void newToolStripMenuItem_Click(object sender, EventArgs e)
            {
                if (openedLevel != null)
                {
                    // Stops here when the user cancels, so the current level stays open and
                    // unchanged.
                    if (!SaveLevelBeforeClose(openedLevel)) return;
                }

                NewLevel();
                SelectWidget(null, true);
            }

            // Menu File->Open
            void openToolStripMenuItem_Click(object sender, EventArgs e)
            {
                if (openedLevel != null)
                {
                    if (!SaveLevelBeforeClose(openedLevel)) return;
                }

                // On cancel or failure the current level stays open; the refresh below still runs
                // and clears the selection.
                Level level = OpenLevel();
                if (level != null)
                {
                    // Cleared only when a new level was loaded; otherwise the old level keeps its
                    // dirty state.
                    fileDirty = false;
                    openedLevel = level;
                }

                UpdateCaption();
                UpdateWidgetList();
                ReloadAllImages();
                SelectWidget(null, true);
            }

            // Menu File->Save
            void saveToolStripMenuItem_Click(object sender, EventArgs e)
            {
                if (openedLevel != null)
                {
                    SaveLevel(openedLevel);
                }
            }

            // Menu File->SaveAs
            void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
            {
                if (openedLevel != null)
                {
                    SaveAsLevel(openedLevel);
                }
            }

            // Menu File->Exit
            void exitToolStripMenuItem_Click(object sender, EventArgs e)
            {
                Close();
            }

            // Menu 'Debug'->'Dirty'
            void dirtyToolStripMenuItem_Click(object sender, EventArgs e)
            {
                DirtyLevel();
            }
            
            /// <summary>
            /// Builds the title from the file name alone, for example a level saved as
            /// levels/a.ruck with unsaved edits shows "a.ruck* - Ruckingenur Editor".
            /// </summary>
            void UpdateCaption()
            {
                if (openedLevel != null)
                {
                    string title = "Untitled Level";
                    if (openedLevel.Filename != null) title = Path.GetFileName(openedLevel.Filename);
                    if (fileDirty) title += "*";
                    Text = title + " - " + appName;
                }
            }

        #endregion

        #region Widget List / Property Grid / Toolbox Behaviour

            /// <summary>
            /// True while the left button is held after being pressed in the toolbox;
            /// toolBox_MouseLeave reads it to arm placement.
            /// </summary>
            bool toolboxMouseDown;

            /// <summary>
            /// Rebuilds the drop-down from the level's widgets and resets the selection to
            /// "_Level", so callers that want to keep a widget selected must call SelectWidget
            /// afterwards.
            /// </summary>
            void UpdateWidgetList()
            {
                if (openedLevel != null)
                {
                    widgetList.Items.Clear();

                    // "_Level" is the entry that stands for the level itself;
                    // widgetList_SelectionChangeCommitted and SelectWidget match this exact
                    // string.
                    widgetList.Items.Add("_Level");
                    widgetList.SelectedItem = widgetList.Items[0];

                    foreach (Widget w in openedLevel.WidgetList)
                    {
                        // Entries are the widgets' ToString text;
                        // widgetList_SelectionChangeCommitted expects two space-separated words
                        // and matches the first word against the widget's Name.
                        widgetList.Items.Add(w.ToString());
                    }
                }
            }

            void toolBox_MouseLeave(object sender, EventArgs e)
            {
                // Placement is armed only when the drag started in the toolbox and left it with an
                // item selected; pnlRender_MouseEnter then creates the widget.
                if ((toolboxMouseDown) && (toolBox.SelectedItems.Count > 0))
                {
                    placingWidget = true;
                    // Keeps the canvas redrawing while the new widget follows the mouse.
                    tmrRedraw.Enabled = true;
                }
            }

            void toolBox_MouseDown(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                {
                    toolboxMouseDown = true;
                    // As a native list view does once a drag begins, let go of the mouse, so that
                    // leaving the toolbox and entering the canvas are seen while the button is held.
                    toolBox.Capture = true;
                    toolBox.Capture = false;
                }
            }

            /// <summary>
            /// Releasing the button over the toolbox cancels any armed placement.
            /// </summary>
            void toolBox_MouseUp(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                {
                    toolboxMouseDown = false;
                    placingWidget = false;
                    tmrRedraw.Enabled = false;
                }
            }

            /// <summary>
            /// Re-entering the toolbox clears the held flag so a later leave does not arm placement
            /// again; placingWidget itself is left as it is.
            /// </summary>
            void toolBox_MouseEnter(object sender, EventArgs e)
            {
                toolboxMouseDown = false;
                tmrRedraw.Enabled = false;
            }

        #endregion

        #region Rendering

            // Redraw timer, drawing is moved here so we don't overload the processor.
            void tmrRedraw_Tick(object sender, EventArgs e)
            {
                // The timer is enabled in the designer and may tick before a buffer exists, so it
                // redraws only once srfScreen is set.
                if (srfScreen != null) Redraw();
            }

        #endregion

        #region Widget Dragging

            /// <summary>
            /// Cursor position relative to the widget's top-left corner when the drag began, so the
            /// widget keeps its grip point under the cursor.
            /// </summary>
            Point dragOffset;
            bool draggingWidget;
            /// <summary>
            /// Widgets dragged along with the selected one during a shift-drag; null when a plain
            /// drag moves only the selected widget.
            /// </summary>
            List<Widget> frictionDragList;

            /// <summary>
            /// Receives events from both the panel and the SDL control laid over it, so the
            /// coordinates are the same in both.
            /// </summary>
            void pnlRender_MouseMove(object sender, MouseEventArgs e)
            {
                if (draggingWidget)
                {
                    // Snaps to even coordinates: with e.X = 101 and dragOffset.X = 20, (81 / 2) *
                    // 2 = 80; integer division truncates toward zero, so -3 becomes -2.
                    int newX = ((e.X - dragOffset.X) / 2) * 2;
                    int newY = ((e.Y - dragOffset.Y) / 2) * 2;
                    // The delta is taken before the selected widget moves, so the widgets dragged
                    // along shift by exactly the snapped step.
                    int xMove = newX - selectedWidget.X;
                    int yMove = newY - selectedWidget.Y;

                    selectedWidget.X = newX;
                    selectedWidget.Y = newY;
                    if (frictionDragList != null)
                    {
                        foreach (Widget w in frictionDragList)
                        {
                            // Skips the selected widget, which has already been placed at the
                            // absolute position above.
                            if (w != selectedWidget)
                            {
                                w.X += xMove;
                                w.Y += yMove;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Fills frictionDragList, which must already be non-null, with every widget resting on
            /// w, directly or through other carriers.
            /// </summary>
            void FrictionSelect(Widget w)
            {
                string type = w.GetType().ToString();
                // Only boards, boxes, chips and standard parts carry other widgets; a widget of
                // any other type ends the recursion. Matching is by substring of the full type
                // name.
                if (!type.Contains("CircuitBoard") && !type.Contains("ProjectBox") && !type.Contains("IntegratedCircuit") && !type.Contains("StandardPart"))
                {
                    return;
                }
                foreach (Widget w_ in openedLevel.WidgetList)
                {
                    // Only widgets with a higher DisplayLevel count as resting on w, and widgets
                    // already listed are skipped, so the recursion ends.
                    if ((w_ != w) && (w_.DisplayLevel > w.DisplayLevel) && !frictionDragList.Contains(w_))
                    {
                        // For example, shift-dragging a board at level 0 adds a chip at level 1
                        // that overlaps it, then the recursion on the chip adds a trace at level 2
                        // that overlaps the chip.
                        if((w_.GetBoundingBox().IntersectsWith(w.GetBoundingBox())) || (w_.GetBoundingBox().Contains(w.GetBoundingBox())))
                        {
                            frictionDragList.Add(w_);
                            FrictionSelect(w_);
                        }
                    }
                }

            }

            /// <summary>
            /// Ends a drag: the level is marked dirty even when the widget did not move, and the
            /// grid is refreshed to show the new X and Y.
            /// </summary>
            void pnlRender_MouseUp(object sender, MouseEventArgs e)
            {
                // Mouse up - No longer dragging a widget around
                if (draggingWidget)
                {
                    draggingWidget = false;
                    DirtyLevel();
                    propertyGrid.Refresh();
                    frictionDragList = null;
                    tmrRedraw.Enabled = false;
                }
                Redraw();
            }

            /// <summary>
            /// Selects the topmost widget under the cursor and starts dragging it; with either
            /// shift key held it also collects the widgets resting on it.
            /// </summary>
            void pnlRender_MouseDown(object sender, MouseEventArgs e)
            {
                bool found = false;
                // Find widget under cursor
                if (openedLevel != null)
                {
                    // Sort widgets by display level
                    openedLevel.WidgetList.Sort();
                    // After the sort by display level, reversing the list puts the topmost widgets
                    // first; this reorders the level's own list in place.
                    openedLevel.WidgetList.Reverse();

                    foreach (Widget w in openedLevel.WidgetList)
                    {
                        // HitTest takes the point relative to the widget's top-left corner; once
                        // one widget matches, found keeps the widgets below it from being
                        // selected.
                        if ((!found) && w.HitTest(new Point(e.X - w.X, e.Y - w.Y)))
                        {
                            // Found candidate! Select this widget.
                            SelectWidget(w, false);
                            dragOffset = new Point(e.X - w.X, e.Y - w.Y);
                            draggingWidget = true;
                            found = true;
                            tmrRedraw.Enabled = true;
                            // GetAsyncKeyState sets the high bit of its result while the key is
                            // down, so a negative value means shift is held now.
                            if ((GetAsyncKeyState(Keys.RShiftKey) < 0) || (GetAsyncKeyState(Keys.LShiftKey) < 0))
                            {
                                frictionDragList = new List<Widget>();
                                FrictionSelect(w);
                            }
                            else
                            {
                                frictionDragList = null;
                            }
                        }
                    }
                }
                // A click on empty canvas selects the level itself and ends any drag.
                if (!found)
                {
                    SelectWidget(null, true);
                    draggingWidget = false;
                }
                // Right-clicking also selects and starts a drag like a left click; the menu then
                // shown depends on the selected type.
                if ((e.Button == MouseButtons.Right) && (selectedWidget != null))
                {
                    string type = selectedWidget.GetType().ToString();
                    // These substrings cover the six types handled by
                    // rotateWidgetToolStripMenuItem_Click; other widgets get the menu whose rotate
                    // item is disabled in the designer.
                    if ((type.Contains("Trace")) ||
                        (type.Contains("Wire")) ||
                        (type.Contains("TextLabel")) ||
                        (type.Contains("StandardIcon"))
                       )
                    {
                        widgetContextMenuRotate.Show(pnlRender, new Point(e.X, e.Y));
                    }
                    else
                    {
                        widgetContextMenu.Show(pnlRender, new Point(e.X, e.Y));
                    }
                }
            }

        #endregion

        #region Rendering

            bool placingWidget;
            /// <summary>
            /// Offscreen buffer where each frame is composed before one blit to the SDL control.
            /// </summary>
            Surface srfScreen;

            /// <summary>
            /// Each frame is drawn in full: white background, the two fixed images at the top
            /// corners, then the level, which receives the selected widget.
            /// </summary>
            void Redraw()
            {
                srfScreen.Fill(Color.White);
                srfScreen.Blit(ResourceDatabase.GetImage("show-actions"), new Point(2, 2));
                srfScreen.Blit(ResourceDatabase.GetImage("show-menu"), new Point(932, 2));
                if (openedLevel != null)
                {
                    openedLevel.Draw(srfScreen, selectedWidget);
                }

                pnlRenderSDL.Blit(srfScreen);
            }

        #endregion

        #region Widget Creation + Selection + Deletion

            // Create a widget from the toolbox description
            public Widget CreateWidget(string toolboxDesc)
            {
                // The case strings must match the toolbox item texts exactly; any other text
                // returns null and pnlRender_MouseEnter places nothing.
                switch (toolboxDesc)
                {
                    case "Integrated Circuit":
                        return new IntegratedCircuit(openedLevel);
                    case "Circuit Board":
                        return new CircuitBoard(openedLevel);
                    case "Test Point":
                        return new TestPoint(openedLevel);
                    case "Debug Icon":
                        return new DebugIcon(openedLevel);
                    case "Discrete LED":
                        return new DiscreteLED(openedLevel);
                    case "LED Display":
                        return new LEDDisplay(openedLevel);
                    case "Button":
                        return new Widgets.Button(openedLevel);
                    case "Switch":
                        return new Widgets.Switch(openedLevel);
                    case "LCD Display":
                        return new LCDDisplay(openedLevel);
                    case "Text Label":
                        return new TextLabel(openedLevel);
                    case "Click Region":
                        return new ClickRegion(openedLevel);
                    case "Project Box":
                        return new ProjectBox(openedLevel);
                    case "External Image":
                        return new ExternalImage(openedLevel);
                    case "Standard Icon":
                        return new StandardIcon(openedLevel);
                    case "Standard Part":
                        return new StandardPart(openedLevel);
                    case "Wire":
                        return new Wire(openedLevel);
                    case "Trace - Straight":
                        return new TraceStraight(openedLevel);
                    case "Trace - Angle":
                        return new TraceAngle(openedLevel);
                    case "Trace - Joint":
                        return new TraceJoint(openedLevel);
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Deselects and rebuilds the list after removal, so neither the grid nor the drop-down
            /// can still show the deleted widget.
            /// </summary>
            public void DeleteWidget(Widget w)
            {
                openedLevel.RemoveWidget(w);
                DirtyLevel();
                SelectWidget(null, true);
                UpdateWidgetList();
            }

            Widget selectedWidget;

            /// <summary>
            /// Sets the selection that Redraw, the drag handlers and the menus read; the grid and
            /// script labels are updated only when the widget's text is in the drop-down.
            /// </summary>
            void SelectWidget(Widget w, bool redrawScreen)
            {
                selectedWidget = w;
                if (w != null)
                {
                    if (widgetList.Items.Contains(w.ToString()))
                    {
                        widgetList.SelectedItem = w.ToString();
                        propertyGrid.SelectedObject = w;
                        lblActions.Text = w.ScriptActions;
                        lblProperties.Text = w.ScriptProperties;
                    }
                }
                else
                {
                    // No widget means the level itself is shown and edited in the property grid.
                    widgetList.SelectedItem = "_Level";
                    propertyGrid.SelectedObject = openedLevel;
                    lblProperties.Text = "";
                    lblActions.Text = "";
                }
                if (redrawScreen) Redraw();
            }

            
            // Widget menu - Delete
            void widgetDelete_Click(object sender, EventArgs e)
            {
                // Both context menus' delete items lead here.
                if (selectedWidget != null)
                {
                    DeleteWidget(selectedWidget);
                    SelectWidget(null, true);
                }
            }

            // Property Grid
            void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
            {
                DirtyLevel();

                // If widget's name was edited, need to update the widget / level selection list
                if (e.ChangedItem.Label == "Name")
                {
                    // A new Name changes the widget's ToString text, so the list is rebuilt; that
                    // resets it to "_Level", and the next line reselects the edited widget.
                    UpdateWidgetList();
                    SelectWidget(selectedWidget, false);
                }

                Redraw();
            }

            /// <summary>
            /// Completes a toolbox drag: the first entry into the canvas with placement armed
            /// creates the widget and hands it to the drag handlers.
            /// </summary>
            void pnlRender_MouseEnter(object sender, EventArgs e)
            {
                if (placingWidget)
                {
                    if (toolBox.SelectedItems.Count == 1)
                    {
                        // Cleared first so that leaving and re-entering the canvas during the same
                        // drag cannot create a second widget.
                        placingWidget = false;

                        Widget w = CreateWidget(toolBox.SelectedItems[0].Text);
                        if (w != null)
                        {
                            // Starts at X = 1024, the canvas's right edge; with a zero drag offset
                            // the first mouse move puts the widget's top-left corner at the
                            // cursor.
                            w.X = 1024;
                            draggingWidget = true;
                            dragOffset = new Point(0, 0);
                            // With no selected item, toolBox_MouseLeave cannot arm another
                            // placement until a new item is chosen.
                            toolBox.SelectedItems.Clear();

                            UpdateWidgetList();
                            SelectWidget(w, true);
                        }
                    }
                }
            }


        #endregion

        /// <summary>
        /// Cancelling the save prompt also cancels closing the window.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (openedLevel != null)
            {
                if (!SaveLevelBeforeClose(openedLevel))
                {
                    e.Cancel = true;
                }
            }
        }

        private void toolboxGroupBoard_Click(object sender, EventArgs e)
        {
            SelectToolGroup(0);
        }
        private void toolboxGroupParts_Click(object sender, EventArgs e)
        {
            SelectToolGroup(1);
        }

        private void toolboxGroupInput_Click(object sender, EventArgs e)
        {
            SelectToolGroup(2);
        }

        private void toolboxGroupOutput_Click(object sender, EventArgs e)
        {
            SelectToolGroup(3);
        }

        /// <summary>
        /// Shows one group by clearing the toolbox and adding back that group's stored items; an
        /// index outside 0 to 3 throws.
        /// </summary>
        public void SelectToolGroup(int i)
        {
            toolBox.Items.Clear();
            foreach(ListViewItem item in toolboxItems[i])
            {
                toolBox.Items.Add(item);
            }
        }

        private void reloadAllImagesFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Image paths are resolved relative to the level file, so an unsaved level has nothing
            // to resolve them against.
            if (openedLevel.Filename == null)
            {
                MessageBox.Show("Images cannot be loaded until file is saved, as all paths are relative to the level file.", appName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                ReloadAllImages();
                Redraw();
            }
        }

        /// <summary>
        /// Reloads each widget's image and the level's own; SaveLevel, SaveAsLevel and the Open
        /// handler call it as well.
        /// </summary>
        private void ReloadAllImages()
        {
            foreach (Widget w in openedLevel.WidgetList)
            {
                w.ReloadImage();
            }
            openedLevel.ReloadImage();
        }

        private void widgetList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string selectionString = (string)widgetList.SelectedItem;
            // "_Level" is the entry added first by UpdateWidgetList and stands for the level
            // itself.
            if (selectionString == "_Level")
            {
                SelectWidget(null, true);
            }
            else
            {
                // An entry "A B" splits into two words and selects the first widget whose Name is
                // "A"; an entry with more or fewer words selects nothing.
                string[] selection = selectionString.Split(" ".ToCharArray());
                if (selection.Length == 2)
                {
                    foreach (Widget w in openedLevel.WidgetList)
                    {
                        if (selection[0] == w.Name)
                        {
                            SelectWidget(w, true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds 90 to Rotation for the six types this menu is shown for, matched by full type name;
        /// for any other type nothing turns, but the level is still marked dirty.
        /// </summary>
        private void rotateWidgetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (selectedWidget.GetType().ToString())
            {
                case "RuckingenurEditor.Widgets.TraceStraight":
                    ((TraceStraight)selectedWidget).Rotation += 90;
                    break;
                case "RuckingenurEditor.Widgets.TraceAngle":
                    ((TraceAngle)selectedWidget).Rotation += 90;
                    break;
                case "RuckingenurEditor.Widgets.TraceJoint":
                    ((TraceJoint)selectedWidget).Rotation += 90;
                    break;
                case "RuckingenurEditor.Widgets.StandardIcon":
                    ((StandardIcon)selectedWidget).Rotation += 90;
                    break;
                case "RuckingenurEditor.Widgets.TextLabel":
                    ((TextLabel)selectedWidget).Rotation += 90;
                    break;
                case "RuckingenurEditor.Widgets.Wire":
                    ((Wire)selectedWidget).Rotation += 90;
                    break;
            }
            DirtyLevel();
            Redraw();
            // Refreshes the grid so it shows the new Rotation value.
            propertyGrid.Refresh();
        }

        private void runF5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs only for a level saved to disk, since the player gets a file path; edits not
            // yet saved are not in that file.
            if ((openedLevel != null) && (openedLevel.Filename != null))
            {
                Process playerProcess = new Process();
                playerProcess.StartInfo.FileName = "RuckingenurPlayer.exe";
                // The path is quoted so that a path containing spaces reaches the player as one
                // argument.
                playerProcess.StartInfo.Arguments = "\"" + openedLevel.Filename + "\"";
                // Started from the editor's own directory, where the player executable is looked
                // up by its bare name.
                playerProcess.StartInfo.WorkingDirectory = Application.StartupPath;
                playerProcess.Start();
            }
        }
    }
}
