using System.Drawing;
using SdlDotNet.Graphics;
using SdlDotNet.Core;

using RuckingenurPlayer.Widgets;

namespace RuckingenurPlayer
{
    /// <summary>
    /// Screens the player moves between, from the title through to the end of a mission.
    /// </summary>
    public enum GameState
    {
        Title,
        LevelSelect,
        Game,
        Menu,
        MissionOver,
    }

    /// <summary>
    /// Contains information about a Register (like ADD0, OPT1, etc)
    /// </summary>
    public class Register
    {
        /// <summary>
        /// Name of register
        /// </summary>
        public string Name;

        /// <summary>
        /// Value of register, represented in hexadecimal
        /// </summary>
        public string Value;

        /// <summary>
        /// Access mode of register (read, write)
        /// </summary>
        public RegAccess Access;

        /// <summary>
        /// Create new Register object.
        /// </summary>
        /// <param name="access">Access mode of register (read, write)</param>
        /// <param name="name">Name of register</param>
        /// <param name="value">Initial value of register (in hexadecimal)</param>
        public Register(RegAccess access, string name, string value)
        {
            Access = access;
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Builds a fixed-width row: a three-character access tag, the name padded to eight
        /// characters, then the value. For example, a Full register named "ADD0" with value "1F"
        /// gives "RW ADD0    0x1F".
        /// </summary>
        public override string ToString()
        {
            string result = "";
            switch (this.Access)
            {
                case RegAccess.Read: result = "R  "; break;
                case RegAccess.Write: result = "W  "; break;
                case RegAccess.Full: result = "RW "; break;
            }
            result += this.Name;
            // Names of eight or more characters get no padding, so longer names push the value
            // column to the right.
            for (int i = 0; i < (8 - this.Name.Length); i++)
            {
                result += " ";
            }
            // Write-only registers never show their stored value; dashes stand in for the eight
            // hex digits.
            if (this.Access == RegAccess.Write)
                result += "0x--------";
            else
                result += "0x" + this.Value;
            return result;
        }
    }

    /// <summary>
    /// Identifies whether a particular register is read/write/readwrite
    /// </summary>
    public enum RegAccess
    {
        /// <summary>
        /// Read-only register
        /// </summary>
        Read,
        /// <summary>
        /// Write-only register
        /// </summary>
        Write,
        /// <summary>
        /// Read-write enabled register.
        /// </summary>
        Full,
    }

    /// <summary>
    /// Represents the value of the pin connected to a Test Point during a script run.
    /// [Floating] ............ Pin is not connected to ground, and floats freely.
    /// [Low] ................. Pin is connected to low/ground.
    /// [High] ................ Pin is connected to high/+5V.
    /// </summary>
    public enum PinState
    {
        /// <summary>
        /// Pin is not connected to ground, and floats freely.
        /// </summary>
        Floating,
        /// <summary>
        /// Pin is connected to low/ground.
        /// </summary>
        Low,
        /// <summary>
        /// Pin is connected to high/+5V.
        /// </summary>
        High,
    }
}
