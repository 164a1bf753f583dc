/*
 * Scene node that forwards calls to one HFText. Draw and Update reach only the text, while loading
 * reaches the text and then the children. Children attached here therefore load but are never
 * updated or drawn through this node.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using GameEngine.Text;

namespace GameEngine.Scene
{
    public class TextNode : Node
    {
        private HFText myText;

        public TextNode(HFText newText)
        {
            myText = newText;
        }

        public override void Draw(GraphicsDevice device)
        {
            myText.Draw(device);
        }

        public override void LoadGraphicsContent(GraphicsDevice device,
        ContentManager content)
        {
            myText.LoadGraphicsContent(device, content);
            base.LoadGraphicsContent(device, content);
        }

        public override void Update(GameTime gameTime)
        {
            myText.Update(gameTime);
        }
    }
}
