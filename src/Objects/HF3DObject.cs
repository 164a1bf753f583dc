/*
 * Base for scene objects, holding a position, a scale, a rotation quaternion and a shader name,
 * which default to the origin, unit scale, no rotation and "BasicEffect". LoadGraphicsContent,
 * Update and Draw do nothing here. Subclasses override them, and the scene graph calls them
 * through ObjectNode.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace GameEngine.Objects
{
    /// <summary>
    /// Base class for 3D scene objects
    /// Will be extended
    /// </summary>
    public class HF3DObject
    {
        // Properties
        public Vector3 Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }
        public Vector3 Scaling
        {
            get
            {
                return scaling;
            }
            set
            {
                scaling = value;
            }
        }
        public Quaternion Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }

        // Data
        protected Vector3 position;
        protected Vector3 scaling;
        protected Quaternion rotation;
        /// <summary>
        /// Looked up by name through HFShaderManager in HF3DModel; SetShader stores any string
        /// without checking it.
        /// </summary>
        protected string shader;

        // Methods
        public HF3DObject()
        {
            position = new Vector3(0, 0, 0);
            scaling = new Vector3(1, 1, 1);
            // The identity quaternion, so a new object is unrotated.
            rotation = new Quaternion(0, 0, 0, 1);
            shader = "BasicEffect";
        }

        public void SetShader(string shader)
        {
            this.shader = shader;
        }

        public virtual void LoadGraphicsContent(GraphicsDevice device, ContentManager content)
        {
            // abstract
        }

        public virtual void Update(GameTime gameTime)
        {
            // abstract
        }

        public virtual void Draw(GraphicsDevice device)
        {
            // abstract
        }
}
}
