/*
 * Keeps particles in an array ordered by the time they were added, so expiry only ever trims from
 * the front. Initialize allocates the arrays and must run before AddParticle, Update or Draw, and
 * LoadContent must run before Draw. Update advances the clock and drops the expired prefix. Draw
 * works out each particle's current place from its start, velocity and age, then draws points
 * using the active camera's view and projection.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameEngine.Cameras;

namespace GameEngine.Particles
{
    /// <summary>
    /// Points that fly from where they were added along their velocity, in a random colour, until
    /// they are older than the lifetime. When the store is full, new particles are not added.
    /// </summary>
    public class HFParticleSystem
    {
        private Game game;
        private int maxParticles;
        private float lifetime;
        /// <summary>
        /// Game seconds summed by Update; each particle's Time is stamped from this, so its age is
        /// currentTime minus Time.
        /// </summary>
        private float currentTime;

        // Live particles, oldest first.
        private HFParticleVertex[] particles;
        private int count;
        // Where Draw moves each live particle to its place now, reused every frame.
        private HFParticleVertex[] points;

        private BasicEffect effect;
        private VertexDeclaration declaration;
        private Random random = new Random();

        /// <summary>
        /// The lifetime is in seconds.
        /// </summary>
        public HFParticleSystem(Game newGame, int newMaxParticles, float newLifetime)
        {
            game = newGame;
            maxParticles = newMaxParticles;
            lifetime = newLifetime;
        }

        public void Initialize()
        {
            particles = new HFParticleVertex[maxParticles];
            points = new HFParticleVertex[maxParticles];
            count = 0;
        }

        public void LoadContent()
        {
            effect = new BasicEffect(game.GraphicsDevice);
            effect.VertexColorEnabled = true;
            declaration = new VertexDeclaration(HFParticleVertex.SizeInBytes, HFParticleVertex.VertexElements);
        }

        public void AddParticle(Vector3 position, Vector3 velocity)
        {
            // When the store is full, the new particle is dropped and no old one is replaced.
            if (count == maxParticles)
            {
                return;
            }
            particles[count].Position = position;
            particles[count].Velocity = velocity;
            particles[count].Random = new Color(random.Next(256), random.Next(256), random.Next(256));
            particles[count].Time = currentTime;
            count++;
        }

        public void Update(GameTime gameTime)
        {
            currentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
            int expired = 0;
            // The particles are stored oldest first, so the expired ones form a prefix. For
            // example, with lifetime 2, currentTime 5 and Times 2.5, 3.5 and 4, the ages are 2.5
            // and then 1.5, so expired ends at 1.
            while (expired < count && currentTime - particles[expired].Time > lifetime)
            {
                expired++;
            }
            // Moves the survivors to the front, keeping index 0 the oldest and count the end.
            Array.Copy(particles, expired, particles, 0, count - expired);
            count -= expired;
        }

        public void Draw()
        {
            if (count == 0)
            {
                return;
            }
            for (int i = 0; i < count; i++)
            {
                points[i] = particles[i];
                // The position grows linearly with age: a start of (0,0,0), velocity (1,2,0) and
                // age 0.5 give (0.5,1,0), while the stored start stays unchanged.
                points[i].Position += particles[i].Velocity * (currentTime - particles[i].Time);
            }
            effect.View = CameraManager.ActiveCamera.View;
            effect.Projection = CameraManager.ActiveCamera.Projection;
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                game.GraphicsDevice.DrawUserPrimitives(PrimitiveType.PointList, points, 0, count, declaration);
            }
        }
    }
}
