/*
 * Defines a widget that shows an image file from the level file's directory, with only the file
 * name saved in the level. Setting ImageFilename strips ';' and '=' and calls ReloadImage, which
 * loads the file into a Surface and takes the widget's size from it. A missing file gives a 200 by
 * 50 placeholder. Draw blits the loaded surface, or draws a black outline with the file name as
 * text when none is loaded. Serialize writes no size, because the size comes from the image each
 * time Deserialize sets the file name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;

using SdlDotNet.Graphics;
using Font = SdlDotNet.Graphics.Font;

namespace RuckingenurEditor.Widgets
{
    /// <summary>
    /// ExternalImage.  Same thing as an Image widget, except it isn't stored in the level file.  Useful for things like windows.
    /// </summary>
    class ExternalImage : Widget
    {
        /// <summary>
        /// width and height follow the loaded image's size. They are reset to 200 by 50 when the
        /// file is missing, and they define the bounding box.
        /// </summary>
        private int width;
        private int height;
        Surface srfImage;
        /// <summary>
        /// True only after a successful load. It stays false after a failed one even though
        /// srfImage may still hold an earlier image.
        /// </summary>
        bool imageLoaded;

        string m_image;
        /// <summary>
        /// Filename of the image
        /// </summary>
        [CategoryAttribute("Specific Properties"),
            DescriptionAttribute("(String) Filename of an image in the same directory as the level file.")]
        public string ImageFilename
        {
            get { return m_image; }
            set 
            {
                // Removing ';' and '=' keeps the name from breaking the key=value format that
                // Serialize writes. A null value throws, because Replace is called on it.
                m_image = value.Replace(";", "").Replace("=", "");
                ReloadImage();
            }
        }

        public override void  ReloadImage()
        {
            // With no level file name there is no directory to look in, so nothing changes and the
            // previous image and size are kept.
            if (m_myLevel.Filename != null)
            {
                // Example: a level at "levels/one.lvl" with ImageFilename "win.png" gives "levels"
                // + separator + "win.png". An empty ImageFilename gives the bare directory path,
                // which File.Exists reports as missing.
                String filename = Path.GetDirectoryName(m_myLevel.Filename) + Path.DirectorySeparatorChar + ImageFilename;
                if (File.Exists(filename))
                {
                    // The earlier surface is disposed before the replacement is loaded, so
                    // repeated reloads do not keep old surfaces.
                    if (srfImage != null) srfImage.Dispose();
                    srfImage = new Surface(filename);
                    imageLoaded = true;
                    width = srfImage.Width;
                    height = srfImage.Height;
                }
                else
                {
                    imageLoaded = false;
                    width = 200;
                    height = 50;
                }
            }
        }
        /// <summary>
        /// Create and initialize a new 'ExternalImage' widget
        /// </summary>
        public ExternalImage(Level level) : base(level)
        {
            DisplayLevel = 30;
            // Assigning through the property also runs ReloadImage. The size and flag are then set
            // explicitly so a new widget always starts as a 200 by 50 placeholder.
            ImageFilename = "";
            width = 200;
            height = 50;
            imageLoaded = false;
            ScriptProperties = "enabled (Boolean): Controls whether the image is visible or hidden.";
        }

        public override Rectangle GetBoundingBox()
        {
            return new Rectangle(X, Y, width, height);
        }

        /// <summary>
        /// Render the image onto the screen
        /// </summary>
        public override void Draw(Surface srfScreen, bool selected)
        {
            if ((imageLoaded == true) && (srfImage != null))
            {
                // The image is blitted at its natural size, matching the width and height taken at
                // load time.
                srfScreen.Blit(srfImage, new System.Drawing.Point(X, Y));
            }
            else
            {
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Black);
                // The text surface is rendered and disposed on every call, so none is kept between
                // frames.
                Font f = ResourceDatabase.GetFont("ProggySquareSZ:16");
                Surface srfText = f.Render(ImageFilename + " ", Color.Black, false);
                srfScreen.Blit(srfText, new System.Drawing.Point(X + 2, Y + 2));
                srfText.Dispose();
            }
            if (selected)
            {
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
            }
        }

        /// <summary>
        /// Convert this widget into a string
        /// </summary>
        /// <returns>A serialization of this image</returns>
        public override string Serialize()
        {
            // No width or height is written, because Deserialize restores them by reloading the
            // image through ImageFilename.
            return "ExternalImage;"+
                "name="+Name+";"+
                "x="+X+";"+
                "y="+Y+";"+
                "displaylevel="+DisplayLevel+";"+
                "image="+ImageFilename;
        }

        /// <summary>
        /// Return this widget back to its initial form.
        /// </summary>
        /// <param name="serialData">The serialized version of this widget as a string</param>
        public override void Deserialize(string serialData)
        {
            string[] aryStrings = serialData.Split(";".ToCharArray());
            foreach (string token in aryStrings)
            {
                string[] s = token.Split("=".ToCharArray());
                if (s.Length == 2)
                {
                    switch (s[0].ToLower())
                    {
                        case "name":
                            Name = s[1];
                            break;
                        case "x":
                            X = int.Parse(s[1]);
                            break;
                        case "y":
                            Y = int.Parse(s[1]);
                            break;
                        case "image":
                            // Assigning ImageFilename triggers ReloadImage. The level's Filename
                            // must already be set for the image to load, otherwise the placeholder
                            // size remains.
                            ImageFilename = s[1];
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse(s[1]);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Determine if a location is inside this thing's bounding box.
        /// </summary>
        public override bool HitTest(System.Drawing.Point mouseLocation)
        {
            // The origin is added to mouseLocation before testing, so a hit means mouseLocation is
            // within 0..width-1 and 0..height-1 of the image's current size.
            return GetBoundingBox().Contains(new System.Drawing.Point(X + mouseLocation.X, Y + mouseLocation.Y));
        }
        public override string ToString()
        {
            return Name + " [ExternalImage]";
        }
    }
}
