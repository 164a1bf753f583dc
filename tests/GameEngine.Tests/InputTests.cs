/*
 * Tests input end to end: each test sets Frames, schedules input commands for chosen frames with
 * Send or OnFrame, runs an Engine with a TestScreen, and checks what was logged. The keyboard
 * tests follow text into its numbers, letters, functions and characters groups. The mouse and
 * cursor tests check movement, buttons, pointer following and picking rays. The last test calls
 * the state functions directly, without running the engine.
 */
using System.Collections.ObjectModel;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameEngine.Cameras;
using GameEngine.Input;
using GameEngine.Sprites;
using Xunit;

namespace GameEngine.Tests
{
    public class InputTests
    {
        [Fact]
        public void TypedLettersReachTheScreenWithShiftAndCapsLockDecidingTheirCase()
        {
            Engine engine = new Engine();
            TestScreen screen = new TestScreen(engine);
            screen.Frames = 24;
            // The letter a pressed alone is lower case and logs a press, held while down, then a
            // release.
            screen.Send(2, "mousemove --window %1 10 10 keydown a");
            screen.Send(4, "keyup a");
            screen.Send(5, "keydown shift");
            screen.Send(7, "keydown b");
            // Shift turns b into B. Caps Lock, toggled here, makes c upper case with no shift, and
            // shift with Caps Lock on gives lower-case d; the last step toggles Caps Lock again.
            screen.Send(9, "keyup b keyup shift key Caps_Lock");
            screen.Send(10, "keydown c");
            screen.Send(11, "keyup c keydown shift");
            screen.Send(13, "keydown d");
            screen.Send(14, "keyup d keyup shift key Caps_Lock");
            TestScreen.Run(engine, screen);

            screen.AssertLogged("press letters:a", "held letters:a", "release letters:a", "held functions:<LEFTSHIFT>",
                "press letters:B", "held letters:B", "release letters:B", "press letters:C", "press letters:d");
        }

        [Fact]
        public void KeysGiveDigitsTheirShiftSymbolsAndFunctionKeysTheirNames()
        {
            Engine engine = new Engine();
            TestScreen screen = new TestScreen(engine);
            screen.Frames = 16;
            screen.Send(2, "mousemove --window %1 10 10 keydown 1 keydown KP_2 keydown F5 keydown Tab");
            screen.Send(4, "keyup 1 keyup KP_2 keyup F5 keyup Tab keydown shift");
            // With shift down, the digit 1 comes out as ! under characters, and Tab as
            // <SHIFT-TAB>.
            screen.Send(6, "keydown 1 keydown KP_2 keydown Tab keydown minus");
            screen.Send(8, "keyup 1 keyup KP_2 keyup Tab keyup minus keyup shift keydown bracketleft");
            screen.Send(10, "keyup bracketleft keydown bracketright");
            screen.Send(12, "keyup bracketright");
            TestScreen.Run(engine, screen);

            // Numpad digits ignore shift.
            screen.AssertLogged("press numbers:1", "press numbers:2", "press functions:<TAB>", "press functions:<F5>",
                "press numbers:2", "press functions:<SHIFT-TAB>", "press characters:!", "press characters:-",
                "press characters:[", "press characters:]");
        }

        [Fact]
        public void MouseReportsMovementFromItsStartAndButtonsInOrder()
        {
            Engine engine = new Engine();
            TestScreen screen = new TestScreen(engine);
            HFMouse mouse = new HFMouse();
            screen.AddInputDevice(mouse);
            mouse.OnMove += delegate(Vector2 movement, GameTime gameTime) { screen.Log.Add("move " + movement); };
            // Each handler logs only the first button of its step.
            mouse.OnClick += delegate(Point p, Collection<HFMouseButton> b) { screen.Log.Add("click " + b[0]); };
            mouse.OnMouseHeld += delegate(Point p, Collection<HFMouseButton> b) { screen.Log.Add("held " + b[0]); };
            mouse.OnRelease += delegate(Point p, Collection<HFMouseButton> b) { screen.Log.Add("release " + b[0]); };
            Point start = Point.Zero;
            Point afterMove = Point.Zero;
            screen.Frames = 14;
            screen.OnFrame = delegate(int frame)
            {
                if (frame == 2)
                {
                    // The start point is read from the device's state on frame 2, and the pointer
                    // is then moved 30 right and 20 down from it.
                    start = new Point(mouse.MouseState.X, mouse.MouseState.Y);
                    TestScreen.Xdo("mousemove --window %1 " + (start.X + 30) + " " + (start.Y + 20));
                }
                if (frame == 5)
                {
                    // This is read straight from XNA's Mouse and must equal the start, so by frame
                    // 5 the pointer is back where it began while one move of (30, 20) is reported.
                    afterMove = new Point(Mouse.GetState().X, Mouse.GetState().Y);
                    TestScreen.Xdo("mousedown 1");
                }
                if (frame == 9)
                {
                    TestScreen.Xdo("mouseup 1");
                }
            };
            TestScreen.Run(engine, screen);

            Assert.Equal(start, afterMove);
            // A press at frame 5 and a release at frame 9 yield click, held and release entries
            // for Left.
            screen.AssertLogged("move {X:30 Y:20}", "click Left", "held Left", "release Left");
            Assert.Single(screen.Log.FindAll(delegate(string s) { return s.StartsWith("move"); }));
        }

