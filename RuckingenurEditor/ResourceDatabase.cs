using System.Collections.Generic;
using SdlDotNet.Graphics;

namespace RuckingenurEditor
{
    /// <summary>
    /// Loads images and fonts from the editor's folder once, and keeps them by name.
    /// </summary>
    class ResourceDatabase
    {
        private static Dictionary<string, Surface> imageDictionary = new Dictionary<string, Surface>();
        private static Dictionary<string, Font> fontDictionary = new Dictionary<string, Font>();

        /// <summary>
        /// Returns "images/[imageName].png".
        /// </summary>
        public static Surface GetImage(string imageName)
        {
            if (!imageDictionary.ContainsKey(imageName))
                imageDictionary.Add(imageName, new Surface("images/" + imageName + ".png"));
            return imageDictionary[imageName];
        }

        /// <summary>
        /// Returns the font named "fontname:size", for instance "uming:16" loads "uming.ttf" at size 16.
        /// </summary>
        public static Font GetFont(string fontName)
        {
            if (!fontDictionary.ContainsKey(fontName))
            {
                string[] splitName = fontName.Split(":".ToCharArray());
                if (splitName.Length == 2)
                    fontDictionary.Add(fontName, new Font(splitName[0] + ".ttf", int.Parse(splitName[1])));
            }
            return fontDictionary[fontName];
        }
    }
}
