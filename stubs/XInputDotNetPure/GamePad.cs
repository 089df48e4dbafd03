/*
 * Stand-in for XInputDotNetPure (XInput gamepad wrapper): GamePad.GetState / SetVibration,
 * PlayerIndex, GamePadState and its parts. No pad hardware: GetState answers from the static table
 * GamePad.StandInStates (default: disconnected), which tests set, e.g.
 *   GamePad.StandInStates[(int)PlayerIndex.One] = new GamePadState(true, buttons, dpad, sticks, triggers);
 * SetVibration records the last motor values per player in GamePad.StandInVibration.
 */
namespace XInputDotNetPure
{
	public enum PlayerIndex { One = 0, Two = 1, Three = 2, Four = 3 }
	public enum ButtonState { Pressed = 0, Released = 1 }
	public enum GamePadDeadZone { Circular, IndependentAxes, None }

	public struct GamePadButtons
	{
		public ButtonState Start, Back, LeftStick, RightStick, LeftShoulder, RightShoulder, Guide, A, B, X, Y;
		public static GamePadButtons Released
		{
			get
			{
				var r = ButtonState.Released;
				return new GamePadButtons { Start = r, Back = r, LeftStick = r, RightStick = r, LeftShoulder = r, RightShoulder = r, Guide = r, A = r, B = r, X = r, Y = r };
			}
		}
	}

	public struct GamePadDPad
	{
		public ButtonState Up, Down, Left, Right;
		public GamePadDPad(ButtonState up, ButtonState down, ButtonState left, ButtonState right) { Up = up; Down = down; Left = left; Right = right; }
		public static GamePadDPad Released { get { var r = ButtonState.Released; return new GamePadDPad(r, r, r, r); } }
	}

	public struct GamePadThumbSticks
	{
		public struct StickValue
		{
			public float X, Y;
			public StickValue(float x, float y) { X = x; Y = y; }
		}
		public StickValue Left, Right;
		public GamePadThumbSticks(StickValue left, StickValue right) { Left = left; Right = right; }
	}

	public struct GamePadTriggers
	{
		public float Left, Right;
		public GamePadTriggers(float left, float right) { Left = left; Right = right; }
	}

	public struct GamePadState
	{
		public bool IsConnected { get; private set; }
		public uint PacketNumber { get; private set; }
		public GamePadButtons Buttons { get; private set; }
		public GamePadDPad DPad { get; private set; }
		public GamePadThumbSticks ThumbSticks { get; private set; }
		public GamePadTriggers Triggers { get; private set; }

		public GamePadState(bool isConnected, GamePadButtons buttons, GamePadDPad dPad, GamePadThumbSticks thumbSticks, GamePadTriggers triggers, uint packetNumber = 0)
		{
			IsConnected = isConnected;
			Buttons = buttons;
			DPad = dPad;
			ThumbSticks = thumbSticks;
			Triggers = triggers;
			PacketNumber = packetNumber;
		}

		public static GamePadState Disconnected
		{
			get { return new GamePadState(false, GamePadButtons.Released, GamePadDPad.Released, new GamePadThumbSticks(), new GamePadTriggers()); }
		}
	}

	public static class GamePad
	{
		// Stand-in hooks (tests only): the state per player index, and the last vibration per player (left, right motor).
		public static readonly GamePadState[] StandInStates = { GamePadState.Disconnected, GamePadState.Disconnected, GamePadState.Disconnected, GamePadState.Disconnected };
		public static readonly float[,] StandInVibration = new float[4, 2];

		/// <summary>
		/// Both overloads return the stored state unchanged. The real library applies a dead zone
		/// to the raw stick values: the chosen one in the two-argument overload, or its default in
		/// the one-argument overload.
		/// </summary>
		public static GamePadState GetState(PlayerIndex playerIndex) { return StandInStates[(int)playerIndex]; }
		public static GamePadState GetState(PlayerIndex playerIndex, GamePadDeadZone deadZone) { return StandInStates[(int)playerIndex]; }

		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
		{
			StandInVibration[(int)playerIndex, 0] = leftMotor;
			StandInVibration[(int)playerIndex, 1] = rightMotor;
		}

		public static void StandInReset()
		{
			for (int i = 0; i < 4; i++)
			{
				StandInStates[i] = GamePadState.Disconnected;
				StandInVibration[i, 0] = StandInVibration[i, 1] = 0f;
			}
		}
	}
}
