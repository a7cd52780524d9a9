/*
 * Renders a string with the "uming" font at a chosen size, colour and 90-degree rotation, passes
 * it through CreateScaleDoubleSurface and caches the result in srfText. Each of the four property
 * setters re-renders at once, so the cached surface and the bounding box taken from its size
 * follow the latest values. Serialize puts the text last, after a '!', so it can contain ';', '='
 * and ',' without disturbing the key=value fields before it.
 */
using System;
using System.Drawing;

using SdlDotNet.Graphics;
using Font = SdlDotNet.Graphics.Font;
using SdlDotNet.Core;

namespace RuckingenurPlayer.Widgets
{
    class TextLabel : Widget
    {
        private int m_rotation, m_size;
        private Color m_color;
        private Surface srfText;

        /// <summary>
        /// Initialised to empty so RenderText has a string when Size is set first in the
        /// constructor.
        /// </summary>
        string m_text = "";

        [System.ComponentModel.Description("(Int) Rotation of font, in degrees. Possible values are 0, 90, 180, and 270.")]
        [System.ComponentModel.Category("Specific Properties")]
        public int Rotation
        {
            get { return m_rotation; }
            set
            {
                m_rotation = Math.Abs(value) % 360;
                m_rotation = (m_rotation / 90) * 90;
                RenderText();
            }
        }

        [System.ComponentModel.Description("(Int) Font size to use when rendering text.")]
        [System.ComponentModel.Category("Specific Properties")]
        public int Size
        {
            get { return m_size; }
            set
            {
                // Negative sizes are clamped to 0.
                if (value >= 0)
                {
                    this.m_size = value;
                }
                else
                {
                    m_size = 0;
                }
                RenderText();
            }
        }

        [System.ComponentModel.Description("(String) Text to render. Supports Chinese characters!")]
        [System.ComponentModel.Category("Specific Properties")]
        public string Text
        {
            get { return m_text; }
            set
            {
                m_text = value;
                RenderText();
            }
        }

        [System.ComponentModel.Description("(Color) Color to use when rendering text.")]
        [System.ComponentModel.Category("Specific Properties")]
        public Color TextColor
        {
            get { return m_color; }
            set
            {
                m_color = value;
                RenderText();
            }
        }

        /// <summary>
        /// Each assignment re-renders, so construction renders four times; the passes before Text
        /// is set render the empty string, and those before TextColor use the default colour.
        /// </summary>
        public TextLabel(Level level) : base(level)
        {
            DisplayLevel = 20;
            Size = 16;
            Rotation = 0;
            Text = "TextLabel/文字标签";
            TextColor = Color.Black;
        }

        private void RenderText()
        {
            // Fonts are looked up by a key combining the name and size, for example "uming:16".
            Font font = ResourceDatabase.GetFont("uming" + ":" + Size.ToString());
            Surface srfRaw = font.Render(this.Text, TextColor, false);
            srfText = srfRaw.CreateRotatedSurface(this.Rotation, false).CreateScaleDoubleSurface();
        }

        public override System.Drawing.Rectangle GetBoundingBox()
        {
            if (srfText == null) RenderText();
            // The surface rectangle supplies the size, and the widget position replaces its
            // origin.
            Rectangle result = this.srfText.Rectangle;
            result.X = this.X;
            result.Y = this.Y;

            return result;
        }

        public override void Draw(SdlDotNet.Graphics.Surface srfScreen, bool selected, bool highlightClickRegions)
        {
            if (srfText == null) RenderText();
            srfScreen.Blit(srfText, new Point(this.X, this.Y));
            if (selected)
                this.DrawRectangle(srfScreen, this.GetBoundingBox(), Color.Red);
        }

        public override string Serialize()
        {
            // Only R, G and B are written, comma-separated, so alpha is lost; Deserialize rebuilds
            // the colour as fully opaque.
            return "TextLabel" +
                ";name=" + this.Name +
                ";x=" + this.X +
                ";y=" + this.Y +
                ";displaylevel=" + this.DisplayLevel +
                ";rotation=" + this.Rotation +
                ";size=" + this.Size +
                ";color=" + this.m_color.R + "," + this.m_color.G + "," + this.m_color.B +
                "!" +
                this.Text;
        }

        public override void Deserialize(string serialData)
        {
            // The first '!' separates the fields from the text, so the text may itself contain '!'
            // but the name must not.
            int index = serialData.IndexOf('!');
            if (index >= 0)
            {
                // Text is applied first, so it renders with the old size and colour and is
                // re-rendered as later fields arrive.
                this.Text = serialData.Substring(index + 1);
                serialData = serialData.Substring(0, index);
            }
            else
            {
                // Without a '!', an error box is shown and no field is changed.
                System.Windows.Forms.MessageBox.Show("Error parsing serialized TextLabel.");
                return;
            }

            foreach (string a in serialData.Split(";".ToCharArray()))
            {
                // Splitting also on ',' turns "color=5,105,10" into four parts, so entries with
                // two or more parts are accepted and color reads indices 1 to 3.
                string[] varSplit = a.Split("=,".ToCharArray());
                if (varSplit.Length < 2) continue;

                switch (varSplit[0].ToLower())
                {
                    case "name": this.Name = varSplit[1]; break;
                    case "x": this.X = Int32.Parse(varSplit[1]); break;
                    case "y": this.Y = Int32.Parse(varSplit[1]); break;
                    case "rotation": this.Rotation = Int32.Parse(varSplit[1]); break;
                    case "size": this.Size = Int32.Parse(varSplit[1]); break;
                    case "displaylevel": this.DisplayLevel = Int32.Parse(varSplit[1]); break;
                    case "color":
                        this.TextColor = Color.FromArgb(Int32.Parse(varSplit[1]), Int32.Parse(varSplit[2]), Int32.Parse(varSplit[3]));
                        break;
                }
            }
        }

        public override bool HitTest(System.Drawing.Point mouseLocation)
        {
            return this.GetBoundingBox().Contains(new Point(this.X + mouseLocation.X, this.Y + mouseLocation.Y));
        }

        public override string ToString()
        {
            return this.Name + " [TextLabel]";
        }
    }
}
