/*
 * Scene node that forwards calls to one sprite. Draw and Update reach only the sprite, while
 * loading reaches the sprite and then the children. Children attached here therefore load but are
 * never updated or drawn through this node.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using GameEngine.Sprites;

namespace GameEngine.Scene
{
    public class SpriteNode : Node
    {
        private HFBasicSprite mySprite;

        public SpriteNode(HFBasicSprite newSprite)
        {
            mySprite = newSprite;
        }

        public override void Draw(GraphicsDevice device)
        {
            mySprite.Draw(device);
        }

        public override void LoadGraphicsContent(GraphicsDevice device,
        ContentManager content)
        {
            mySprite.LoadGraphicsContent(device, content);
            base.LoadGraphicsContent(device, content);
        }

        public override void Update(GameTime gameTime)
        {
            mySprite.Update(gameTime);
        }

    }
}
