/*
 * Holds the view, world and projection matrices and the position and target that camera subclasses
 * fill in. The base Update does nothing, so a plain instance keeps all-zero matrices. Model
 * drawing reads View from whichever camera CameraManager holds as active, so a subclass must build
 * viewMatrix in Update before anything draws.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameEngine.Cameras
{
    /// <summary>
    /// Base camera holding the view, world and projection matrices
    /// </summary>
    public class HFCamera
    {
        // Properties
        public Matrix View
        {
            get
            {
                return viewMatrix;
            }
        }
        public Matrix World
        {
            get
            {
                return worldMatrix;
            }
        }
        public Matrix Projection
        {
            get
            {
                return projectionMatrix;
            }
        }

        /// <summary>
        /// Setting Position only stores the vector; the matrices change when a subclass's Update
        /// rebuilds them.
        /// </summary>
        public Vector3 Position
        {
            get
            {
                return cameraPosition;
            }
            set
            {
                cameraPosition = value;
            }
        }

        /// <summary>
        /// HFMatrixCamera.Update recomputes the target from its angles, so a value set here lasts
        /// only until that camera's next Update.
        /// </summary>
        public Vector3 Target
        {
            get
            {
                return cameraTarget;
            }
            set
            {
                cameraTarget = value;
            }
        }

        // Data
        protected Matrix viewMatrix;
        /// <summary>
        /// Both HFQuaternionCamera and HFMatrixCamera set this to identity.
        /// </summary>
        protected Matrix worldMatrix;
        protected Matrix projectionMatrix;

        protected Vector3 cameraPosition;
        protected Vector3 cameraTarget;
        
        // Methods
        public virtual void Update(GameTime gameTime)
        {
            // Default mode is no mode
        }
    }
}
