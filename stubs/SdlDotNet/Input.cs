// Stand-in for the SdlDotNet media library's input types (SdlDotNet.Input), as the game window
// of the stand-in raises them. It holds only the members that the player calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SdlDotNet.Input
{
    public enum Key
    {
        Unknown,
        Backspace,
        Escape,
        BackQuote,
    }

    public class KeyboardEventArgs : EventArgs
    {
        /// <param name="keyboardCharacter">The character that the key typed, or "".</param>
        public KeyboardEventArgs(Keys key, string keyboardCharacter)
        {
            Key = key == Keys.Back ? Key.Backspace : key == Keys.Escape ? Key.Escape : key == Keys.Oemtilde ? Key.BackQuote : Key.Unknown;
            KeyboardCharacter = keyboardCharacter;
        }

        public Key Key { get; private set; }
        public string KeyboardCharacter { get; private set; }
    }

    public class MouseButtonEventArgs : EventArgs
    {
        public MouseButtonEventArgs(Point position)
        {
            Position = position;
        }

        public Point Position { get; private set; }
        public short X { get { return (short)Position.X; } }
        public short Y { get { return (short)Position.Y; } }
    }

    public class MouseMotionEventArgs : EventArgs
    {
        public MouseMotionEventArgs(Point position)
        {
            Position = position;
        }

        public Point Position { get; private set; }
        public short X { get { return (short)Position.X; } }
        public short Y { get { return (short)Position.Y; } }
    }
}
