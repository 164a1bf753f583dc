/*
 * Camera whose orientation is a unit quaternion and whose view matrix is the inverse of its
 * rotate-then-translate transform. Rotate and Translate act in the camera's own frame by first
 * mapping the given axis or distance through the current rotation. Revolve turns the camera and
 * swings its position around the target. Update rebuilds all three matrices from this state with a
 * 60° field of view and the stored viewport's aspect ratio, so changes show only after the next
 * Update.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameEngine.Cameras
{
    /// <summary>
    /// Camera controlled by quaternion rotation
    /// </summary>
    public class HFQuaternionCamera : HFCamera
    {
        // Data
        private Quaternion myRotation;
        private Viewport myViewport;
        private float nearPlane = 1.0f;
        private float farPlane = 10000.0f;

        public HFQuaternionCamera(Viewport newViewport)
        {
            cameraPosition = new Vector3(0, 0, 4);

            // (0,0,0,1) is the identity quaternion, so the camera starts unrotated at (0,0,4).
            myRotation = new Quaternion(0, 0, 0, 1.0f);
            cameraTarget = new Vector3(0, 0, 0);

            myViewport = newViewport;
        }

        // Accessors
        public Viewport Viewport
        {
            get
            {
                return myViewport;
            }
        }

        // Methods
        public void SetViewport(Viewport newViewport)
        {
            myViewport = newViewport;
            // Viewport is a struct, so this depth range is set on the stored copy only, not on the
            // caller's value.
            myViewport.MinDepth = 0.0f;
            myViewport.MaxDepth = 1.0f;
        }

        public void SetTarget(Vector3 newTarget)
        {
            cameraTarget = newTarget;
        }

        public override void Update(GameTime gameTime)
        {
            worldMatrix = Matrix.Identity;
            // Inverting the camera's own placement gives the matrix that maps world points into
            // camera space.
            viewMatrix = Matrix.Invert(Matrix.CreateFromQuaternion(myRotation)* 
                Matrix.CreateTranslation(cameraPosition));
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.Pi / 3.0f, 
                (float)myViewport.Width/myViewport.Height, nearPlane, farPlane);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            // The axis is mapped into the camera's frame, so Rotate(Vector3.Up, a) turns about the
            // camera's current up.
            axis = Vector3.Transform(axis, Matrix.CreateFromQuaternion(myRotation));

            // mult by new rotation
            myRotation = Quaternion.Normalize(
                Quaternion.CreateFromAxisAngle(axis, angle) * myRotation);
        }

        public void Translate(Vector3 distance)
        {
            // transform the vector than add it
            cameraPosition += Vector3.Transform(distance, Matrix.CreateFromQuaternion(myRotation));
        }

        /// <summary>
        /// Turns the camera, then rotates its offset from the target about the rotated axis. The
        /// position becomes the target plus that rotated offset.
        /// </summary>
        public void Revolve(Vector3 axis, float angle)
        {
            Rotate(axis, angle);

            axis = Vector3.Transform(axis, Matrix.CreateFromQuaternion(myRotation));
            Quaternion revolve = Quaternion.CreateFromAxisAngle(axis, angle);
            // The offset keeps its length. For example, with the camera at (0,0,4), the target at
            // the origin and no earlier rotation, Revolve(Vector3.Up, π/2) moves the camera to
            // (4,0,0).
            cameraPosition = cameraTarget + Vector3.Transform(cameraPosition - cameraTarget, Matrix.CreateFromQuaternion(revolve));
        }
    }
}
