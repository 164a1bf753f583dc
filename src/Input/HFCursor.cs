#region

using System;
using System.Collections.ObjectModel;
using GameEngine.Sprites;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion

namespace GameEngine.Input {
	/// <summary>
	/// Leaves the pointer free and moves an optional sprite to it. Movement is reported against the
	/// previous frame's position rather than a fixed centre.
	/// </summary>
	public class HFCursor : HFMouse {
		#region Constructor

		public HFCursor() {}

		#endregion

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

		private HFSprite cursor; // The sprite that represents the cursor.
		private Vector2 lastMousePosition; // The last recorded mouse position.

		#endregion

		#region Methods

		internal override void Initialize() {
			// Seeded here so the first Update measures movement from the start position rather
			// than from (0,0).
			lastMousePosition.X = Mouse.GetState().X;
			lastMousePosition.Y = Mouse.GetState().Y;
			// Still needed because it creates buttonStates and seeds the scroll value that Update
			// relies on.
			base.Initialize();
		}

		public void SetCursor(HFSprite newCursor) {
			// Null is allowed; Update then skips moving the sprite.
			cursor = newCursor;
		}

		/// <summary>
		/// Builds a picking ray under the pointer by unprojecting it at viewport depth 0 (near
		/// plane) and 1 (far plane). The world matrix is identity, so the ray is in the space the
		/// view matrix maps from.
		/// </summary>
		public static Ray CalculateRay(GraphicsDeviceManager graphics, Matrix projectionMatrix, Matrix viewMatrix) {
			Vector3 nearPoint, farPoint;

			MouseState mouseState = Mouse.GetState();
			nearPoint = new Vector3(mouseState.X, Mouse.GetState().Y, 0);

			mouseState = Mouse.GetState();
			farPoint = new Vector3(mouseState.X, Mouse.GetState().Y, 1);

			Viewport viewport = graphics.GraphicsDevice.Viewport;
			Vector3 nearWorld = viewport.Unproject(nearPoint, projectionMatrix, viewMatrix, Matrix.Identity);
			Vector3 farWorld = graphics.GraphicsDevice.Viewport.Unproject(farPoint, projectionMatrix, viewMatrix,
				Matrix.Identity);
			Vector3 dir = farWorld - nearWorld;
			// Unit length, so a distance from Ray.Intersects is in world units.
			dir.Normalize();
			return new Ray(nearWorld, dir);
		}

		/// <summary>
		/// The base Update is not called, so only the events declared in this class are raised.
		/// Handlers added through an HFMouse-typed reference are not called.
		/// </summary>
		internal override void Update(GameTime gameTime) {
			mouseState = Mouse.GetState();
			int newScrollPosition = mouseState.ScrollWheelValue;
			// Same sign rule as HFMouse: a wheel value going from 120 to 240 reports -120.
			int scrollDelta = lastScrollPosition - newScrollPosition;
			lastScrollPosition = newScrollPosition;

			if (cursor != null) {
				cursor.Position = new Vector2(Mouse.GetState().X, Mouse.GetState().Y);
			}

			// Measured from last frame's position, so moving from (100,50) to (103,50) gives
			// (3,0).
			Vector2 mouseDelta = new Vector2(Mouse.GetState().X - lastMousePosition.X,
				Mouse.GetState().Y - lastMousePosition.Y);
			lastMousePosition.X = Mouse.GetState().X;
			lastMousePosition.Y = Mouse.GetState().Y;

			// Initialize and update the 3 HFMouseButton collections.
			pressed = new Collection<HFMouseButton>();
			held = new Collection<HFMouseButton>();
			released = new Collection<HFMouseButton>();

			// Get the pressed states of all 5 of the mouse buttons, then update the button states collection and
			// add the buttons into the pressed, held and released collections, depending on their states.

			pressedStates = HFInputFunctions.MousePressedStateArray(mouseState);
			for (int i = 0; i < 5; i++) {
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
				OnScroll(scrollDelta, gameTime);
			}

			if (mouseDelta.Length() > 0 && OnMove != null) {
				OnMove(mouseDelta, gameTime);
			}

			if (pressed.Count > 0 && OnClick != null) {
				OnClick(new Point(Mouse.GetState().X, Mouse.GetState().Y), pressed);
			}

			if (held.Count > 0 && OnMouseHeld != null) {
				OnMouseHeld(new Point(Mouse.GetState().X, Mouse.GetState().Y), held);
			}

			if (released.Count > 0 && OnRelease != null) {
				OnRelease(new Point(Mouse.GetState().X, Mouse.GetState().Y), released);
			}
		}

		#endregion
	}
}
