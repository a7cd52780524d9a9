namespace RuckingenurEditor
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Button", 6);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Circuit Board", 2);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Click Region", 10);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Debug Icon", 3);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Discrete LED", 4);
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("External Image", 12);
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Integrated Circuit", 0);
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("LCD Display", 8);
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("LED Display", 5);
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("Project Box", 11);
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("Standard Icon", 15);
            System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem("Standard Part", 14);
            System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem("Switch", 7);
            System.Windows.Forms.ListViewItem listViewItem14 = new System.Windows.Forms.ListViewItem("Test Point", 1);
            System.Windows.Forms.ListViewItem listViewItem15 = new System.Windows.Forms.ListViewItem("Text Label", 9);
            System.Windows.Forms.ListViewItem listViewItem16 = new System.Windows.Forms.ListViewItem("Trace - Angle", 17);
            System.Windows.Forms.ListViewItem listViewItem17 = new System.Windows.Forms.ListViewItem("Trace - Joint", 18);
            System.Windows.Forms.ListViewItem listViewItem18 = new System.Windows.Forms.ListViewItem("Trace - Straight", 16);
            System.Windows.Forms.ListViewItem listViewItem19 = new System.Windows.Forms.ListViewItem("Wire", 13);
            this.widgetList = new System.Windows.Forms.ComboBox();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.toolboxIcons = new System.Windows.Forms.ImageList(this.components);
            this.saveFile = new System.Windows.Forms.SaveFileDialog();
            this.openFile = new System.Windows.Forms.OpenFileDialog();
            this.toolBox = new System.Windows.Forms.ListView();
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runF5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reloadAllImagesFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.widgetContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.rotateWidgetToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.widgetDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.grpActions = new System.Windows.Forms.GroupBox();
            this.lblProperties = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblActions = new System.Windows.Forms.Label();
            this.tmrRedraw = new System.Windows.Forms.Timer(this.components);
            this.toolboxGroups = new System.Windows.Forms.ToolStrip();
            this.toolboxGroupBoard = new System.Windows.Forms.ToolStripButton();
            this.toolboxGroupParts = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolboxGroupInput = new System.Windows.Forms.ToolStripButton();
            this.toolboxGroupOutput = new System.Windows.Forms.ToolStripButton();
            this.widgetContextMenuRotate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.rotateWidgetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlRender = new RuckingenurEditor.DoubleBufferedPanel();
            this.pnlRenderSDL = new SdlDotNet.Windows.SurfaceControl();
            this.menuMain.SuspendLayout();
            this.widgetContextMenu.SuspendLayout();
            this.grpActions.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.toolboxGroups.SuspendLayout();
            this.widgetContextMenuRotate.SuspendLayout();
            this.pnlRender.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRenderSDL)).BeginInit();
            this.SuspendLayout();
            // 
            // widgetList
            // 
            this.widgetList.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.widgetList.FormattingEnabled = true;
            this.widgetList.Location = new System.Drawing.Point(1029, 402);
            this.widgetList.Name = "widgetList";
            this.widgetList.Size = new System.Drawing.Size(236, 21);
            this.widgetList.Sorted = true;
            this.widgetList.TabIndex = 0;
            this.widgetList.SelectionChangeCommitted += new System.EventHandler(this.widgetList_SelectionChangeCommitted);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Location = new System.Drawing.Point(1027, 426);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(238, 254);
            this.propertyGrid.TabIndex = 2;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // toolboxIcons
            // 
            this.toolboxIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolboxIcons.ImageStream")));
            this.toolboxIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.toolboxIcons.Images.SetKeyName(0, "icon-chip.png");
            this.toolboxIcons.Images.SetKeyName(1, "icon-testpoint.png");
            this.toolboxIcons.Images.SetKeyName(2, "icon_circuitboard.png");
            this.toolboxIcons.Images.SetKeyName(3, "icon-debugicon.png");
            this.toolboxIcons.Images.SetKeyName(4, "icon-led.png");
            this.toolboxIcons.Images.SetKeyName(5, "icon-leddisplay.png");
            this.toolboxIcons.Images.SetKeyName(6, "icon_button.png");
            this.toolboxIcons.Images.SetKeyName(7, "icon_switch.png");
            this.toolboxIcons.Images.SetKeyName(8, "icon_lcddisplay.png");
            this.toolboxIcons.Images.SetKeyName(9, "icon-textlabel.png");
            this.toolboxIcons.Images.SetKeyName(10, "icon-clickregion.png");
            this.toolboxIcons.Images.SetKeyName(11, "icon-projectbox.png");
            this.toolboxIcons.Images.SetKeyName(12, "icon-externalimage.png");
            this.toolboxIcons.Images.SetKeyName(13, "icon-wire.png");
            this.toolboxIcons.Images.SetKeyName(14, "icon-components.png");
            this.toolboxIcons.Images.SetKeyName(15, "icon-icons.png");
            this.toolboxIcons.Images.SetKeyName(16, "icon-trace-straight.png");
            this.toolboxIcons.Images.SetKeyName(17, "icon-trace-angle.png");
            this.toolboxIcons.Images.SetKeyName(18, "icon-trace-joint.png");
            // 
            // saveFile
            // 
            this.saveFile.Filter = "Ruckingenur Levels (*.ruck)|*.ruck|All Files (*.*)|*.*";
            this.saveFile.RestoreDirectory = true;
            // 
            // openFile
            // 
            this.openFile.Filter = "Ruckingenur Levels (*.ruck)|*.ruck|All Files (*.*)|*.*";
            this.openFile.RestoreDirectory = true;
            // 
            // toolBox
            // 
            this.toolBox.ForeColor = System.Drawing.Color.Black;
            listViewItem1.StateImageIndex = 0;
            listViewItem1.Tag = "2";
            listViewItem2.StateImageIndex = 0;
            listViewItem2.Tag = "0";
            listViewItem3.StateImageIndex = 0;
            listViewItem3.Tag = "2";
            listViewItem4.StateImageIndex = 0;
            listViewItem4.Tag = "1";
            listViewItem5.StateImageIndex = 0;
            listViewItem5.Tag = "3";
            listViewItem6.Tag = "3";
            listViewItem7.StateImageIndex = 0;
            listViewItem7.Tag = "1";
            listViewItem8.StateImageIndex = 0;
            listViewItem8.Tag = "3";
            listViewItem9.StateImageIndex = 0;
            listViewItem9.Tag = "3";
            listViewItem10.StateImageIndex = 0;
            listViewItem10.Tag = "0";
            listViewItem11.Tag = "1";
            listViewItem12.Tag = "1";
            listViewItem13.StateImageIndex = 0;
            listViewItem13.Tag = "2";
            listViewItem14.StateImageIndex = 0;
            listViewItem14.Tag = "0";
            listViewItem15.StateImageIndex = 0;
            listViewItem15.Tag = "1";
            listViewItem16.Tag = "0";
            listViewItem17.Tag = "0";
            listViewItem18.Tag = "0";
            listViewItem19.Tag = "1";
            this.toolBox.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10,
            listViewItem11,
            listViewItem12,
            listViewItem13,
            listViewItem14,
            listViewItem15,
            listViewItem16,
            listViewItem17,
            listViewItem18,
            listViewItem19});
            this.toolBox.LargeImageList = this.toolboxIcons;
            this.toolBox.Location = new System.Drawing.Point(1027, 50);
            this.toolBox.MultiSelect = false;
            this.toolBox.Name = "toolBox";
            this.toolBox.Scrollable = true;
            this.toolBox.Size = new System.Drawing.Size(238, 350);
            this.toolBox.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.toolBox.TabIndex = 4;
            this.toolBox.TileSize = new System.Drawing.Size(277, 56);
            this.toolBox.UseCompatibleStateImageBehavior = false;
            this.toolBox.View = System.Windows.Forms.View.Tile;
            this.toolBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolBox_MouseUp);
            this.toolBox.MouseEnter += new System.EventHandler(this.toolBox_MouseEnter);
            this.toolBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolBox_MouseDown);
            this.toolBox.MouseLeave += new System.EventHandler(this.toolBox_MouseLeave);
            // 
            // menuMain
            // 
            this.menuMain.AutoSize = false;
            this.menuMain.Dock = System.Windows.Forms.DockStyle.None;
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(1265, 24);
            this.menuMain.TabIndex = 8;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(137, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(137, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // runF5ToolStripMenuItem
            // 
            this.runF5ToolStripMenuItem.Name = "runF5ToolStripMenuItem";
            this.runF5ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.runF5ToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.runF5ToolStripMenuItem.Text = "Run (F5)";
            this.runF5ToolStripMenuItem.Click += new System.EventHandler(this.runF5ToolStripMenuItem_Click);
            // 
            // reloadAllImagesFToolStripMenuItem
            // 
            this.reloadAllImagesFToolStripMenuItem.Name = "reloadAllImagesFToolStripMenuItem";
            this.reloadAllImagesFToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.reloadAllImagesFToolStripMenuItem.Size = new System.Drawing.Size(127, 20);
            this.reloadAllImagesFToolStripMenuItem.Text = "Reload All Images (F6)";
            this.reloadAllImagesFToolStripMenuItem.Click += new System.EventHandler(this.reloadAllImagesFToolStripMenuItem_Click);
            // The items join the menu once their shortcut keys are set: Mono only registers the
            // shortcut of a top-level item when it joins a menu.
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.runF5ToolStripMenuItem,
            this.reloadAllImagesFToolStripMenuItem});
            // 
            // widgetContextMenu
            // 
            this.widgetContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rotateWidgetToolStripMenuItem1,
            this.toolStripSeparator5,
            this.widgetDelete});
            this.widgetContextMenu.Name = "widgetContextMenu";
            this.widgetContextMenu.Size = new System.Drawing.Size(145, 54);
            // 
            // rotateWidgetToolStripMenuItem1
            // 
            this.rotateWidgetToolStripMenuItem1.Enabled = false;
            this.rotateWidgetToolStripMenuItem1.Name = "rotateWidgetToolStripMenuItem1";
            this.rotateWidgetToolStripMenuItem1.Size = new System.Drawing.Size(144, 22);
            this.rotateWidgetToolStripMenuItem1.Text = "Rotate Widget";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(141, 6);
            // 
            // widgetDelete
            // 
            this.widgetDelete.Name = "widgetDelete";
            this.widgetDelete.Size = new System.Drawing.Size(144, 22);
            this.widgetDelete.Text = "Delete Widget";
            this.widgetDelete.Click += new System.EventHandler(this.widgetDelete_Click);
            // 
            // grpActions
            // 
            this.grpActions.Controls.Add(this.lblProperties);
            this.grpActions.Location = new System.Drawing.Point(1029, 683);
            this.grpActions.Name = "grpActions";
            this.grpActions.Size = new System.Drawing.Size(236, 52);
            this.grpActions.TabIndex = 10;
            this.grpActions.TabStop = false;
            this.grpActions.Text = "Script Properties";
            // 
            // lblProperties
            // 
            this.lblProperties.Location = new System.Drawing.Point(6, 16);
            this.lblProperties.Name = "lblProperties";
            this.lblProperties.Size = new System.Drawing.Size(224, 27);
            this.lblProperties.TabIndex = 11;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblActions);
            this.groupBox1.Location = new System.Drawing.Point(1029, 737);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(236, 52);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Script Events";
            // 
            // lblActions
            // 
            this.lblActions.Location = new System.Drawing.Point(6, 16);
            this.lblActions.Name = "lblActions";
            this.lblActions.Size = new System.Drawing.Size(224, 27);
            this.lblActions.TabIndex = 11;
            // 
            // tmrRedraw
            // 
            this.tmrRedraw.Enabled = true;
            this.tmrRedraw.Interval = 20;
            this.tmrRedraw.Tick += new System.EventHandler(this.tmrRedraw_Tick);
            // 
            // toolboxGroups
            // 
            this.toolboxGroups.AutoSize = false;
            this.toolboxGroups.Dock = System.Windows.Forms.DockStyle.None;
            this.toolboxGroups.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolboxGroupBoard,
            this.toolboxGroupParts,
            this.toolStripSeparator3,
            this.toolboxGroupInput,
            this.toolboxGroupOutput});
            this.toolboxGroups.Location = new System.Drawing.Point(1027, 25);
            this.toolboxGroups.Name = "toolboxGroups";
            this.toolboxGroups.Size = new System.Drawing.Size(238, 25);
            this.toolboxGroups.TabIndex = 13;
            this.toolboxGroups.Text = "toolboxStrip";
            // 
            // toolboxGroupBoard
            // 
            this.toolboxGroupBoard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolboxGroupBoard.Image = ((System.Drawing.Image)(resources.GetObject("toolboxGroupBoard.Image")));
            this.toolboxGroupBoard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolboxGroupBoard.Name = "toolboxGroupBoard";
            this.toolboxGroupBoard.Size = new System.Drawing.Size(23, 22);
            this.toolboxGroupBoard.Text = "Circuit Board Widgets";
            this.toolboxGroupBoard.Click += new System.EventHandler(this.toolboxGroupBoard_Click);
            // 
            // toolboxGroupParts
            // 
            this.toolboxGroupParts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolboxGroupParts.Image = ((System.Drawing.Image)(resources.GetObject("toolboxGroupParts.Image")));
            this.toolboxGroupParts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolboxGroupParts.Name = "toolboxGroupParts";
            this.toolboxGroupParts.Size = new System.Drawing.Size(23, 22);
            this.toolboxGroupParts.Text = "Component Widgets";
            this.toolboxGroupParts.Click += new System.EventHandler(this.toolboxGroupParts_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolboxGroupInput
            // 
            this.toolboxGroupInput.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolboxGroupInput.Image = ((System.Drawing.Image)(resources.GetObject("toolboxGroupInput.Image")));
            this.toolboxGroupInput.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolboxGroupInput.Name = "toolboxGroupInput";
            this.toolboxGroupInput.Size = new System.Drawing.Size(23, 22);
            this.toolboxGroupInput.Text = "Active Input Widgets";
            this.toolboxGroupInput.Click += new System.EventHandler(this.toolboxGroupInput_Click);
            // 
            // toolboxGroupOutput
            // 
            this.toolboxGroupOutput.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolboxGroupOutput.Image = ((System.Drawing.Image)(resources.GetObject("toolboxGroupOutput.Image")));
            this.toolboxGroupOutput.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolboxGroupOutput.Name = "toolboxGroupOutput";
            this.toolboxGroupOutput.Size = new System.Drawing.Size(23, 22);
            this.toolboxGroupOutput.Text = "Active Output Widgets";
            this.toolboxGroupOutput.Click += new System.EventHandler(this.toolboxGroupOutput_Click);
            // 
            // widgetContextMenuRotate
            // 
            this.widgetContextMenuRotate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rotateWidgetToolStripMenuItem,
            this.toolStripSeparator4,
            this.toolStripMenuItem1});
            this.widgetContextMenuRotate.Name = "widgetContextMenu";
            this.widgetContextMenuRotate.Size = new System.Drawing.Size(145, 54);
            // 
            // rotateWidgetToolStripMenuItem
            // 
            this.rotateWidgetToolStripMenuItem.Name = "rotateWidgetToolStripMenuItem";
            this.rotateWidgetToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.rotateWidgetToolStripMenuItem.Text = "Rotate Widget";
            this.rotateWidgetToolStripMenuItem.Click += new System.EventHandler(this.rotateWidgetToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(141, 6);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(144, 22);
            this.toolStripMenuItem1.Text = "Delete Widget";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.widgetDelete_Click);
            // 
            // pnlRender
            // 
            this.pnlRender.Controls.Add(this.pnlRenderSDL);
            this.pnlRender.Location = new System.Drawing.Point(0, 25);
            this.pnlRender.Name = "pnlRender";
            this.pnlRender.Size = new System.Drawing.Size(1024, 768);
            this.pnlRender.TabIndex = 9;
            this.pnlRender.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlRender_MouseMove);
            this.pnlRender.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlRender_MouseDown);
            this.pnlRender.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlRender_MouseUp);
            this.pnlRender.MouseEnter += new System.EventHandler(this.pnlRender_MouseEnter);
            // 
            // pnlRenderSDL
            // 
            this.pnlRenderSDL.AccessibleDescription = "SdlDotNet SurfaceControl";
            this.pnlRenderSDL.AccessibleName = "SurfaceControl";
            this.pnlRenderSDL.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.pnlRenderSDL.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRenderSDL.Image = ((System.Drawing.Image)(resources.GetObject("pnlRenderSDL.Image")));
            this.pnlRenderSDL.InitialImage = ((System.Drawing.Image)(resources.GetObject("pnlRenderSDL.InitialImage")));
            this.pnlRenderSDL.Location = new System.Drawing.Point(0, 0);
            this.pnlRenderSDL.Name = "pnlRenderSDL";
            this.pnlRenderSDL.Size = new System.Drawing.Size(1024, 768);
            this.pnlRenderSDL.TabIndex = 13;
            this.pnlRenderSDL.TabStop = false;
            this.pnlRenderSDL.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlRender_MouseMove);
            this.pnlRenderSDL.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlRender_MouseDown);
            this.pnlRenderSDL.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlRender_MouseUp);
            this.pnlRenderSDL.MouseEnter += new System.EventHandler(this.pnlRender_MouseEnter);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1269, 793);
            this.Controls.Add(this.toolboxGroups);
            this.Controls.Add(this.toolBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pnlRender);
            this.Controls.Add(this.grpActions);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.widgetList);
            this.Controls.Add(this.menuMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuMain;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ruckingenur Editor";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.widgetContextMenu.ResumeLayout(false);
            this.grpActions.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.toolboxGroups.ResumeLayout(false);
            this.toolboxGroups.PerformLayout();
            this.widgetContextMenuRotate.ResumeLayout(false);
            this.pnlRender.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlRenderSDL)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox widgetList;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.SaveFileDialog saveFile;
        private System.Windows.Forms.OpenFileDialog openFile;
        private System.Windows.Forms.ListView toolBox;
        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem runF5ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip widgetContextMenu;
        private System.Windows.Forms.ToolStripMenuItem widgetDelete;
        private DoubleBufferedPanel pnlRender;
        private System.Windows.Forms.GroupBox grpActions;
        private System.Windows.Forms.Label lblProperties;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblActions;
        private SdlDotNet.Windows.SurfaceControl pnlRenderSDL;
        private System.Windows.Forms.Timer tmrRedraw;
        private System.Windows.Forms.ImageList toolboxIcons;
        private System.Windows.Forms.ToolStrip toolboxGroups;
        private System.Windows.Forms.ToolStripButton toolboxGroupBoard;
        private System.Windows.Forms.ToolStripButton toolboxGroupParts;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolboxGroupInput;
        private System.Windows.Forms.ToolStripButton toolboxGroupOutput;
        private System.Windows.Forms.ToolStripMenuItem reloadAllImagesFToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip widgetContextMenuRotate;
        private System.Windows.Forms.ToolStripMenuItem rotateWidgetToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem rotateWidgetToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    }
}
