/*
 * First-person camera steered by yaw and pitch angles and moved by queued translations.
 * UpdateYawAndPitch turns pointer deltas into angles and clamps pitch to just under ±90°, and
 * Translate adds to a camera-local move. Update rotates the forward reference and the pending move
 * by pitch and then yaw, adds the move to the position, and looks from the position toward
 * position plus forward. It then clears the move. The projection is built once in the constructor
 * from the viewport's aspect ratio.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameEngine.Cameras
{
    /// <summary>
    /// Long-version first person camera-manipulated using rotation matrices
    /// </summary>
    public class HFMatrixCamera : HFCamera
    {
        // Properties
        public Vector3 Move
        {
            get
            {
                return cameraMove;
            }
            set
            {
                cameraMove = value;
            }
        }

        public float Yaw
        {
            get
            {
                return cameraYaw;
            }
            set
            {
                cameraYaw = value;
            }
        }

        public float Pitch
        {
            get
            {
                return cameraPitch;
            }
            set
            {
                cameraPitch = value;
            }
        }

        // Data
        private Vector3 cameraReference;
        /// <summary>
        /// Moves queued by Translate since the last Update add up here, so several moves between
        /// frames apply as one step.
        /// </summary>
        private Vector3 cameraMove;
        
        private float aspectRatio;
        private float nearPlane;
        private float farPlane;
        private float fieldOfView;
        private float cameraYaw, cameraPitch;
        private Viewport viewport;

        public HFMatrixCamera(Viewport newViewport)
        {
            viewport = newViewport;

            // Default camera properties
            nearPlane = 1.0f;
            farPlane = 1000.0f;
            // In degrees; it is converted with ToRadians when the projection is built.
            fieldOfView = 45;

            cameraPosition = new Vector3(0, 0, 20.0f);
            cameraReference = new Vector3(0, 0, 1.0f);
            cameraTarget = cameraReference + cameraPosition;

            cameraTarget = new Vector3(0, 0, 0);
            cameraYaw = 0;
            cameraPitch = 0;
            worldMatrix = Matrix.Identity;

            // Width is cast to float before dividing so the fraction survives; for example, 800 by
            // 600 gives about 1.333 rather than 1.
            aspectRatio = ((float)viewport.Width / viewport.Height);
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(fieldOfView),
                aspectRatio, nearPlane, farPlane);
        }

        // Methods
        public override void Update(GameTime gameTime)
        {
            // Pitch about X comes first and yaw about Y second in XNA's row-vector order. For
            // example, yaw π/2 with pitch 0 turns the reference (0,0,1) into (1,0,0).
            Matrix cameraRotation = Matrix.CreateRotationX(cameraPitch) * 
                Matrix.CreateRotationY(cameraYaw);

            Vector3 rotatedReference = Vector3.Transform(cameraReference, cameraRotation);
            // The move is rotated too, so Translate(0,0,1) steps along the current forward
            // direction rather than world +Z.
            cameraPosition += Vector3.Transform(cameraMove, cameraRotation);
            cameraTarget = rotatedReference + cameraPosition;

            viewMatrix = Matrix.CreateLookAt(cameraPosition, cameraTarget, Vector3.Up);

            // Cleared so each queued move is applied once.
            cameraMove = Vector3.Zero;
        }

        public void UpdateYawAndPitch(Vector2 point)
        {
            // Deltas are scaled by 0.03 radians per unit; for example, an X delta of 10 lowers yaw
            // by 0.3.
            cameraYaw -= point.X * 0.03f;
            cameraPitch += point.Y * 0.03f;

            // Kept short of ±90° so forward never lines up with Vector3.Up, which CreateLookAt
            // needs as a distinct up direction.
            cameraPitch = MathHelper.Clamp(cameraPitch, MathHelper.ToRadians(-89.9f),
                MathHelper.ToRadians(89.9f));
        }

        public void Translate(Vector3 vector)
        {
            cameraMove += vector;
        }
    }
}
