/*
 * Vertex layout for particles, packing a position, a velocity, a random color and a time value
 * into 32 bytes. The element offsets 0, 12, 24 and 28 follow the field sizes 12, 12, 4 and 4.
 * Velocity is bound to the Normal usage and time to the first texture coordinate.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameEngine.Particles
{
    struct HFParticleVertex
    {
        public Vector3 Position;
        public Vector3 Velocity;
        public Color Random;
        public float Time;

        public static readonly VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),	
            new VertexElement(12, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
		    new VertexElement(24, VertexElementFormat.Color, VertexElementUsage.Color, 0),	
            new VertexElement(28, VertexElementFormat.Single, VertexElementUsage.TextureCoordinate, 0),
        };

        public const int SizeInBytes = 32;
    }
}
