/*
 * Draws an L-shaped trace widget: two straight arms joined by a corner image, turned in 90-degree
 * steps. Setting Length1, Length2 or Rotation rebuilds one cached surface, which Draw,
 * GetBoundingBox and HitTest all read. Serialize writes the settings as semicolon-separated
 * key=value pairs, and Deserialize reads them back through the same setters.
 */
using System;
using System.Drawing;
using SdlDotNet.Graphics;

namespace RuckingenurPlayer.Widgets
{
	class TraceAngle : Widget
	{
		public TraceAngle(Level level) : base(level)
		{
			// Each property assignment below rebuilds the surface.
			DisplayLevel = 5;
			Length1 = 100;
			Length2 = 100;
			Rotation = 0;
		}

		[System.ComponentModel.Category("Specific Properties"),
		System.ComponentModel.Description("(Int) Length of the first arm of the trace, in pixels.")]
		public int Length1
		{
			get { return m_length1; }
			set { m_length1 = value; BuildTrace(); }
		}
		private int m_length1;

		[System.ComponentModel.Category("Specific Properties"),
		System.ComponentModel.Description("(Int) Length of the second arm of the trace, in pixels.")]
		public int Length2
		{
			get { return m_length2; }
			set { m_length2 = value; BuildTrace(); }
		}
		private int m_length2;

		[System.ComponentModel.Category("Specific Properties"),
		System.ComponentModel.Description("(Int) Rotation of trace, in degrees. Possible values are 0, 90, 180, and 270.")]
		public int Rotation
		{
			get { return m_rotation; }
			// Snaps to a quarter turn: -100 gives 100, and 100/90*90 gives 90; 359 gives 270.
			set { m_rotation = (Math.Abs(value)%360) / 90 * 90; BuildTrace(); }
		}
		private int m_rotation;

		private Surface srfTrace;
		/// <summary>
		/// Size follows the rotated, cropped surface, so the width and height swap at 90 and 270.
		/// </summary>
		public override Rectangle GetBoundingBox()
		{
			if (srfTrace == null) BuildTrace();
			return new Rectangle(X, Y, srfTrace.Width, srfTrace.Height);
		}
		private void BuildTrace()
		{
			// The 10-pixel margin holds the corner; arm one runs along the top and arm two down
			// the left.
			srfTrace = new Surface(10 + Length1, 10 + Length2);
			// Fuchsia is made the transparent key at the end, so unpainted areas show through.
			srfTrace.Fill(System.Drawing.Color.Fuchsia);
			DrawRectangle(srfTrace, new Rectangle(10, 0, Length1, 10), Color.Black, 2);
			srfTrace.Fill(new Rectangle(10, 2, Length1, 6), Color.FromArgb(0, 208, 122));
			DrawRectangle(srfTrace, new Rectangle(0, 10, 10, Length2), Color.Black, 2);
			srfTrace.Fill(new Rectangle(2, 10, 6, Length2), Color.FromArgb(0, 208, 122));
			srfTrace.Blit(ResourceDatabase.GetImage("tr-a"), new Point(0, 0)); // Corner
			srfTrace = srfTrace.CreateRotatedSurface(Rotation, false);
			// Each angle has its own crop offsets; 0 keeps the surface as drawn.
			switch (Rotation)
			{
				case 90:
					srfTrace = srfTrace.CreateSurfaceFromClipRectangle(new Rectangle(1, 2, srfTrace.Width - 2, srfTrace.Height - 2));
					break;
				case 180:
					srfTrace = srfTrace.CreateSurfaceFromClipRectangle(new Rectangle(2, 2, srfTrace.Width - 2, srfTrace.Height - 2));
					break;
				case 270:
					srfTrace = srfTrace.CreateSurfaceFromClipRectangle(new Rectangle(2, 1, srfTrace.Width - 2, srfTrace.Height - 2));
					break;
			}
			srfTrace.Transparent = true;
			srfTrace.TransparentColor = Color.Fuchsia;
		}

		public override void Draw(SdlDotNet.Graphics.Surface srfScreen, bool selected, bool highlightClickRegions)
		{
			if (srfTrace == null) BuildTrace();
			srfScreen.Blit(srfTrace, new Point(X, Y));

			// The selection outline is drawn after the trace, so it sits on top.
			if (selected) DrawRectangle(srfScreen, GetBoundingBox(), Color.Red);
		}

		public override string Serialize()
		{
			return "TraceAngle" +
				";name=" + Name +
				";x=" + X +
				";y=" + Y +
				";length1=" + Length1 +
				";length2=" + Length2 +
				";rotation=" + Rotation +
				";displaylevel=" + DisplayLevel;
		}

		public override void Deserialize(string serialData)
		{
			foreach (string s in serialData.Split(";".ToCharArray()))
			{
				// Splitting on comma as well as '=' keeps only the text before any comma in a
				// value.
				string[] sp = s.Split("=,".ToCharArray());
				// Fields without a value and unknown keys are skipped; a non-numeric number makes
				// int.Parse throw.
				if (sp.Length >= 2)
					switch (sp[0].ToLower())
					{
						case "name": Name = sp[1]; break;
						case "x": X = int.Parse(sp[1]); break;
						case "y": Y = int.Parse(sp[1]); break;
						case "length1": Length1 = int.Parse(sp[1]); break;
						case "length2": Length2 = int.Parse(sp[1]); break;
						case "rotation": Rotation = int.Parse(sp[1]); break;
						case "displaylevel": DisplayLevel = int.Parse(sp[1]); break;
					}
			}
		}

		public override bool HitTest(Point mouseLocation)
		{
			return GetBoundingBox().Contains(new Point(X + mouseLocation.X, Y + mouseLocation.Y));
		}

		public override string ToString()
		{
			return Name + " [TraceAngle]";
		}
	}
}
