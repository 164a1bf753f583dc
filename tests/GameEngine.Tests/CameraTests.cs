/*
 * Checks the camera code through its public behaviour: the static CameraManager's labels and
 * update order, HFMatrixCamera's turning and movement, and HFQuaternionCamera's rotation and
 * revolving about a target. Cameras use a fixed 800 by 480 viewport. The manager test uses labels
 * of its own, since the manager's cameras are shared by the whole run.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameEngine.Cameras;
using Xunit;

namespace GameEngine.Tests
{
    public class CameraTests
    {
        private static readonly Viewport View = new Viewport(0, 0, 800, 480);
        /// <summary>
        /// This is one sixtieth of a second of elapsed time, the step passed to every Update here.
        /// </summary>
        private static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1.0 / 60));

        /// <summary>
        /// Notes where its camera stands when the manager updates it.
        /// </summary>
        private class PositionEffect : HFCameraEffect
        {
            public HFCamera Camera;
            public Vector3 Seen;

            /// <summary>
            /// It reads the position at update time, so the stored value shows what the camera held
            /// when the effect ran.
            /// </summary>
            public override void Update(GameTime gameTime)
            {
                Seen = Camera.Position;
            }
        }

        [Fact]
        public void ManagerSwitchesCamerasByLabelAndUpdatesEffectsAfterTheCamera()
        {
            HFMatrixCamera first = new HFMatrixCamera(View);
            HFMatrixCamera second = new HFMatrixCamera(View);
            CameraManager.AddCamera(first, "manager first");
            Assert.Same(first, CameraManager.ActiveCamera);
            CameraManager.AddCamera(second, "manager second");
            Assert.Same(second, CameraManager.ActiveCamera);
            CameraManager.SetActiveCamera("manager first");
            Assert.Same(first, CameraManager.ActiveCamera);
            // An unknown label is ignored and leaves the active camera as it was.
            CameraManager.SetActiveCamera("no such camera");
            Assert.Same(first, CameraManager.ActiveCamera);

            PositionEffect effect = new PositionEffect();
            effect.Camera = first;
            CameraManager.AddEffect(effect);
            first.Translate(new Vector3(0, 2, 0));
            CameraManager.Update(Frame);
            // The camera starts at (0, 0, 20), so seeing (0, 2, 20) shows the translation is in
            // place by the time the manager updates the effect.
            Assert.Equal(new Vector3(0, 2, 20), effect.Seen);
        }

        [Fact]
        public void MatrixCameraTurnsByYawAndClampedPitchAndMovesInItsOwnAxes()
        {
            HFMatrixCamera camera = new HFMatrixCamera(View);
            // Yaw changes by -0.03 per unit of x and pitch by 0.03 per unit of y: 10 gives -0.3
            // and -5 gives -0.15.
            camera.UpdateYawAndPitch(new Vector2(10, -5));
            Assert.Equal(-0.3f, camera.Yaw, 4);
            Assert.Equal(-0.15f, camera.Pitch, 4);
            // Another 1000 units would push pitch to 29.85 radians, so it stops at the 89.9 degree
            // limit.
            camera.UpdateYawAndPitch(new Vector2(0, 1000));
            Assert.Equal(MathHelper.ToRadians(89.9f), camera.Pitch, 4);

            camera.Pitch = 0;
            camera.Yaw = MathHelper.PiOver2;
            // With yaw at a quarter turn, the camera's own Z points along world X, so two unit
            // steps take X from 0 to 2 and leave Z at 20, with the target one unit ahead at X 3.
            camera.Translate(new Vector3(0, 0, 1));
            camera.Translate(new Vector3(0, 0, 1));
            camera.Update(Frame);
            Assert.Equal(2, camera.Position.X, 4);
            Assert.Equal(20, camera.Position.Z, 4);
            Assert.Equal(new Vector3(3, 0, 20), new Vector3((float)Math.Round(camera.Target.X), 0, (float)Math.Round(camera.Target.Z)));
            Assert.Equal(Matrix.Identity, camera.World);
        }

        [Fact]
        public void QuaternionCameraRotatesTranslatesAndRevolvesAboutItsTarget()
        {
            HFQuaternionCamera camera = new HFQuaternionCamera(View);
            camera.Update(Frame);
            Assert.Equal(Matrix.Identity, camera.World);
            Assert.Equal(new Vector3(0, 0, -4), Vector3.Transform(Vector3.Zero, camera.View));

            // A quarter turn about Up, then a step along the camera's own Z, which is now world X.
            camera.Rotate(Vector3.Up, MathHelper.PiOver2);
            camera.Translate(new Vector3(0, 0, 1));
            Assert.Equal(1, camera.Position.X, 4);
            Assert.Equal(4, camera.Position.Z, 4);

            camera.SetTarget(new Vector3(5, 0, 0));
            float distance = Vector3.Distance(camera.Position, camera.Target);
            camera.Revolve(Vector3.Up, 0.5f);
            Assert.Equal(distance, Vector3.Distance(camera.Position, camera.Target), 3);

            // A new viewport keeps the device's depth range of 0 to 1.
            camera.SetViewport(new Viewport(0, 0, 400, 240));
            Assert.Equal(0, camera.Viewport.MinDepth);
            Assert.Equal(1, camera.Viewport.MaxDepth);
        }
    }
}