        [Fact]
        public void CursorFollowsThePointerAndCastsARayIntoTheScene()
        {
            Engine engine = new Engine();
            TestScreen screen = new TestScreen(engine);
            HFCursor cursor = new HFCursor();
            HFSprite arrow = new HFSprite("white");
            cursor.SetCursor(arrow);
            screen.AddSprite(arrow);
            screen.AddInputDevice(cursor);
            cursor.OnMove += delegate(Vector2 movement, GameTime gameTime) { screen.Log.Add("move " + movement); };
            HFMatrixCamera camera = null;
            Vector2 followed = Vector2.Zero;
            Ray ray = new Ray();
            screen.Frames = 10;
            screen.Send(2, "mousemove --window %1 200 150");
            // Going from (200, 150) to (210, 140) is a move of (10, -10), which the cursor reports
            // and its sprite follows by frame 6.
            screen.Send(4, "mousemove --window %1 210 140");
            // The point (400, 240) is the middle of an 800 by 480 view, so the ray runs along the
            // camera's line of sight.
            screen.Send(7, "mousemove --window %1 400 240");
            screen.OnFrame = delegate(int frame)
            {
                if (frame == 1)
                {
                    // The camera is made on the first frame because the graphics device and its
                    // viewport exist only once the engine is running.
                    camera = new HFMatrixCamera(engine.GraphicsDevice.Viewport);
                    CameraManager.AddCamera(camera, "cursor");
                }
                if (frame == 6)
                {
                    followed = arrow.Position;
                }
                if (frame == 9)
                {
                    ray = HFCursor.CalculateRay(engine.Graphics, camera.Projection, camera.View);
                }
            };
            TestScreen.Run(engine, screen);

            Assert.Equal(new Vector2(210, 140), followed);
            Assert.Contains("move {X:10 Y:-10}", screen.Log);
            // From the camera at (0, 0, 20), one unit out on the near plane, straight along its
            // view direction, +Z.
            Assert.Equal(21, ray.Position.Z, 2);
            Assert.Equal(1, ray.Direction.Z, 2);
            Assert.Equal(0, ray.Direction.Y, 2);
        }

        [Fact]
        public void PressedStatesStepThroughPressHeldReleaseAndIdle()
        {
            Assert.Equal(HFPressedState.Pressed, HFInputFunctions.CheckPressedState(HFPressedState.Pressed, HFPressedState.Idle));
            // A stored Released counts as up, so pressing again gives a fresh Pressed.
            Assert.Equal(HFPressedState.Pressed, HFInputFunctions.CheckPressedState(HFPressedState.Pressed, HFPressedState.Released));
            Assert.Equal(HFPressedState.Held, HFInputFunctions.CheckPressedState(HFPressedState.Pressed, HFPressedState.Pressed));
            Assert.Equal(HFPressedState.Held, HFInputFunctions.CheckPressedState(HFPressedState.Pressed, HFPressedState.Held));
            Assert.Equal(HFPressedState.Released, HFInputFunctions.CheckPressedState(HFPressedState.Idle, HFPressedState.Held));
            Assert.Equal(HFPressedState.Released, HFInputFunctions.CheckPressedState(HFPressedState.Idle, HFPressedState.Pressed));
            Assert.Equal(HFPressedState.Idle, HFInputFunctions.CheckPressedState(HFPressedState.Idle, HFPressedState.Released));
            Assert.Equal(HFPressedState.Idle, HFInputFunctions.CheckPressedState(HFPressedState.Idle, HFPressedState.Idle));

            // The arguments are x, y, wheel, then left, middle, right, XButton1 and XButton2, so
            // right and XButton2 are down, at slots 2 and 4 in HFMouseButton order.
            MouseState state = new MouseState(0, 0, 0, ButtonState.Released, ButtonState.Released,
                ButtonState.Pressed, ButtonState.Released, ButtonState.Pressed);
            Assert.Equal(new HFPressedState[] { HFPressedState.Idle, HFPressedState.Idle, HFPressedState.Pressed,
                HFPressedState.Idle, HFPressedState.Pressed }, HFInputFunctions.MousePressedStateArray(state));
        }
    }
}
