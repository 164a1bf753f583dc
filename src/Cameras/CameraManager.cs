/*
 * Keeps one shared set of labelled cameras and camera effects in static fields, so every caller
 * sees the same active camera. AddCamera registers a camera under its label and makes it active at
 * once, and SetActiveCamera switches to another camera by label. Update advances the active camera
 * first and then each registered effect.
 */
using System.Collections;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameEngine.Cameras
{
    public class CameraManager
    {
        /// <summary>
        /// Null until the first AddCamera; Update skips it while null, but ActiveCamera then
        /// returns null.
        /// </summary>
        private static HFCamera activeCamera;

        private static Hashtable myCameras = new Hashtable();

        private static List<HFCameraEffect> effects = new List<HFCameraEffect>();

    /// <summary>
        /// Currently active camera
        /// </summary>
        public static HFCamera ActiveCamera
        {
            get
            {
                return activeCamera;
            }
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException on a label already present, so each label can be
        /// registered only once.
        /// </summary>
        public static void AddCamera(HFCamera newCamera, string cameraLabel)
        {
            myCameras.Add(cameraLabel, newCamera);
            activeCamera = newCamera;
        }

        public static void AddEffect(HFCameraEffect effect)
        {
            effects.Add(effect);
        }

        public static void Update(GameTime gameTime)
        {
            if (activeCamera != null)
            {
                activeCamera.Update(gameTime);
            }

            foreach (HFCameraEffect ef in effects)
            {
                ef.Update(gameTime);
            }
        }

        public static void SetActiveCamera(string cameraLabel)
        {
            // An unknown label leaves the active camera unchanged.
            if (myCameras.ContainsKey(cameraLabel))
            {
                activeCamera = myCameras[cameraLabel] as HFCamera;
            }
        }
    }
}
