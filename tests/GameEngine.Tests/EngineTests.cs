using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameEngine.Sprites;
using GameEngine.Text;
using Xunit;

namespace GameEngine.Tests
{
    public class EngineTests
    {
        [Fact]
        public void EngineRunsAScreenWithASpriteAndText()
        {
            Engine engine = new Engine();
            TestScreen screen = new TestScreen(engine);
            HFSprite sprite = new HFSprite("white");
            sprite.Position = new Vector2(100, 100);
            sprite.Scale = new Vector2(4, 4);
            screen.AddSprite(sprite);
            HFText text = new HFText("font", "Hello");
            text.Position = new Vector2(300, 100);
            screen.AddText(text);
            Color inside = Color.Transparent;
            screen.OnDraw = delegate(GraphicsDevice device)
            {
                inside = TestScreen.Pixel(device, 110, 110);
            };
            TestScreen.Run(engine, screen);
            Assert.Equal(Color.White, inside);
            Assert.True(screen.Updates >= 9);
        }
    }
}
