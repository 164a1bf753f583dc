/*
 * Loads a texture by asset name and draws it as a tinted, alpha-blended rectangle placed by the
 * base offset and scaled size. LoadGraphicsContent must run before Draw, because it creates both
 * the batch and the texture.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace GameEngine.Sprites
{
    public class HFSprite : HFBasicSprite
    {
        public HFSprite(string myAsset) : base(myAsset)
        {
        }

        public override void LoadGraphicsContent(GraphicsDevice device, ContentManager content)
        {
            myBatch = new SpriteBatch(device);
            myTexture = content.Load<Texture2D>(myAsset);
            // When size is zero on both axes, it falls back to the texture's pixel size, and
            // assigning through Size also recomputes the alignment offset.
            if (Size.X == 0 && Size.Y == 0)
            {
                Size = new Vector2(myTexture.Width, myTexture.Height);
            }
        }

        public override void Draw(GraphicsDevice device)
        {
            if (visible)
            {
                // The batch leaves its own device state (no depth test) set after End.
                myBatch.Begin(SpriteSortMode.Texture, BlendState.AlphaBlend);
                // Position plus offset is truncated to whole pixels, so 10.7 becomes 10.
                myBatch.Draw(myTexture, new Rectangle((int)(Position.X + positionOffset.X), (int)(Position.Y + positionOffset.Y),
                    (int)(Size.X * (scale.X)), (int)(Size.Y * (scale.Y))), color);
                myBatch.End();
            }
        } 

        public override void Update(GameTime gameTime)
        {
            
        }

    }//end of HFSprite Class
}
