/*
 * Tests 2D screen objects: sprites, alignment offsets, text, text and grid menus, and buttons. The
 * drawing tests run a real Engine through TestScreen and read the 800x480 back buffer in OnDraw,
 * indexed as row * 800 + column, with CornflowerBlue as the background. The alignment and menu
 * tests call the objects directly. The button test drives a real mouse with xdotool commands
 * queued by frame number.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameEngine.Base2DObject;
using GameEngine.Input;
using GameEngine.Menu;
using GameEngine.Sprites;
using GameEngine.Text;
using Xunit;

namespace GameEngine.Tests
{
    public class ScreenObjectTests
    {
        [Fact]
        public void SpriteTakesItsTextureSizeAndDrawsScaledAtItsAlignment()
        {
            Engine engine = new Engine();
            TestScreen screen = new TestScreen(engine);
            HFSprite sprite = new HFSprite("white");
            sprite.Position = new Vector2(200, 200);
            sprite.Scale = new Vector2(4, 4);
            // Alignment 4 is the middle of the 3x3 grid, so the offset is minus half the scaled
            // size.
            sprite.Alignment = 4;
            screen.AddSprite(sprite);
            Color[] pixels = null;
            screen.OnDraw = delegate(GraphicsDevice device) { pixels = TestScreen.Pixels(device); };
            TestScreen.Run(engine, screen);

            // The 8x8 texture, scaled to 32x32 and centred: drawn from (184, 184) to (216, 216).
            Assert.Equal(new Vector2(8, 8), sprite.Size);
            // Each check pairs a pixel just inside an edge with one just outside: 185 and 215 lie
            // within 184 to 216, 183 is above the top edge and 217 is right of the right edge.
            Assert.Equal(Color.White, pixels[185 * 800 + 185]);
            Assert.Equal(Color.White, pixels[215 * 800 + 215]);
            Assert.Equal(Color.CornflowerBlue, pixels[183 * 800 + 200]);
            Assert.Equal(Color.CornflowerBlue, pixels[200 * 800 + 217]);
        }

        [Fact]
        public void EachAlignmentGivesItsWholeOffsetWhateverCameBefore()
        {
            HF2DObject o = new HF2DObject();
            o.Size = new Vector2(64, 32);
            Vector2[] offsets = { new Vector2(-64, -32), new Vector2(-32, -32), new Vector2(0, -32),
                new Vector2(-64, -16), new Vector2(-32, -16), new Vector2(0, -16),
                new Vector2(-64, 0), new Vector2(-32, 0), new Vector2(0, 0) };
            // Alignment i picks column i % 3 and row i / 3; the columns give x offsets of -64, -32
            // and 0 and the rows give y offsets of -32, -16 and 0. Resetting to 0 first shows the
            // offset does not depend on the previous alignment.
            for (int i = 0; i <= 8; i++)
            {
                o.Alignment = 0;
                o.Alignment = i;
                Assert.Equal(offsets[i], o.Offset);
            }
            o.Alignment = 4;
            // 9 is outside 0 to 8, and the offset from alignment 4 stays as it was.
            o.Alignment = 9;
            Assert.Equal(new Vector2(-32, -16), o.Offset);
        }

        [Fact]
        public void TextDrawsItsStringAndSizesAndAlignsByIt()
        {
            Engine engine = new Engine();
            TestScreen screen = new TestScreen(engine);
            HFText text = new HFText("font", "Hello");
            text.Position = new Vector2(400, 300);
            screen.AddText(text);
            Vector2 shortSize = Vector2.Zero;
            int lit = 0;
            screen.OnFrame = delegate(int frame)
            {
                // On frame 1 the short size is kept, then the text is lengthened and centred for
                // the frames that follow.
                if (frame == 1)
                {
                    shortSize = text.Size;
                    text.Text = "Hello, world";
                    text.Alignment = 4;
                }
            };
            screen.OnDraw = delegate(GraphicsDevice device)
            {
                Color[] pixels = TestScreen.Pixels(device);
                // Reset on every draw, so after the run lit holds the last frame's count of
                // non-background pixels above and left of (400, 300).
                lit = 0;
                for (int y = 0; y < 300; y++)
                {
                    for (int x = 0; x < 400; x++)
                    {
                        if (pixels[y * 800 + x] != Color.CornflowerBlue)
                            lit++;
                    }
                }
            };
            TestScreen.Run(engine, screen);

            Assert.True(shortSize.X > 0 && shortSize.Y > 0);
            Assert.True(text.Size.X > shortSize.X);
            // Centred means half the current size back on both axes.
            Assert.Equal(-text.Size / 2, text.Offset);
            // Centred on (400, 300), part of the string lies up and left of that point.
            Assert.True(lit > 20);
        }

        [Fact]
        public void TextMenuLaysOutItsOptionsAndWrapsItsHighlightedSelection()
        {
            TextMenu menu = new TextMenu("font", new Vector2(50, 40), 30, new string[] { "Play", "Options", "Quit" });
            // Options start at the menu position and step down by the spacing: 40 + 2 * 30 = 100.
            Assert.Equal(new Vector2(50, 100), menu.Options[2].Position);
            Assert.Equal("Options", menu.Options[1].Text);

            // From the first option, previous wraps to the last, and next from the last wraps back
            // to 0.
            menu.SelectPrevious();
            Assert.Equal(2, menu.Selected);
            menu.SelectNext();
            Assert.Equal(0, menu.Selected);
            menu.SelectNext();
            // Only the selected option, now 1, is drawn in a colour other than white.
            Assert.Equal(Color.White, menu.Options[0].Color);
            Assert.NotEqual(Color.White, menu.Options[1].Color);
            Assert.Equal(Color.White, menu.Options[2].Color);
        }

        [Fact]
        public void GridMenuMovesAndWrapsItsHighlightedSelection()
        {
            HF2DMenuOption[,] grid = new HF2DMenuOption[2, 3];
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    grid[i, j] = new HF2DMenuOption(new HFSprite("white"));
                }
            }
            HF2DMenu menu = new HF2DMenu(grid);
            Assert.Same(grid[0, 0], menu.Selected);
            // From (0, 0), moving -1 on both axes wraps to (1, 2) in the 2x3 grid; then (1 + 1) %
            // 2 = 0 and (2 + 2) % 3 = 1 give (0, 1).
            menu.Move(-1, -1);
            Assert.Same(grid[1, 2], menu.Selected);
            menu.Move(1, 2);
            Assert.Same(grid[0, 1], menu.Selected);
            foreach (HF2DMenuOption o in grid)
            {
                Assert.Equal(o == grid[0, 1], o.Item.Color != Color.White);
            }
        }

        [Fact]
        public void ButtonRaisesItsClickOnceForAPressInsideItOnly()
        {
            Engine engine = new Engine();
            TestScreen screen = new TestScreen(engine);
            // The button's screen gets a mouse; the second screen below gets none.
            screen.AddInputDevice(new HFMouse());
            HFButton button = new HFButton("white");
            button.Position = new Vector2(100, 100);
            button.Scale = new Vector2(4, 4);
            screen.AddButton(button);
            int clicks = 0;
            button.OnClick += delegate(HFButton b, GameTime gameTime) { clicks++; };

            // The same spot on a screen with no mouse.
            TestScreen mouseless = new TestScreen(engine);
            HFButton unreached = new HFButton("white");
            unreached.Position = new Vector2(100, 100);
            unreached.Scale = new Vector2(4, 4);
            mouseless.AddButton(unreached);
            // Adds 100, so any click reaching this button would push the count well past 1.
            unreached.OnClick += delegate(HFButton b, GameTime gameTime) { clicks += 100; };
            engine.AddScreen(mouseless);

            screen.Frames = 14;
            // Frame 2 presses inside the button and frame 6 releases; frames 8 and 10 press and
            // release at (140, 110), where the test expects no click. %1 names the window found by
            // xdotool's search.
            screen.Send(2, "mousemove --window %1 110 120 mousedown 1");
            screen.Send(6, "mouseup 1");
            screen.Send(8, "mousemove --window %1 140 110 mousedown 1");
            screen.Send(10, "mouseup 1");
            TestScreen.Run(engine, screen);

            Assert.Equal(1, clicks);
        }
    }
}
