using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using GameEngine;
using GameEngine.Objects;
using GameEngine.Cameras;

namespace GameEngine
{
        public class HFShader
        {
            // Asset name for this particular shader.
            string asset;

            // Effect object containing the loaded effect instance.
            Effect effect;

            // Gives access to the effect object via getter function.
            public Effect Effect
            { get { return this.effect; } }

            // Primitive constructor. Loads Basic, stable inbuilt XNA effect.
            internal HFShader()
            {
                this.asset = "Microsoft.Xna.Framework.Graphics.BasicEffect";
            }
            // Constructor that takes a specific asset name.
            public HFShader(string asset)
            {
                this.asset = asset;
            }
            /* Load Content of the effect, initializing its components
             * GraphicsDevice device: to render graphics pipeline.
             * ContentManager content: to load assets.*/
            public void LoadGraphicsContent(GraphicsDevice device, ContentManager content)
            {
                // This asset name selects the built-in BasicEffect instead of loading from
                // content.
                if (this.asset == "Microsoft.Xna.Framework.Graphics.BasicEffect")
                {                   
                    effect = new BasicEffect(device);
                }
                else
                {
                    effect = content.Load<Effect>(this.asset);
                }
            }
            /* Sets the world, view, projection and lighting parameters of the effect.
             */
            public void SetParameters(HF3DObject basicObject)
            {
                // Camera world comes first, then scale, rotation and translation; XNA row-vector
                // order applies the camera world before the object's own scale.
                Matrix world = CameraManager.ActiveCamera.World *
                    Matrix.CreateScale(basicObject.Scaling) *
                    Matrix.CreateFromQuaternion(basicObject.Rotation) *
                    Matrix.CreateTranslation(basicObject.Position);

                // Each parameter is set only if the effect declares it, so shaders lacking a name
                // are skipped without error.
                if (effect.Parameters["World"] != null) { 
                    effect.Parameters["World"].SetValue(world);
                }
                if (effect.Parameters["View"] != null) {
                    effect.Parameters["View"].SetValue(CameraManager.ActiveCamera.View);
                }
                if (effect.Parameters["Projection"] != null) {
                    effect.Parameters["Projection"].SetValue(CameraManager.ActiveCamera.Projection);
                }
                // MonoGame's BasicEffect takes these three as properties, not parameters.
                BasicEffect basicEffect = effect as BasicEffect;
                if (basicEffect != null) {
                    basicEffect.World = world;
                    basicEffect.View = CameraManager.ActiveCamera.View;
                    basicEffect.Projection = CameraManager.ActiveCamera.Projection;
                }
                //Lighting effect
                if (effect.Parameters["LightDirection"] != null) {
                    // Fixed light direction of (1, 1, -1), not normalized here.
                    effect.Parameters["LightDirection"].SetValue(new Vector3(1.0f, 1.0f, -1.0f));
                }
                if (effect.Parameters["LightDiffuseColor"] != null) {
                    // Diffuse light is fixed to opaque red, specular to all zeros.
                    effect.Parameters["LightDiffuseColor"].SetValue(new Vector4(1.0f, 0.0f, 0.0f, 1.0f));
                }
                if (effect.Parameters["LightSpecularColor"] != null) {
                    effect.Parameters["LightSpecularColor"].SetValue(new Vector4(0.0f, 0.0f, 0.0f, 0.0f));
                }
            }
        }
    }    
