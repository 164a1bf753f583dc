#region

using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

#endregion

namespace GameEngine.Input {
	/// <summary>
	/// Polls the mouse once per Update and sorts the five buttons into pressed, held and released
	/// lists. The pointer is pinned to where it was at Initialize, so movement is reported as an
	/// offset from that spot.
	/// </summary>
	public class HFMouse : HFInputDevice {
		#region Events

		/// <summary>
		///   The event that is called when a mouse button is pressed.
		/// </summary>
		public event HFMouseClickHandler OnClick;

		/// <summary>
		///   The event that is called when a mouse button is held.
		/// </summary>
		public event HFMouseHeldHandler OnMouseHeld;

		/// <summary>
		///   The event that is called when a mouse button is released.
		/// </summary>
		public event HFMouseReleaseHandler OnRelease;

		/// <summary>
		///   The event that is called when the mouse moves.
		/// </summary>
		public event HFMouseMoveHandler OnMove;

		/// <summary>
		///   The event that is called when the scrollwheel scrolls.
		/// </summary>
		public event HFMouseScrollHandler OnScroll;

		#endregion

		#region Properties

		protected MouseState mouseState;
			// The mouse state of the current GameTime, initialized at the end of the constructor.

		/// <summary>
		///   The state the mouse polled this frame.
		/// </summary>
		public MouseState MouseState {
			get { return mouseState; }
		}

		protected Point initialMousePosition; // The initial position of the mouse
		/// <summary>
		/// Kept between frames so the wheel's running total can be turned into a per-frame change.
		/// </summary>
		protected int lastScrollPosition; // The last recorded scroll wheel value
		protected Collection<HFPressedState> buttonStates;
			// A collection of the button states of the 5 possible buttons of the mouse.
		protected Collection<HFPressedState> pressedStates;
			// A collection of the pressed states of all of the 5 possible buttons of the mouse.

		protected Collection<HFMouseButton> pressed; // the currently pressed buttons of the mouse
		protected Collection<HFMouseButton> held; // the currently held buttons of the mouse
		protected Collection<HFMouseButton> released; // the currently released buttons of the mouse

		#endregion

		#region Methods

		internal override void Initialize() {
			mouseState = Mouse.GetState();
			initialMousePosition = new Point(mouseState.X, mouseState.Y);
			lastScrollPosition = mouseState.ScrollWheelValue;

			// Add all 5 possible buttons to the ButtonState Collection and initialize them all to Idle.

			buttonStates = new Collection<HFPressedState>();
			// Each index is later cast to HFMouseButton, so slot order here must match that enum's
			// values.
			for (int i = 0; i < 5; i++) {
				buttonStates.Add(HFPressedState.Idle);
			}
		}

		internal override void Update(GameTime gameTime) {
			// Update the mouse values.
			mouseState = Mouse.GetState();
			int newScrollPosition = mouseState.ScrollWheelValue;
			// Old minus new, so a wheel value going from 120 to 240 gives a delta of -120.
			int scrollDelta = lastScrollPosition - newScrollPosition;
			lastScrollPosition = newScrollPosition;
			Point mousePosition = new Point(mouseState.X, mouseState.Y);
			// The pointer is put back after every read, so this offset is the movement since the
			// last frame. For example, a start of (400,300) and a read of (405,298) give (5,-2).
			Vector2 mouseDelta = new Vector2(mousePosition.X - initialMousePosition.X,
				mousePosition.Y - initialMousePosition.Y);

			// Reset the mouse to the initial position.
			Mouse.SetPosition(initialMousePosition.X, initialMousePosition.Y);

			// Initialize and update the 3 HFMouseButton collections.
			pressed = new Collection<HFMouseButton>();
			// These are new instances every frame, so a list passed to a handler earlier keeps its
			// contents and is never cleared.
			held = new Collection<HFMouseButton>();
			released = new Collection<HFMouseButton>();

			// Get the pressed states of all 5 of the mouse buttons, then update the button states collection and
			// add the buttons into the pressed, held and released collections, depending on their states.

			pressedStates = HFInputFunctions.MousePressedStateArray(mouseState);
			for (int i = 0; i < 5; i++) {
				// CheckPressedState merges this frame's raw state with the stored one, so
				// buttonStates must persist across frames and be built by Initialize first.
				buttonStates[i] = HFInputFunctions.CheckPressedState(pressedStates[i], buttonStates[i]);
			}

			for (int i = 0; i < 5; i++) {
				if (buttonStates[i] == HFPressedState.Pressed) {
					pressed.Add((HFMouseButton) i);
				} else if (buttonStates[i] == HFPressedState.Held) {
					held.Add((HFMouseButton) i);
				} else if (buttonStates[i] == HFPressedState.Released) {
					released.Add((HFMouseButton) i);
				}
			}

			// Fire the events that were subscribed to.

			if (scrollDelta != 0 && OnScroll != null) {
				// Events fire in a fixed order: scroll, move, click, held, released. Each one
				// fires only when it has something to report.
				OnScroll(scrollDelta, gameTime);
			}

			if (mouseDelta.Length() > 0 && OnMove != null) {
				OnMove(mouseDelta, gameTime);
			}

			if (pressed.Count > 0 && OnClick != null) {
				OnClick(mousePosition, pressed);
			}

			if (held.Count > 0 && OnMouseHeld != null) {
				OnMouseHeld(mousePosition, held);
			}

			if (released.Count > 0 && OnRelease != null) {
				OnRelease(mousePosition, released);
			}
		}

		#endregion
	}
}
