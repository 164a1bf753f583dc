/*
 * Scene node that forwards calls to one particle system. Draw and Update reach only the system,
 * while loading calls the system's parameterless LoadContent and then loads the children. Children
 * attached here therefore load but are never updated or drawn through this node.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

using GameEngine.Particles;

namespace GameEngine.Scene
{
    public class ParticleNode : Node
    {
        private HFParticleSystem myParticle;

        public ParticleNode(HFParticleSystem newParticle)
        {
            myParticle = newParticle;
        }

        public override void Draw(GraphicsDevice device)
        {
            myParticle.Draw();
        }

        public override void LoadGraphicsContent(GraphicsDevice device,
        ContentManager content)
        {
            myParticle.LoadContent();
            base.LoadGraphicsContent(device, content);
        }

        public override void Update(GameTime gameTime)
        {
            myParticle.Update(gameTime);
        }
    }
}
