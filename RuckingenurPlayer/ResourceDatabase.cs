using System;
using System.Collections.Generic;
using System.Drawing;
using SdlDotNet.Graphics;
using SdlDotNet.Audio;
using Font = SdlDotNet.Graphics.Font;

namespace RuckingenurPlayer
{
    /// <summary>
    /// Handles loading images, fonts, and sounds from the disk, and keeping
    /// them available in memory dictionaries if needed later.
    /// </summary>
    class ResourceDatabase
    {
        /// <summary>
        /// These caches are static, so every level shares them. Entries are keyed by the name the
        /// caller passed, not by the resolved file path.
        /// </summary>
        private static Dictionary<string, Surface> imageDictionary = new Dictionary<string, Surface>();
        private static Dictionary<string, Font> fontDictionary = new Dictionary<string, Font>();
        private static Dictionary<string, Sound> soundDictionary = new Dictionary<string, Sound>();

        /// <summary>
        /// Resets the database by deleting all values.
        /// </summary>
        public static void ResetDatabase()
        {
            // The dictionaries are replaced rather than cleared. Surfaces already handed out stay
            // usable, and the next Get call loads the file from disk again.
            imageDictionary = new Dictionary<string, Surface>();
            fontDictionary = new Dictionary<string, Font>();
            soundDictionary = new Dictionary<string, Sound>();
        }

        /// <summary>
        /// Returns an image from the assets folder.
        /// </summary>
        /// <param name="imageName">file name of the image (without extension or path)</param>
        /// <returns></returns>
        public static Surface GetImage( string imageName )
        {
            // The first request loads "images/<name>.png". Every later request returns that same
            // Surface instance, so a change made by one caller shows up for all of them.
            if( !imageDictionary.ContainsKey( imageName ) )
            {
                imageDictionary.Add( imageName, new Surface( "images/" + imageName + ".png" ) );
            }
            return imageDictionary[imageName];
        }

        /// <summary>
        /// Returns a font with specified font name in "fontname:size" format (for instance, "arial:14").
        /// </summary>
        /// <param name="fontName">specified font in "fontname:size" format</param>
        /// <returns></returns>
        public static Font GetFont( string fontName )
        {
            if( !fontDictionary.ContainsKey( fontName ) )
            {
                // "arial:14" splits into "arial" and "14", which loads "arial.ttf" at size 14. A
                // name without exactly one colon is never cached, so the lookup below throws
                // KeyNotFoundException. A non-numeric size throws FormatException.
                string[] splitName = fontName.Split( ":".ToCharArray() );
                if( splitName.Length == 2 )
                {
                    fontDictionary.Add( fontName, new Font( splitName[0] + ".ttf", int.Parse( splitName[1] ) ) );
                }
            }
            return fontDictionary[fontName];
        }

        /// <summary>
        /// Returns a sound from the assets database.
        /// </summary>
        /// <param name="soundName">Name of the sound file</param>
        /// <returns></returns>
        public static Sound GetSound( string soundName )
        {
            // An empty name yields null, so any caller that plays the result must check for it
            // first.
            if( soundName.Length == 0 ) return null;
            if( soundDictionary.ContainsKey( soundName ) == false )
            {
                // A leading underscore selects a bundled sound: "_button" loads
                // "sounds/button.wav". Any other name is used as a file path as given. Either way,
                // the cache key keeps the full name, underscore included.
                if( soundName[0] == '_' )
                {
                    soundDictionary[soundName] = new Sound( "sounds/" + soundName.Substring( 1 ) + ".wav" );
                }
                else
                {
                    soundDictionary[soundName] = new Sound( soundName );
                }
            }
            return soundDictionary[soundName];
        }

    }
}
