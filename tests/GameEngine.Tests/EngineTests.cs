/*
 * Runs a real Engine with an inactive screen, a hidden screen and a main screen whose OnDraw
 * samples the back buffer. It checks which screens are initialized, loaded, updated and drawn, and
 * that Escape ends the game early. Each side screen gets a white square, so one sampled pixel
 * tells whether that screen was drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameEngine.Sprites;
using GameEngine.Text;
using Xunit;

namespace GameEngine.Tests
{
    public class EngineTests
    {
        private static HFSprite Square(TestScreen screen, float x)
        {
            HFSprite sprite = new HFSprite("white");
            sprite.Position = new Vector2(x, 100);
            sprite.Scale = new Vector2(4, 4);
            screen.AddSprite(sprite);
            return sprite;
        }

        [Fact]
        public void EngineRunsActiveScreensDrawsViewableOnesAndEndsOnEscape()
        {
            Engine engine = new Engine();
            TestScreen inactive = new TestScreen(engine);
            inactive.Active = false;
            Square(inactive, 100);
            TestScreen hidden = new TestScreen(engine);
            hidden.Viewable = false;
            Square(hidden, 300);
            engine.AddScreen(inactive);
            engine.AddScreen(hidden);

            TestScreen main = new TestScreen(engine);
            main.AddText(new HFText("font", "Escape ends the game"));
            main.Frames = 100;
            main.Send(3, "mousemove --window %1 10 10 keydown Escape");
            main.Send(4, "keyup Escape");
            Color inactiveSquare = Color.Transparent;
            Color hiddenSquare = Color.Transparent;
            main.OnDraw = delegate(GraphicsDevice device)
            {
                Color[] pixels = TestScreen.Pixels(device);
                // Pixels run row by row, 800 to a row, so this is x 110, y 110, inside the square
                // at (100, 100); the next index, x 310, falls inside the square at (300, 100).
                inactiveSquare = pixels[110 * 800 + 110];
                hiddenSquare = pixels[110 * 800 + 310];
            };
            TestScreen.Run(engine, main);

            Assert.Equal(new string[] { "initialize", "load" }, inactive.Log.ToArray());
            Assert.Equal(new string[] { "initialize", "load" }, hidden.Log.ToArray());
            Assert.Equal(0, inactive.Updates);
            // The hidden screen is still active, so it updates every frame main does; only
            // Viewable false keeps its square off, leaving the clear colour there.
            Assert.Equal(main.Updates, hidden.Updates);
            Assert.Equal(Color.White, inactiveSquare);
            Assert.Equal(Color.CornflowerBlue, hiddenSquare);
            // Escape ended the game long before its hundred frames, and no screen saw the key.
            Assert.InRange(main.Updates, 4, 20);
            Assert.Equal(new string[] { "initialize", "load" }, main.Log.ToArray());
        }
    }
}
