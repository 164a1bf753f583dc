/*
 * Scene node that forwards calls to one HF3DObject. Draw and Update call only the object, while
 * loading reaches the object and then the children. Children attached here therefore load but are
 * never updated or drawn through this node.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using GameEngine.Objects; 

namespace GameEngine.Scene
{
    public class ObjectNode : Node
    {
        private HF3DObject myObject;

        public ObjectNode(HF3DObject newObject)
        {
            myObject = newObject;
        }

        public override void Draw(GraphicsDevice device)
        {
            myObject.Draw(device);
        }

        public override void Update(GameTime gameTime)
        {
            myObject.Update(gameTime);
        }

        public override void LoadGraphicsContent(GraphicsDevice device,
        ContentManager content)
        {
            myObject.LoadGraphicsContent(device, content);
            base.LoadGraphicsContent(device, content);
        }
    }
}
