using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using GameEngine.Base2DObject;

namespace GameEngine.Text
{
    /// <summary>
    /// A string drawn in a font loaded by asset name. Its size is the measured text, so alignment
    /// works as for sprites.
    /// </summary>
    public class HFText : HF2DObject
    {
        private SpriteFont font;
        private string text;

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                // Before loading there is no font to measure with; loading sets the size.
                if (font != null)
                {
                    Size = font.MeasureString(text);
                }
            }
        }

        public HFText(string newAsset, string newText)
        {
            myAsset = newAsset;
            text = newText;
        }

        public override void LoadGraphicsContent(GraphicsDevice device, ContentManager content)
        {
            myBatch = new SpriteBatch(device);
            font = content.Load<SpriteFont>(myAsset);
            Size = font.MeasureString(text);
        }

        public override void Draw(GraphicsDevice device)
        {
            myBatch.Begin();
            myBatch.DrawString(font, text, Position + positionOffset, color, 0, Vector2.Zero, scale,
                SpriteEffects.None, 0);
            myBatch.End();
        }
    }
}
