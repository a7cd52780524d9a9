/*
 * Loads one level file plus the script.lua beside it, then runs a 60 fps SDL loop in which the
 * mouse and keyboard handlers move five probes, toggle the multimeter pulse buttons, type serial
 * characters and edit debug registers, while each tick calls Update and then Draw. The level's
 * behaviour lives in Lua. PlayLevel registers C# methods as API_ functions the script can call,
 * and caches the LEVEL_ functions that the player calls back for voltages, pulses, registers,
 * serial input, updates, widget events and timers. A probe acts on a test point only while it is
 * out and its tip is within 9 pixels of the point's centre. Probes 0–2 drive and read the
 * multimeter, probe 3 reads and writes registers, and probe 4 sends and receives serial text.
 * gameState decides which handlers act: Game during play, Menu after ShowMenu, and MissionOver
 * after the script reports a win or loss.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;
using SdlDotNet.Core;
using SdlDotNet.Input;
using SdlDotNet.Graphics;
using Font = SdlDotNet.Graphics.Font;
using SdlDotNet.Audio;
using LuaInterface;
using RuckingenurPlayer.Widgets;

namespace RuckingenurPlayer
{
	class RuckingenurPlayer
	{
		/// <summary>
		/// Nine console lines with the newest at index 0. LuaPrint shifts the older lines down and
		/// drops the ninth, and Draw renders the array in reverse, so the newest line appears at
		/// the bottom.
		/// </summary>
		private string[]				luaConsoleText	= new string[9] {"", "", "", "", "", "", "", "", ""};
		/// <summary>
		/// True while a probe is off its home slot, whether placed or being dragged. Indexes 0–2
		/// are the multimeter probes, 3 is the register probe and 4 is the serial probe.
		/// </summary>
		private bool[]					probeOut	= new bool[5];
		/// <summary>
		/// Probe tip positions. The tip is offset from the cursor by (-25, +25) while dragging, and
		/// the probe image is drawn at (X-2, Y-47) from it.
		/// </summary>
		private Point[]					probeLoc	= new Point[5];
		/// <summary>
		/// Home slots. A probe that is not out is drawn here and can be grabbed from the 30×30 box
		/// whose corner is this point.
		/// </summary>
		private Point[]					probeHome	= new Point[5] {new Point(56, 577), new Point(110, 577), new Point(164, 577), new Point(368, 577), new Point(660, 577)};
		private GameState				gameState;
		private Surface					texScreen;
		/// <summary>
		/// Index of the probe currently following the mouse, or -1 when none is.
		/// </summary>
		private int						selectedProbe					= -1;
		/// <summary>
		/// Zero-based index of the register being typed into, or -1. While it is not -1, probe
		/// grabs, dragging and most clicks are ignored, keys go to debugBuffer, and Escape cancels
		/// the edit.
		/// </summary>
		private int						debugRegisterWriting			= -1;
		private bool					luaConsoleShown					= false;
		private bool					highlightClickRegions			= false;
		private bool					serialClearButtonDown			= false;
		private Surface					texDatasheet					= null;
		private bool					datasheetFound					= false;
		/// <summary>
		/// One pulse state for each multimeter probe 0–2, toggled by the low/high buttons. Update
		/// applies it to a touched test point only when it is not Floating.
		/// </summary>
		private PinState[]				pulseStates						= new PinState[3];
		/// <summary>
		/// Seconds of recent serial traffic, indexed directly by test point ID, so IDs must be
		/// below 50. While a value is positive, the meter shows 2.5 V for that point.
		/// </summary>
		private float[]					serialVoltage					= new float[50];
		/// <summary>
		/// Countdown in seconds to the next character moving from serialPreBuffer into
		/// serialBuffer. It is 0 when no release is pending.
		/// </summary>
		private float					serialPreBufferCount			= 0.0f;
		/// <summary>
		/// Visible serial text. Once it reaches 64 characters, the first 16 are dropped.
		/// </summary>
		private string					serialBuffer					= "";
		/// <summary>
		/// Hex digits typed for the register being edited. They are committed when eight have been
		/// entered.
		/// </summary>
		private string					debugBuffer						= "";
		/// <summary>
		/// LED timers in seconds. -1 means off; any other value counts down from 0.3 and snaps back
		/// to -1 once it goes negative.
		/// </summary>
		private float					serialInLED						= -1.0f;
		private float					serialOutLED					= -1.0f;
		private Lua						luaVM							= null;
		/// <summary>
		/// Handlers fetched from the script after it has run. A null handler shows up as a
		/// NullReferenceException inside the Lua* wrappers, which report it to the console.
		/// </summary>
		private LuaFunction				luaFuncReadVoltage				= null;
		private LuaFunction				luaFuncSetPulse					= null;
		private LuaFunction				luaFuncReadDebug				= null;
		private LuaFunction				luaFuncWriteDebug				= null;
		private LuaFunction				luaFuncWriteSerial				= null;
		private LuaFunction				luaFuncUpdate					= null;
		private LuaFunction				luaFuncWidgetEvent				= null;
		private LuaFunction				luaFuncTimerCallback			= null;
		/// <summary>
		/// These two flags are cleared on the first null-handler failure, so a missing LEVEL_Update
		/// or LEVEL_SetPulse is reported once instead of every frame.
		/// </summary>
		private bool					keepCallingUpdate				= true;
		private bool					keepCallingSetPulse				= true;
		private Level					openedLevel;
		/// <summary>
		/// Filled in PlayLevel keyed by widget name; a later widget with the same name replaces the
		/// earlier one.
		/// </summary>
		private Dictionary<string, Widget>								widgetList						= null;
		/// <summary>
		/// Maps each test point ID to its centre (widget position plus 11). It stays null until
		/// PlayLevel reaches the widget scan, and Update and Draw enumerate it every frame.
		/// </summary>
		private Dictionary<int, Point>									testPoints						= null;
		/// <summary>
		/// The three timer dictionaries are keyed by timer name and are always added to and removed
		/// from together in LuaSetTimer.
		/// </summary>
		private Dictionary<string, double>								timerRemaining					= new Dictionary<string, double>();
		private Dictionary<string, bool>								timerRepeating					= new Dictionary<string, bool>();
		private Dictionary<string, double>								timerResetValue					= new Dictionary<string, double>();
		/// <summary>
		/// Text emitted by the script while probe 4 touches the emitting point. Update releases it
		/// one character at a time.
		/// </summary>
		private string													serialPreBuffer					= "";
		/// <summary>
		/// Directory of the level file. script.lua, datasheet images and sounds without a leading
		/// underscore are resolved against it.
		/// </summary>
		private string													workingDir						= "";

		[STAThread]
		public static void Main(string[] args)
		{
			// Runs only when there is exactly one argument naming an existing file; otherwise the
			// program exits without a message. Exceptions escaping Run, including those raised
			// inside the event loop, end up in the message box.
			if(args.Length == 1 && File.Exists(args[0]))
			{
				try
				{
					new RuckingenurPlayer().Run(args[0]);
				}
				catch(Exception except)
				{
					MessageBox.Show("Unhandled Exception: " + except.Message, "Ruckingenur Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		
		/// <summary>
		/// HitTest returns the name of the region that was hit, or null, as the null checks below
		/// rely on.
		/// </summary>
		private ClickRegion[] menuHitList = new ClickRegion[1] {new ClickRegion(new Rectangle(595, 492, 48, 22), "exit")};
		/// <summary>
		/// The button names carry the probe index after the dash; the click handler recovers it
		/// with Substring.
		/// </summary>
		private ClickRegion[] meterHitList = new ClickRegion[8] {
													new ClickRegion(new Rectangle(132, 631, 43, 23), "low-0"), new ClickRegion(new Rectangle(184, 632, 43, 25), "high-0"), 
													new ClickRegion(new Rectangle(131, 676, 45, 23), "low-1"), new ClickRegion(new Rectangle(184, 675, 45, 25), "high-1"),
													new ClickRegion(new Rectangle(132, 717, 45, 25), "low-2"), new ClickRegion(new Rectangle(185, 718, 43, 25), "high-2"), 
													new ClickRegion(new Rectangle(254, 635, 259, 86), "debug"), new ClickRegion(new Rectangle(758, 634, 42, 40), "clear")};
		private ClickRegion[] consoleHitList = new ClickRegion[2] {new ClickRegion(new Rectangle(29, 603, 17, 53), "hide"), new ClickRegion(new Rectangle(29, 662, 17, 52), "clear")};

		/// <summary>
		/// Opens the 1024×768 window that everything is blitted to, allocates 64 mixer channels,
		/// and starts with the built-in "sheet_none" datasheet image.
		/// </summary>
		public RuckingenurPlayer ()
		{
			texScreen = Video.SetVideoMode(1024, 768, false, false, false, true);
			texScreen.AlphaBlending = true;
			Video.WindowCaption = "Ruckingenur Player";
			Mixer.ChannelsAllocated = 64;
			
			for(int i = 0; i < serialVoltage.Length; i++)
			{
				serialVoltage[i] = 0.0f;
			}
			
			texDatasheet = ResourceDatabase.GetImage("sheet_none");
		}

		/// <summary>
		/// The handlers are attached before the level loads. Events.Run blocks until
		/// ReturnToLevelSelect calls QuitApplication, so a failed PlayLevel makes Run return
		/// without ever starting the loop.
		/// </summary>
		public void Run(string pathToLevel)
		{
			Events.Quit					+= new EventHandler<QuitEventArgs>(Events_Quit);
			Events.Tick					+= new EventHandler<TickEventArgs>(Events_Tick);
			Events.KeyboardDown			+= new EventHandler<KeyboardEventArgs>(Events_KeyboardDown);
			Events.MouseButtonDown		+= new EventHandler<MouseButtonEventArgs>(Events_MouseButtonDown);
			Events.MouseButtonUp		+= new EventHandler<MouseButtonEventArgs>(Events_MouseButtonUp);
			Events.MouseMotion			+= new EventHandler<MouseMotionEventArgs>(Events_MouseMotion);
			Events.Fps					 = 60;
			
			if(PlayLevel(pathToLevel) == true)
			{
				Events.Run();
			}
		}

		/// <summary>
		/// Uses the same (-25, +25) offset as the grab in Events_MouseButtonDown, so the tip keeps
		/// a fixed position relative to the cursor. Dragging is frozen during a register edit.
		/// </summary>
		private void Events_MouseMotion(object sender, MouseMotionEventArgs e)
		{
			switch(gameState)
			{
				case GameState.Game:
				{
					if(selectedProbe != -1 && debugRegisterWriting == -1)
					{
						probeLoc[selectedProbe] = new Point(e.X - 25, e.Y + 25);
					}
					
					break;
				}
			}
		}

		private void Events_MouseButtonUp(object sender, MouseButtonEventArgs e)
		{
			switch(gameState)
			{
				case GameState.Game:
				{
					if(debugRegisterWriting == -1)
					{
						if(selectedProbe != -1)
						{
							// Releasing the button with the cursor below y 575 sends the probe
							// home; released anywhere else, it stays out at its last position.
							if(e.Position.Y > 575)
							{
								probeOut[selectedProbe] = false;
							}
							
							selectedProbe = -1;
						}
	
						// Give level a chance to respond
						if(openedLevel != null)
						{
							openedLevel.MouseUp();
						}
						
						// These two flags are set by clicks on the clear button and the top-left
						// panel button, and they only last until the button is released.
						serialClearButtonDown	= false;
						highlightClickRegions	= false;
					}
	
					break;
				}
			}
		}

		/// <summary>
		/// Checks run in a fixed order. First come the console buttons (if the console is shown) or
		/// the meter regions. Then probe grabs, then the two panel buttons, and finally the level
		/// and widget datasheets. A meter region hit returns early; everything else falls through.
		/// </summary>
		private void Events_MouseButtonDown(object sender, MouseButtonEventArgs e)
		{
			switch(gameState)
			{
				case GameState.Menu:
				{
					string clickRegion = ClickRegion.HitTest(menuHitList, e.Position);
					
					if(clickRegion == "exit")
					{
						ReturnToLevelSelect();
					}
					
					break;
				}
				case GameState.MissionOver:
				{
					ReturnToLevelSelect();
					break;
				}
				case GameState.Game:
				{
					//
					// Lua console travel
					//
	
					if(luaConsoleShown == true)
					{
						string clickRegion = ClickRegion.HitTest(consoleHitList, e.Position);
						
						if(clickRegion != null)
						{
							if(clickRegion == "hide") luaConsoleShown = false;
							
							if(clickRegion == "clear")
							{
								// Blank strings rather than nulls, because Draw renders every slot
								// and LuaPrint assumes non-null messages.
								for(int i = 0; i < luaConsoleText.Length; i++)
								{
									luaConsoleText[i] = "";
								}
							}
						}
					}
					else
					{
						//
						// When lua console is hidden, check all clickable areas in game
						//
						
						// Multimeter clicks?
						string clickRegion = ClickRegion.HitTest(meterHitList, e.Position);
						if(clickRegion != null)
						{
							// For "low-2", Substring(4) yields "2", so the click sets
							// pulseStates[2]. The "high-" branch below uses Substring(5) for the
							// same reason.
							if(clickRegion.Contains("low-"))
							{
								ResourceDatabase.GetSound("_button").Play();

								int	testPoint = Int32.Parse(clickRegion.Substring(4));
								// Clicking the button that is already active sets the probe back
								// to Floating; clicking the other button switches the state
								// directly.
								if(pulseStates[testPoint] == PinState.Low)
								{
									pulseStates[testPoint] = PinState.Floating;
								}
								else
								{
									pulseStates[testPoint] = PinState.Low;
								}
								return;
							}
							else if(clickRegion.Contains("high-"))
							{
								ResourceDatabase.GetSound("_button").Play();

								int	testPoint = Int32.Parse(clickRegion.Substring(5));
								if(pulseStates[testPoint] == PinState.High)
								{
									pulseStates[testPoint] = PinState.Floating;
								}
								else
								{
									pulseStates[testPoint] = PinState.High;
								}
								return;
							}
							else if(clickRegion.Contains("clear"))
							{
								ResourceDatabase.GetSound("_button").Play();

								serialBuffer			= "";
								serialClearButtonDown	= true;
								return;
							}
							else if(debugRegisterWriting == -1 && clickRegion == "debug")
							{
								foreach(int pointID in testPoints.Keys)
								{
									Point	testPointLoc;
									double	distance;
									
									testPointLoc	= testPoints[pointID];
									distance		= Math.Sqrt(Math.Pow(testPointLoc.X - probeLoc[3].X, 2) + Math.Pow(testPointLoc.Y - probeLoc[3].Y, 2));
									
									if(probeOut[3] && distance < 9)
									{
										int					regIndex	= (e.Y - 635) / 18;
										List<Register>		regSet		= LuaReadDebug(pointID);
										if(regSet != null && regSet.Count > regIndex)
										{
											if(regSet[regIndex].Access != RegAccess.Read)
											{
												debugBuffer				= "";
												debugRegisterWriting	= regIndex;
												ResourceDatabase.GetSound("_beep").Play();
											}
										}
									}
								}
								return;
							}
						}
					}
				
					if(debugRegisterWriting == -1)
					{
						//
						// Probe grab checks
						//
						
						// Check probe positions
						for(int i = 0; i < 5; i++)
						{
							// A home probe is grabbed from its 30×30 home box, and an out probe
							// from a box above and right of its tip. The first match in index
							// order wins.
							Rectangle	probeHomeRect	= new Rectangle(probeHome[i], new Size(30, 30));
							
							if(probeOut[i] == false && probeHomeRect.Contains(e.Position) ||
							   probeOut[i] == true && new Rectangle(probeLoc[i].X+14, probeLoc[i].Y-47, 31, 33).Contains(e.Position))
							{
								selectedProbe = i;
								probeLoc[i] = new Point(e.X-25, e.Y+25);
								probeOut[i] = true;
								return;
							}
						}
			
						//
						// Control panel click regions
						//
						if(new Rectangle(1, 1, 90, 42).Contains(e.Position))
						{
							highlightClickRegions = true;
							return;
						}
			
						// The top-right panel button opens the menu.
						if(new Rectangle(931, 1, 90, 42).Contains(e.Position))
						{
							ShowMenu();
							return;
						}
						
						//
						// Step aside and let the player play!
						//
						if(openedLevel != null)
						{
							// The flag is reset before the level's MouseDown, so any
							// LuaShowDatasheet call made during it sets the flag and keeps its
							// sheet. If nothing sets it, the sheet is reset to the placeholder.
							datasheetFound = false;
							openedLevel.MouseDown(e.Position);
							
							foreach (Widget widget in openedLevel.WidgetList)
							{
								if(widget.GetBoundingBox().Contains(e.Position))
								{
									// Widget types are matched by a substring of their full type
									// name, so any type whose name contains this text is treated
									// as a chip with a datasheet.
									if(widget.GetType().ToString().Contains("IntegratedCircuit"))
									{
										Widgets.IntegratedCircuit ic = widget as Widgets.IntegratedCircuit;
										LuaShowDatasheet(ic.Datasheet);
										datasheetFound = true;
									}
				
									if(widget.GetType().ToString().Contains("StandardPart"))
									{
										Widgets.StandardPart sp = widget as Widgets.StandardPart;
										LuaShowDatasheet(sp.Datasheet);
										datasheetFound = true;
									}
								}
							}
		
							if(datasheetFound == false)
							{
								LuaShowDatasheet("");
							}
						}
					}
				
					break;
				}
			}
		}

		private void Events_KeyboardDown(object sender, KeyboardEventArgs e)
		{
			// Escape goes through Events_Quit, which steps back rather than exiting: it opens the
			// menu, cancels a register edit, resumes from the menu, or exits from MissionOver.
			if(e.Key == Key.Escape)
			{
				Events_Quit(sender, null);
				return;
			}

			switch(gameState)
			{
				case GameState.MissionOver:
				{
					ReturnToLevelSelect();
					break;
				}
				case GameState.Game:
				{
					//
					// Lua console
					//
					if(e.Key == Key.BackQuote)
					{
						luaConsoleShown = !luaConsoleShown;
						return;
					}
				
					//
					// Probe serial write
					//
					if(openedLevel != null)
					{
						if(debugRegisterWriting == -1)
						{
							// Only single-character keys are sent. The character is echoed into
							// serialBuffer in upper case and lights the out-LED even when probe 4
							// touches nothing; the script receives it only through a touched
							// point.
							if(e.KeyboardCharacter.Length == 1)
							{
								ResourceDatabase.GetSound("_chirp").Play();
								
								foreach(int pointID in testPoints.Keys)
								{
									Point	testPointLoc;
									double	distance;
									
									testPointLoc	= testPoints[pointID];
									distance		= Math.Sqrt(Math.Pow(testPointLoc.X - probeLoc[4].X, 2) + Math.Pow(testPointLoc.Y - probeLoc[4].Y, 2));
	
									if(probeOut[4] && distance < 9)
									{
										// Marks recent traffic on the point, so a multimeter probe
										// on the same point reads 2.5 V for 0.1 s.
										serialVoltage[pointID]		= 0.1f;
										LuaWriteSerial(pointID, e.KeyboardCharacter.ToUpper());
									}
								}
	
								serialBuffer		+= e.KeyboardCharacter.ToUpper();
								// Trimming keeps the last 48 characters, so for example a
								// 64-character buffer becomes characters 16–63.
								if(serialBuffer.Length >= 64) serialBuffer = serialBuffer.Substring(16);
								serialOutLED		 = 0.3f;
							}
						}
						else
						{
							// Backspace is handled first because it produces no hex character. The
							// hex check runs on the upper-cased key, so a–f are accepted as A–F.
							if(e.Key == Key.Backspace && debugBuffer.Length > 0)
							{
								debugBuffer	= debugBuffer.Substring(0, debugBuffer.Length-1);
							}
							
							string	hexChars	= "0123456789ABCDEF";
							if(e.KeyboardCharacter.Length == 1 && hexChars.Contains(e.KeyboardCharacter.ToUpper()))
							{
								ResourceDatabase.GetSound("_chirp").Play();
								
								debugBuffer	+= e.KeyboardCharacter.ToUpper();
								// The eighth digit commits the value. The script gets a one-based
								// register index and the 8-digit hex text without a prefix.
								// Editing ends whether or not probe 3 still touches a point.
								if(debugBuffer.Length == 8)
								{
									foreach(int pointID in testPoints.Keys)
									{
										Point	testPointLoc;
										double	distance;
						
										testPointLoc	= testPoints[pointID];
										distance		= Math.Sqrt(Math.Pow(testPointLoc.X - probeLoc[3].X, 2) + Math.Pow(testPointLoc.Y - probeLoc[3].Y, 2));
						
										if(probeOut[3] && distance < 9)
										{
											LuaWriteDebug(pointID, debugRegisterWriting+1, debugBuffer);
										}
									}
									
									debugRegisterWriting = -1;
								}
							}
						}
					}
						
					break;
				}
			}
		}

		private void Events_Tick(object sender, TickEventArgs e)
		{
			// Update runs on every tick whatever gameState is, so the script and timers keep
			// running behind the menu. Draw only renders in the Game state.
			Update(e.SecondsElapsed);
			Draw();
		}

		/// <summary>
		/// A window close and Escape both end up here. The application exits only from MissionOver
		/// or through the menu's exit region.
		/// </summary>
		private void Events_Quit(object sender, QuitEventArgs e)
		{
			switch(gameState)
			{
				case GameState.MissionOver:
				{
					ReturnToLevelSelect();
					break;
				}
					
				case GameState.Game:
				{
					if(debugRegisterWriting == -1)
					{
						ShowMenu();
					}
					else
					{
						debugRegisterWriting = -1;
					}
					break;
				}
					
				case GameState.Menu:
				{
					gameState = GameState.Game;
					break;
				}
			}
		}

		private void ReturnToLevelSelect()
		{
			// Stops the loop started by Events.Run, which makes Run and then Main return.
			Events.QuitApplication();
		}

		private void Update(float timeDelta)
		{
			// The script updates first, so the grounding, timers and serial release below act on
			// the state it leaves for this tick.
			LuaUpdate(timeDelta);
			
			//
			// Serial in/out LEDs
			//
			for (int i = 0; i < serialVoltage.Length; i++)
			{
				if(serialVoltage[i] > 0.0f)	serialVoltage[i]	-= timeDelta;
				if(serialVoltage[i] < 0.0f)	serialVoltage[i]	 = 0.0f;
			}

			if(serialInLED  != -1.0f) { serialInLED  -= timeDelta;	if(serialInLED  < 0.0f) { serialInLED  = -1.0f; } }
			if(serialOutLED != -1.0f) { serialOutLED -= timeDelta;	if(serialOutLED < 0.0f) { serialOutLED = -1.0f; } }

			//
			// Grounding
			//
			foreach(int pointID in testPoints.Keys)
			{
				Point	testPointLoc;
				PinState	pinState;
				
				testPointLoc	= testPoints[pointID];
				pinState		= PinState.Floating;
				// A later probe overrides an earlier one on the same point. For example, probe 0
				// set Low and probe 2 set High on one point give High. Every test point is sent a
				// state every frame, Floating when nothing drives it.
				for(int p = 0; p < 3; p++)
				{
					double	distance	= Math.Sqrt(Math.Pow(testPointLoc.X - probeLoc[p].X, 2) + Math.Pow(testPointLoc.Y - probeLoc[p].Y, 2));
					
					if(probeOut[p] && distance < 9 && pulseStates[p] != PinState.Floating)
					{
						pinState		= pulseStates[p];
					}
				}

				LuaSetPulse(pointID, pinState);
			}
			
			//
			// Tick timers
			//
			List<String>	timerKeys	= new List<String>();
			timerKeys.AddRange(timerRemaining.Keys);
			
			foreach(string timerName in timerKeys)
			{
				// A callback earlier in this tick may have cancelled this timer.
				if(!timerRemaining.ContainsKey(timerName)) continue;
				timerRemaining[timerName]	-= timeDelta;
				if(timerRemaining[timerName] <= 0)
				{
					// The timer is re-armed or removed before the callback runs, so the callback
					// can cancel or replace it. A repeating timer restarts at its full duration
					// and drops any overshoot: a 1.0 s timer at -0.02 restarts at 1.0.
					if(timerRepeating[timerName])
						 LuaSetTimer(timerName, timerResetValue[timerName], true);
					else LuaSetTimer(timerName, 0,					    false);
					
					LuaTimerCallback(timerName);
				}
			}
			
			//
			// Serial string buffer timer
			//
			if(serialPreBuffer.Length > 0)
			{
				serialPreBufferCount	-= timeDelta;
				if(serialPreBufferCount < 0.0f)
				{
					serialBuffer		+= serialPreBuffer[0];
					if(serialBuffer.Length >= 64) serialBuffer = serialBuffer.Substring(16);
					serialInLED			 = 0.3f;
					
					serialPreBuffer		 = serialPreBuffer.Substring(1);
					if(serialPreBuffer.Length > 0)
					{
						serialPreBufferCount	= 0.03f;
					}
					else
					{
						serialPreBufferCount	= 0.0f;
					}
				}
			}
		}
		
		/// <summary>
		/// The menu is drawn once, straight to the screen. Draw ignores the Menu state, so the
		/// image stays until the state changes. Requires a loaded level for its objective text.
		/// </summary>
		private void ShowMenu()
		{
			gameState = GameState.Menu;
			texScreen.Blit(ResourceDatabase.GetImage("menu"));
			DrawMultilineText(texScreen, openedLevel.Objective, new Point(428, 139), 17, 6);
			texScreen.Update();
		}
		
		/// <summary>
		/// Cuts the text into fixed chunks of numCols characters with no word breaks, one row every
		/// 19 px, and drops anything past numRows rows. With 16 columns, a 40-character text gives
		/// rows of 16, 16 and 8 characters; null is treated as empty text.
		/// </summary>
		public void DrawMultilineText(Surface surface, string text, Point loc, int numCols, int numRows)
		{
			string remainingText = text == null ? "" : text;
			
			for (int i = 0; i < numRows; i++)
			{
				// Last row?
				if(remainingText.Length < numCols)
				{
					Surface	texText = ResourceDatabase.GetFont("ProggyTinySZ:16").Render(remainingText, Color.Black, Color.White, false);
					texText = texText.CreateScaleDoubleSurface();
					texText.Transparent			= true;
					texText.TransparentColor	= Color.White;
					texScreen.Blit(texText, new Point(loc.X, loc.Y+(19*i)));
					return;
				}
				else
				{
					Surface	texText = ResourceDatabase.GetFont("ProggyTinySZ:16").Render(remainingText.Substring(0, numCols), Color.Black, Color.White, false);
					texText = texText.CreateScaleDoubleSurface();
					texText.Transparent			= true;
					texText.TransparentColor	= Color.White;
					texScreen.Blit(texText, new Point(loc.X, loc.Y+(19*i)));
					remainingText				= remainingText.Substring(numCols);
				}
			}
		}

		/// <summary>
		/// Redraws the whole frame only in the Game state. The menu and result screens are painted
		/// once by the methods that switch to those states.
		/// </summary>
		private void Draw()
		{
			switch(gameState)
			{
				case GameState.Game:
				{
					texScreen.Fill(Color.White);
					
					//
					// Mission texturing
					//
					
					if(openedLevel != null)
					{
						openedLevel.Draw(texScreen, null, highlightClickRegions);
					}					
					
					// Action and options buttons
					texScreen.Blit(ResourceDatabase.GetImage("show-actions"), new Point(2, 2));
					texScreen.Blit(ResourceDatabase.GetImage("show-menu"), new Point(932, 2));
					
					if(luaConsoleShown == true)
					{
						// The console covers the lower panel, so the home probes, meter, LEDs and
						// datasheet are not drawn while it is shown. Out probes are still drawn
						// over it.
						texScreen.Blit(ResourceDatabase.GetImage("console"), new Point(0, 590));
						
						Font	consoleFont = ResourceDatabase.GetFont("ProggySquareSZ:16");
						for(int i = 0; i < luaConsoleText.Length; i++)
						{
							Surface	texString = consoleFont.Render(luaConsoleText[luaConsoleText.Length-i-1], Color.FromArgb(25, 25, 25));
							texScreen.Blit(texString, new Point(51, 605+(12*i)));
						}
					}
					else
					{
						//
						// Probes
						//
						for(int i = 0; i < 5; i++)
						{
							if(probeOut[i] == false)
							{
								texScreen.Blit(ResourceDatabase.GetImage("probe-" + i), probeHome[i]);
							}
						}
						
						//
						// Multimeter
						//
						texScreen.Blit(ResourceDatabase.GetImage("multimeter"), new Point(0, 606));
		
						foreach(int pointID in testPoints.Keys)
						{
							Point	testPointLoc;
							
							testPointLoc	= testPoints[pointID];
							for(int p = 0; p < 3; p++)
							{
								double	distance		= Math.Sqrt(Math.Pow(testPointLoc.X - probeLoc[p].X, 2) + Math.Pow(testPointLoc.Y - probeLoc[p].Y, 2));
								
								if(probeOut[p] && distance < 9)
								{
									float	meterVoltage	= LuaReadVoltage(pointID);
									
									// The script's voltage is overridden first by recent serial
									// traffic (2.5 V), then by the probe's own pulse state (5 V or
									// 0 V). Values of 10 or more are shown without decimals, for
									// example "12 V" rather than "12.0 V".
									if(serialVoltage[pointID] > 0.0f) meterVoltage = 2.5f;
									if(pulseStates[p] == PinState.High)	meterVoltage = 5.0f;
									if(pulseStates[p] == PinState.Low)	meterVoltage = 0.0f;
									
									string	temp	= String.Format("{0:0.0} V", meterVoltage);
									if(meterVoltage >= 10) temp = String.Format("{0:0} V", meterVoltage);
									
									Surface	texString = ResourceDatabase.GetFont("ProggySquareSZ:16").Render(temp, Color.Black, Color.White, false);
									texString = texString.CreateScaleDoubleSurface();
									texString.Transparent			= true;
									texString.TransparentColor		= Color.White;
									texScreen.Blit(texString, new Point(38, 635+(44*p)));
								}
							}
		
						}
						
						//
						// Serial LEDs
						//
						if(serialInLED != -1)
						{
							texScreen.Blit(ResourceDatabase.GetImage("led-y"), new Point(770, 698));
						}
		
						if(serialOutLED != -1)
						{
							texScreen.Blit(ResourceDatabase.GetImage("led-y"), new Point(770, 734));
						}
		
						//
						// Probe 4 info display
						//
						foreach(int pointID in testPoints.Keys)
						{
							Point	testPointLoc;
							
							testPointLoc	= testPoints[pointID];
							double	distance		= Math.Sqrt(Math.Pow(testPointLoc.X - probeLoc[3].X, 2) + Math.Pow(testPointLoc.Y - probeLoc[3].Y, 2));
							
							if(probeOut[3] && distance < 9)
							{
								int		textY = 640;
								
								List<Register>	regs = LuaReadDebug(pointID);
								if(regs != null)
								{
									foreach(Register reg in regs)
									{
										string	temp = reg.ToString();
										// The row being edited shows its first 10 characters, then
										// " 0x", the digits typed so far and an underscore as a
										// cursor.
										if(debugRegisterWriting != -1 && regs[debugRegisterWriting] == reg)
										{
											temp = temp.Substring(0, 10) + " 0x" + debugBuffer + "_";
										}
										
										Surface	texString = ResourceDatabase.GetFont("ProggyTinySZ:16").Render(temp, Color.Black, Color.White, false);
										texString = texString.CreateScaleDoubleSurface();
										texString.Transparent		= true;
										texString.TransparentColor	= Color.White;
										texScreen.Blit(texString, new Point(257, textY));
										
										textY += 19;
									}
								}
							}
						}
						
						//
						// Serial text display
						//
						DrawMultilineText(texScreen, serialBuffer, new Point(542, 640), 16, 4);
		
						//
						// Serial clear button grey area
						//
						if(serialClearButtonDown == true)
						{
							texScreen.Blit(ResourceDatabase.GetImage("clear-b"), new Point(756, 632));
						}
						
						//
						// Multimeter probe colors
						//
						for(int p = 0; p < 3; p++)
						{
							if(pulseStates[p] == PinState.Low)
							{
								texScreen.Blit(ResourceDatabase.GetImage("btn-0v"), new Point(130, 630+(44*p)));
							}
		
							if(pulseStates[p] == PinState.High)
							{
								texScreen.Blit(ResourceDatabase.GetImage("btn-5v"), new Point(182, 630+(44*p)));
							}
						}
					
						//
						// Datasheet
						//
						texScreen.Blit(texDatasheet, new Point(836, 634));
					}
					
					//
					// Draw probes sorted from top to bottom, so they appear to intermix
					//
					List<Int32>		sortedPY	= new List<Int32>();
					
					for(int i = 0; i < 5; i++)
					{
						if(probeOut[i]) sortedPY.Add(probeLoc[i].Y);
					}
					sortedPY.Sort();
					
					for(int i = 0; i < sortedPY.Count; i++)
					{
						for(int p = 0; p < 5; p++)
						{
							if(probeOut[p] && probeLoc[p].Y == sortedPY[i])
							{
								texScreen.Blit(ResourceDatabase.GetImage("probe-out-" + p), new Point(probeLoc[p].X-2, probeLoc[p].Y-47));
							}
						}
					}
					
					texScreen.Update();
				
					break;
				}
			}
		}

		//
		// Lua API functions
		//
		
		public float LuaReadVoltage(int pointId)
		{
			// Lua numbers arrive as double and are narrowed to float. A script error or a missing
			// handler is reported to the console and gives 0 V.
			object[]	funcArgs;
			object[]	returnVals;
			
			funcArgs	 = new object[1] {pointId};
			
			try
			{
				returnVals	 = luaFuncReadVoltage.Call(funcArgs);
				return (float)(double)returnVals[0];
			}
			catch(LuaException e)
			{
				LuaPrint(e.Message);
			}
			catch(NullReferenceException)
			{
				LuaPrint("ERROR: Error calling LEVEL_ReadVoltage().");
			}
			
			return 0.0f;
		}

		public void LuaSetPulse(int pointId, PinState pulseState)
		{
			if(keepCallingSetPulse == false) return;
			
			object[]	funcArgs;
			
			// The state is passed as its enum integer, for scripts to compare against the
			// PULSESTATE_ globals defined in PlayLevel.
			funcArgs = new object[2] {pointId, (int)pulseState};
			try
			{
				luaFuncSetPulse.Call(funcArgs);
			}
			catch(LuaException e)
			{
				LuaPrint(e.Message);
			}
			catch(NullReferenceException)
			{
				LuaPrint("ERROR: Error calling LEVEL_SetPulse().");
				keepCallingSetPulse = false;
			}
		}

		/// <summary>
		/// Expects a table of register tables with "access" (a number), "name" and "value" fields.
		/// Missing fields default to Read, an empty name and "00000000". A return value that is not
		/// a table gives null. This is called every frame from Draw while probe 3 touches a point,
		/// and again on register clicks.
		/// </summary>
		public List<Register> LuaReadDebug(int pointId)
		{
			object[]	funcArgs;
			object[]	returnVals;
			
			try
			{
				funcArgs					 = new object[1] {pointId};
				returnVals					 = luaFuncReadDebug.Call(funcArgs);
				LuaTable		regListLuaTable	 = returnVals[0] as LuaTable;
				
				if(regListLuaTable == null) return null;
				
				ListDictionary	regListTable	 = luaVM.GetTableDict(regListLuaTable);
				List<Register>	regList			 = new List<Register>();
				
				foreach(object regObject in regListTable.Values)
				{
					ListDictionary	regTable	 = luaVM.GetTableDict(regObject as LuaTable);

					RegAccess	access		= RegAccess.Read;
					string		name		= "";
					string		value		= "00000000";
					
					foreach(DictionaryEntry de in regTable)
					{
						switch((string)de.Key)
						{
							case "access":
							{
								// Lua numbers arrive boxed as double, hence the double unbox
								// before the int and enum casts; the REGACCESS_ globals supply the
								// values.
								access = (RegAccess)(int)(double)de.Value;
								break;
							}
							
							case "name":
							{
								name = (string)de.Value;
								break;
							}
	
							case "value":
							{
								value = (string)de.Value;
								break;
							}
						}
					}
					
					Register reg = new Register(access, name, value);
					regList.Add(reg);
				}
				
				GC.Collect();
				GC.WaitForPendingFinalizers();

				return regList;
			}
			catch(LuaException e)
			{
				LuaPrint(e.Message);
			}
			catch(NullReferenceException)
			{
				LuaPrint("ERROR: Error calling LEVEL_ReadDebug().");
			}
			
			return null;
		}

		/// <summary>
		/// registerIndex is one-based as passed from the keyboard handler. Errors are reported, but
		/// the handler keeps being called, unlike Update and SetPulse.
		/// </summary>
		public void LuaWriteDebug(int pointId, int registerIndex, string registerValue)
		{
			try
			{
				object[]	funcArgs;
				
				funcArgs = new object[3] {pointId, registerIndex, registerValue};
				luaFuncWriteDebug.Call(funcArgs);
			}
			catch(LuaException e)
			{
				LuaPrint(e.Message);
			}
			catch(NullReferenceException)
			{
				LuaPrint("ERROR: Error calling LEVEL_WriteDebug().");
			}
		}
		
		public void LuaWriteSerial(int pointId, string serialData)
		{
			try
			{
				object[]	funcArgs;
				
				funcArgs = new object[2] {pointId, serialData};
				luaFuncWriteSerial.Call(funcArgs);
			}
			catch(LuaException e)
			{
				LuaPrint(e.Message);
			}
			catch(NullReferenceException)
			{
				LuaPrint("ERROR: Error calling LEVEL_WriteSerial().");
			}
		}
		
		public void LuaUpdate(float timeDelta)
		{
			if(keepCallingUpdate == false) return;
			
			try
			{
				object[]	funcArgs;
				
				// timeDelta is in seconds, the same value the C# side uses for its own timers this
				// tick.
				funcArgs = new object[1] {timeDelta};
				luaFuncUpdate.Call(funcArgs);

				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch(LuaException e)
			{
				LuaPrint(e.Message);
			}
			catch(NullReferenceException)
			{
				LuaPrint("ERROR: Error calling LEVEL_Update().");
				keepCallingUpdate = false;
			}
		}

		public void LuaWidgetEvent(string widgetName, string eventName)
		{
			try
			{
				object[]	funcArgs;
				
				funcArgs = new object[2] {widgetName, eventName};
				luaFuncWidgetEvent.Call(funcArgs);
			}
			catch(LuaException e)
			{
				LuaPrint(e.Message);
			}
			catch(NullReferenceException)
			{
				LuaPrint("ERROR: Error calling LEVEL_WidgetEvent().");
			}
		}
		
		/// <summary>
		/// Also registered as Lua's print. The message is cut to start at "script.lua", so a long
		/// path before "script.lua:12: ..." is dropped. Printing always shows the console, which
		/// hides the meter panel until it is dismissed.
		/// </summary>
		public void LuaPrint(string message)
		{
			int slp = message.IndexOf("script.lua");
			if(slp != -1) message = message.Substring(slp);
			
			for(int i = luaConsoleText.Length-2; i >= 0; i--)
			{
				luaConsoleText[i+1] = luaConsoleText[i];
			}
			
			luaConsoleText[0]	= message;
			luaConsoleShown		= true;
		}
		
		/// <summary>
		/// Linear scan of the level's widget list that returns the first widget with this exact
		/// name.
		/// </summary>
		public Widget GetWidgetByName(string widgetName)
		{
			if (openedLevel != null)
			{
				foreach (Widget widget in openedLevel.WidgetList)
				{
					if (widgetName == widget.Name) return widget;
				}
			}

			return null;
		}

		/// <summary>
		/// The widget kind is chosen by a substring of its type name, and the property name is
		/// compared case-insensitively. The value is cast directly, so the script must pass a
		/// boolean for "enabled" and a string for "value". On an ExternalImage, "enabled" maps to
		/// visibility.
		/// </summary>
		public void LuaWidgetSet(string widgetName, string propertyName, object propertyValue)
		{
			Widget	targetWidget	= GetWidgetByName(widgetName);

			if(targetWidget == null)
			{
				LuaPrint("ERROR: Widget \"" + widgetName + "\" not found.");
				return;
			}
			
			if(targetWidget.GetType().ToString().Contains("DiscreteLED") && propertyName.ToLower() == "enabled")
			{
				Widgets.DiscreteLED	diodeWidget	= targetWidget as Widgets.DiscreteLED;
				diodeWidget.PropEnabled = (bool)propertyValue;
				return;
			}

			if(targetWidget.GetType().ToString().Contains("ExternalImage") && propertyName.ToLower() == "enabled")
			{
				Widgets.ExternalImage	imageWidget	= targetWidget as Widgets.ExternalImage;
				imageWidget.PropVisible = (bool)propertyValue;
				return;
			}

			if(targetWidget.GetType().ToString().Contains("LCDDisplay") && propertyName.ToLower() == "value")
			{
				Widgets.LCDDisplay lcdWidget = targetWidget as Widgets.LCDDisplay;
				lcdWidget.PropValue = (string)propertyValue;
				return;
			}

			
			if(targetWidget.GetType().ToString().Contains("LEDDisplay") && propertyName.ToLower() == "value")
			{
				Widgets.LEDDisplay ledWidget = targetWidget as Widgets.LEDDisplay;
				ledWidget.PropValue = (string)propertyValue;
				return;
			}
			
			LuaPrint("ERROR: Property \"" + propertyName + "\" not found for widget \"" + widgetName + "\".");
		}

		/// <summary>
		/// Uses the same lookup as LuaWidgetSet, with Switch "value" as an extra read-only case.
		/// Unknown widgets or properties are reported and return null, which the script sees as
		/// nil.
		/// </summary>
		public object LuaWidgetGet(string widgetName, string propertyName)
		{
			Widget	targetWidget	= GetWidgetByName(widgetName);

			if(targetWidget == null)
			{
				LuaPrint("ERROR: Widget \"" + widgetName + "\" not found.");
				return null;
			}
			
			if(targetWidget.GetType().ToString().Contains("DiscreteLED") && propertyName.ToLower() == "enabled")
			{
				Widgets.DiscreteLED	diodeWidget	= targetWidget as Widgets.DiscreteLED;
				return diodeWidget.PropEnabled;
			}

			if(targetWidget.GetType().ToString().Contains("ExternalImage") && propertyName.ToLower() == "enabled")
			{
				Widgets.ExternalImage	imageWidget	= targetWidget as Widgets.ExternalImage;
				return imageWidget.PropVisible;
			}
			
			if(targetWidget.GetType().ToString().Contains("LCDDisplay") && propertyName.ToLower() == "value")
			{
				Widgets.LCDDisplay lcdWidget = targetWidget as Widgets.LCDDisplay;
				return lcdWidget.PropValue;
			}

			
			if(targetWidget.GetType().ToString().Contains("LEDDisplay") && propertyName.ToLower() == "value")
			{
				Widgets.LEDDisplay ledWidget = targetWidget as Widgets.LEDDisplay;
				return ledWidget.PropValue;
			}			

			if(targetWidget.GetType().ToString().Contains("Switch") && propertyName.ToLower() == "value")
			{
				Widgets.Switch switchWidget = targetWidget as Widgets.Switch;
				return switchWidget.PropValue;
			}			
			
			LuaPrint("ERROR: Property \"" + propertyName + "\" not found for widget \"" + widgetName + "\".");
			return null;
		}

		/// <summary>
		/// Paints the result screen once. The MissionOver state keeps Draw from painting over it,
		/// and the next click, key or close request exits.
		/// </summary>
		public void LuaLevelWin()
		{
			gameState = GameState.MissionOver;
			texScreen.Blit(ResourceDatabase.GetImage("menu"));
			texScreen.Blit(ResourceDatabase.GetImage("menu-success"), new Point(416, 88));
			texScreen.Update();
		}
		
		public void LuaLevelLose()
		{
			gameState = GameState.MissionOver;
			texScreen.Blit(ResourceDatabase.GetImage("menu"));
			texScreen.Blit(ResourceDatabase.GetImage("menu-failure"), new Point(416, 88));
			texScreen.Update();
		}

		/// <summary>
		/// A duration of exactly 0 cancels the timer and does nothing if it is absent. Any other
		/// duration arms or replaces it, and a negative duration fires on the next tick. For
		/// example, a 0.5 s repeating timer fires about every half second until cancelled.
		/// </summary>
		public void LuaSetTimer(string timerName, double timerDuration, bool timerRepeats)
		{
			if(timerDuration == 0.0)
			{
				if(timerRemaining.ContainsKey(timerName))
				{
					timerRemaining.Remove(timerName);
					timerRepeating.Remove(timerName);
					timerResetValue.Remove(timerName);
				}
			}
			else
			{
				timerRemaining[timerName]	= timerDuration;
				timerResetValue[timerName]	= timerDuration;
				timerRepeating[timerName]	= timerRepeats;
			}
		}
		
		/// <summary>
		/// Names starting with an underscore are built-in sounds. Other names are files in the
		/// level directory and are skipped without a message if missing; an empty name is ignored.
		/// </summary>
		public void LuaPlaySound(string soundName)
		{
			if(soundName.Length == 0) return;
			if(soundName[0] == '_')
			{
				ResourceDatabase.GetSound(soundName).Play();
			}
			else
			{
				string soundPath = workingDir + Path.DirectorySeparatorChar + soundName;
				if(File.Exists(soundPath)) ResourceDatabase.GetSound(soundPath).Play();
			}
		}

		public void LuaTimerCallback(string timerName)
		{
			try
			{
				object[]	funcArgs;
				
				funcArgs = new object[1] {timerName};
				luaFuncTimerCallback.Call(funcArgs);
			}
			catch(LuaException e)
			{
				LuaPrint(e.Message);
			}
			catch(NullReferenceException)
			{
				LuaPrint("ERROR: Error calling LEVEL_TimerCallback().");
			}
		}

		/// <summary>
		/// The traffic mark is set even when probe 4 is elsewhere, so multimeter probes on that
		/// point read 2.5 V. The text is queued only when probe 4 touches that point. Pacing starts
		/// only when idle, so new text joins the existing queue.
		/// </summary>
		public void LuaDataOutput(int pointId, string serialData)
		{
			if(testPoints.ContainsKey(pointId) == false)
			{
				LuaPrint("ERROR: Test point with ID " + pointId + " not found in level.");
				return;
			}
			
			Point	testPointLoc;
			double	distanceOut;
			
			testPointLoc	= testPoints[pointId];
			distanceOut		= Math.Sqrt(Math.Pow(testPointLoc.X - probeLoc[4].X, 2) + Math.Pow(testPointLoc.Y - probeLoc[4].Y, 2));
			serialVoltage[pointId]	= 0.1f;
			
			if(probeOut[4] && distanceOut < 9)
			{
				serialPreBuffer		+= serialData;
				if(serialPreBufferCount == 0.0f)
				{
					serialPreBufferCount	= 0.03f;
				}
			}
		}

		/// <summary>
		/// An empty name restores the placeholder silently, and "unknown" shows the built-in
		/// unknown sheet. Any other name is loaded from the level directory on every call. A
		/// missing file is reported and leaves the current sheet and datasheetFound unchanged.
		/// </summary>
		public void LuaShowDatasheet(string datasheetImageFilename)
		{
			if(datasheetImageFilename == "")
			{
				texDatasheet = ResourceDatabase.GetImage("sheet_none");
				return;
			}
			if(datasheetImageFilename == "unknown")
			{
				ResourceDatabase.GetSound("_beep").Play();
				texDatasheet		= ResourceDatabase.GetImage("sheet_unknown");
				datasheetFound		= true;
				return;
			}

			ResourceDatabase.GetSound("_beep").Play();
			string sheetFilename = workingDir + Path.DirectorySeparatorChar + datasheetImageFilename;
			if(File.Exists(sheetFilename) == false)
			{
				LuaPrint("ERROR: Image \"" + datasheetImageFilename + "\" not found in level directory.");
				return;
			}
			texDatasheet		= new Surface(sheetFilename);
			datasheetFound		= true;
		}
		
		private bool PlayLevel(string pathToLevel)
		{
			// The steps run in order: reset resources, open the level, index the widgets and test
			// points, require script.lua, build the Lua state, and run the script last. That way
			// the script's top-level code can already use the API_ functions against a loaded
			// level.
			ResourceDatabase.ResetDatabase();
			workingDir			= Path.GetDirectoryName(pathToLevel);
			
			openedLevel			= new Level();
			openedLevel.WidgetEvent += new EventHandler<Widget.WidgetEventArgs>(openedLevel_WidgetEvent);
			if(openedLevel.Open(pathToLevel) == false)
			{
				MessageBox.Show("Failed loading level \"" + pathToLevel + "\".", "Ruckingenur Player", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			
			widgetList			= new Dictionary<string, Widget>();
			testPoints			= new Dictionary<int, Point>();
			
			foreach(Widget widget in openedLevel.WidgetList)
			{
				widgetList[widget.Name] = widget;
				
				if(widget.GetType().ToString().Contains("TestPoint"))
				{
					Widgets.TestPoint	testPoint = widget as Widgets.TestPoint;
					// The stored centre is the widget position plus 11 on each axis; all probe
					// distances are measured from it.
					testPoints[testPoint.ID] = new Point(testPoint.X+11, testPoint.Y+11);
				}
			}
			
			string scriptPath = workingDir + Path.DirectorySeparatorChar + "script.lua";
			if(File.Exists(scriptPath) == false)
			{
				MessageBox.Show("Unable to locate \"script.lua\" in level directory.", "Ruckingenur Player", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			try
			{
				luaVM = new Lua();
				
				// Methods are looked up by name on this class, so their C# parameter types set
				// what the script must pass to each API_ function.
				luaVM.RegisterFunction("print",					this, GetType().GetMethod("LuaPrint"));
				luaVM.RegisterFunction("API_WidgetGet",			this, GetType().GetMethod("LuaWidgetGet"));
				luaVM.RegisterFunction("API_WidgetSet",			this, GetType().GetMethod("LuaWidgetSet"));
				luaVM.RegisterFunction("API_LevelWin",			this, GetType().GetMethod("LuaLevelWin"));
				luaVM.RegisterFunction("API_LevelLose",			this, GetType().GetMethod("LuaLevelLose"));
				luaVM.RegisterFunction("API_EmitSerial",		this, GetType().GetMethod("LuaDataOutput"));
				luaVM.RegisterFunction("API_ShowDatasheet",		this, GetType().GetMethod("LuaShowDatasheet"));
				luaVM.RegisterFunction("API_SetTimer",			this, GetType().GetMethod("LuaSetTimer"));
				luaVM.RegisterFunction("API_PlaySound",			this, GetType().GetMethod("LuaPlaySound"));

				luaVM.DoString("PULSESTATE_NONE = 0");
				luaVM.DoString("PULSESTATE_LOW = 1");
				luaVM.DoString("PULSESTATE_HIGH = 2");
				
				luaVM.DoString("REGACCESS_READ = 0");
				luaVM.DoString("REGACCESS_WRITE = 1");
				luaVM.DoString("REGACCESS_READWRITE = 2");
				
				// Level scripts only get the game API and the pure Lua libraries
				luaVM.DoString("io = nil");
				luaVM.DoString("os = { time = os.time, clock = os.clock, date = os.date, difftime = os.difftime }");
				luaVM.DoString("debug = nil");
				luaVM.DoString("luanet = nil load_assembly = nil import_type = nil make_object = nil free_object = nil get_method_bysig = nil get_constructor_bysig = nil");
				luaVM.DoString("if package then package.loadlib = nil package.cpath = '' end");
				
				// If loading the script raises a LuaException, it is reported, and the level still
				// starts with any handlers not yet fetched left null.
				luaVM.DoFile(scriptPath);
				
				luaFuncReadVoltage		= luaVM.GetFunction("LEVEL_ReadVoltage");
				luaFuncSetPulse			= luaVM.GetFunction("LEVEL_SetPulse");
				luaFuncReadDebug 		= luaVM.GetFunction("LEVEL_ReadDebug");
				luaFuncWriteDebug		= luaVM.GetFunction("LEVEL_WriteDebug");
				luaFuncWriteSerial		= luaVM.GetFunction("LEVEL_WriteSerial");
				luaFuncUpdate			= luaVM.GetFunction("LEVEL_Update");
				luaFuncWidgetEvent		= luaVM.GetFunction("LEVEL_WidgetEvent");
				luaFuncTimerCallback	= luaVM.GetFunction("LEVEL_TimerCallback");
			}
			catch(LuaException e)
			{
				LuaPrint(e.Message);
			}

			// Reached after any LuaException in loading, so play begins even when the script
			// failed.
			gameState = GameState.Game;
			return true;
		}
		
		private void openedLevel_WidgetEvent(object sender, Widget.WidgetEventArgs e)
		{
			// Forwards each widget event to the script's LEVEL_WidgetEvent as a widget name and an
			// event name.
			LuaWidgetEvent(e.Name, e.Event);
		}
	}
}
