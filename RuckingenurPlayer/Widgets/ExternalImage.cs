/*
 * Shows an image file from the level file's folder as a widget. If the file cannot be found, it
 * draws an outlined box with an error message instead. Setting ImageFilename calls ReloadImage.
 * ReloadImage resolves the name against the owning level's Filename, replaces the cached surface
 * and updates the size that GetBoundingBox, HitTest and the selection outline all use. Draw blits
 * either the cached surface or the placeholder. Serialize and Deserialize carry the name,
 * position, display level and filename through the level file's semicolon format.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.IO;

using SdlDotNet.Core;
using SdlDotNet.Graphics;
using Font = SdlDotNet.Graphics.Font;

namespace RuckingenurPlayer.Widgets
{
    class ExternalImage : Widget
    {
        /// <summary>
        /// Size of the widget's box. It is the image's own pixel size after a successful load, and
        /// 200 by 50 for the placeholder otherwise.
        /// </summary>
        int width;
        int height;

        bool imageLoaded;
        Surface srfImage;

        /// <summary>
        /// Only hides a loaded image; the placeholder is drawn regardless of this flag. Serialize
        /// does not write this flag.
        /// </summary>
        public bool PropVisible = true;

        private string m_image;
        /// <summary>
        /// (String) Filename of an image in the same directory as the level file.
        /// </summary>
        [CategoryAttribute("Specific Properties"), DescriptionAttribute("(String) Filename of an image in the same directory as the level file.")]
        public string ImageFilename
        {
            get { return m_image; }
            // Semicolons and equals signs are stripped because Deserialize splits the saved line
            // on them. Every assignment reloads the image, including the one in the constructor.
            set { m_image = value.Replace(";", "").Replace("=", ""); ReloadImage(); }
        }

        public ExternalImage(Level level)
            : base(level)
        {
            DisplayLevel = 30;
            ImageFilename = "";
            width = 200;
            height = 50;
            imageLoaded = false;

            ScriptProperties = "visible (Boolean): Controls whether the image is visible or hidden.";
        }

        public override Rectangle GetBoundingBox()
        {
            return new Rectangle(X, Y, width, height);
        }

        public override void Draw(Surface srfScreen, bool selected, bool highlightClickRegions)
        {
            if (imageLoaded && srfImage != null)
            {
                if (PropVisible) srfScreen.Blit(srfImage, new Point(X, Y));
            }
            else
            {
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Black);
                Font fontSmall = ResourceDatabase.GetFont("ProggySquareSZ:16");
                Surface srfText = fontSmall.Render("Unable to load image: " + ImageFilename + " ", Color.Black, false);
                srfScreen.Blit(srfText, new Point(X + 2, Y + 2));
                srfText.Dispose();
            }

            if (selected)
                DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            return "ExternalImage;name=" + Name + ";x=" + X + ";y=" + Y + ";displaylevel=" + DisplayLevel + ";image=" + ImageFilename;
        }

        public override void Deserialize(string serialData)
        {
            foreach (string prop in serialData.Split(";".ToCharArray()))
            {
                string[] argarr = prop.Split("=".ToCharArray());
                if (argarr.Length == 2)
                {
                    switch (argarr[0].ToLower())
                    {
                        case "name":
                            Name = argarr[1];
                            break;
                        case "x":
                            X = int.Parse(argarr[1]);
                            break;
                        case "y":
                            Y = int.Parse(argarr[1]);
                            break;
                        case "image":
                            ImageFilename = argarr[1];
                            break;
                        case "displaylevel":
                            DisplayLevel = int.Parse(argarr[1]);
                            break;
                    }
                }
            }
        }

        public override bool HitTest(Point mouseLocation)
        {
            // Adds the widget origin to the relative point and tests it against the box. A point
            // therefore passes when 0 <= x < width and 0 <= y < height. With a 200x50 box, (10,10)
            // hits and (200,0) misses.
            return (GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y)));
        }

        public override string ToString()
        {
            return Name + " [ExternalImage]";
        }

        public override void ReloadImage()
        {
            // When the level has no filename, the previous surface, loaded flag and size are all
            // left as they were.
            if (m_myLevel.Filename != null)
            {
                string filename = Path.GetDirectoryName(m_myLevel.Filename) + Path.DirectorySeparatorChar + ImageFilename;

                if (File.Exists(filename))
                {
                    // The earlier surface is disposed before it is replaced, so repeated reloads
                    // do not keep old images alive.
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
    }
}
