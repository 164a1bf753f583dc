/*
 * Base scene-graph node holding child nodes. Update, Draw and LoadGraphicsContent visit the
 * children in insertion order and recurse, so calling one of them on a root walks the whole tree
 * depth-first. Subclasses override these methods to act on their own payload. Clear drops only the
 * direct children.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace GameEngine.Scene
{
    public class Node
    {
        protected NodeCollection nodes;

        public Node()
        {
            nodes = new NodeCollection();
        }

        public void AddNode(Node newNode)
        {
            nodes.Add(newNode);
        }

        public virtual void Update(GameTime gameTime)
        {
            foreach (Node n in nodes)
            {
                n.Update(gameTime);
            }
        }

        public virtual void Draw(GraphicsDevice device)
        {
            foreach (Node n in nodes)
            {
                n.Draw(device);
            }
        }

        public virtual void LoadGraphicsContent(GraphicsDevice device,
        ContentManager content)
        {
            foreach (Node n in nodes)
            {
                n.LoadGraphicsContent(device, content);
            }
        }

        public void Clear()
        {
            nodes.Clear();
        }
    }
}
