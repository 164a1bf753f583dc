/*
 * Wraps a content-pipeline model with a transform, a visibility flag and lighting values.
 * LoadGraphicsContent loads the asset by name and merges each mesh's bounding sphere into one.
 * When the flag is set and the model loaded, Draw sets up each mesh's BasicEffect with the active
 * camera's view, a fixed projection and a bone-times-object world matrix. RenderChildren is a
 * separate path that pushes the lighting values into the named shader and issues indexed draws for
 * each mesh part itself.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using GameEngine.Cameras;
using GameEngine.Scene;

namespace GameEngine.Objects.Models
{
    public class HF3DModel : HF3DObject
    {
        /// <summary>
        /// These lighting values reach only the named shader through SetMaterialProperties; Draw's
        /// BasicEffect path uses default lighting instead.
        /// </summary>
        private Vector3 lightDirection = new Vector3(1.0f, 1.0f, -1.0f);
        private Vector4 ambientLightColor = new Vector4(0.5f, 0.5f, 0.5f, 1.0f);
        private Vector4 diffuseColor = new Vector4(1, 1, 1, 1);
        private float specularPower = 32;

        // Properties
        public Model ModelAsset
        {
            get
            {
                return myModel;
            }
        }
        /// <summary>
        /// Starts false, so a model stays invisible until a caller sets it true.
        /// </summary>
        public bool GetDraw
        {
            get
            {
                return draw;
            }
            set
            {
                draw = value;
            }
        }
        public BoundingSphere GetBoundingSphere
        {
            get
            {
                return bs;
            }
        }

        // Data
        private Model myModel;
        private string myAsset;
        private bool draw;
        /// <summary>
        /// Starts as a zero-radius sphere at the origin and grows by merging, so the origin stays
        /// inside the result. It is in model space, with no position, scale or rotation applied.
        /// </summary>
        private BoundingSphere bs;

        // Methods
        public HF3DModel(string newAsset)
        {
            draw = false;
            myAsset = newAsset;
            bs = new BoundingSphere();
        }

        public void SetLightDirection(Vector3 newDirection)
        {
            lightDirection = newDirection;
        }
        public void SetAmbientLightColor(Vector4 newColor)
        {
            ambientLightColor = newColor;
        }
        public void SetDiffuseColor(Vector4 newColor)
        {
            diffuseColor = newColor;
        }
        public void SetSpecularPower(float newPower)
        {
            specularPower = newPower;
        }

        public void SetMaterialProperties()
        {
            // Each value is set only when the effect declares a parameter of that name, so shaders
            // with any subset of these names work. EyePosition reads the active camera, so one
            // must be set in that case.
            Effect effect = HFShaderManager.GetShader(shader).Effect;

            if (effect.Parameters["LightDirection"] != null)
            {
                effect.Parameters["LightDirection"].SetValue(lightDirection);
            }
            if (effect.Parameters["AmbientLightColor"] != null)
            {
                effect.Parameters["AmbientLightColor"].SetValue(ambientLightColor);
            }
            if (effect.Parameters["EyePosition"] != null)
            {
                effect.Parameters["EyePosition"].SetValue(CameraManager.ActiveCamera.Position);
            }
            if (effect.Parameters["DiffuseColor"] != null)
            {
                effect.Parameters["DiffuseColor"].SetValue(diffuseColor);
            }
            if (effect.Parameters["SpecularPower"] != null)
            {
                effect.Parameters["SpecularPower"].SetValue(specularPower);
            }
        }

        public override void LoadGraphicsContent(GraphicsDevice device, ContentManager content)
        {
            // Load errors are caught and logged. If the asset itself fails, myModel stays null and
            // Draw skips the model.
            try
            {
                myModel = content.Load<Model>(myAsset);
                for (int i = 0; i < myModel.Meshes.Count; i++)
                {
                    bs = BoundingSphere.CreateMerged(bs, myModel.Meshes[i].BoundingSphere);
                }
            }
            catch (Exception)
            {
                Console.WriteLine("model not found");
            }
        }

        public void RenderChildren(GraphicsDevice device)
        {
            // Parameters are set before the passes run, so each pass.Apply commits the new values.
            SetMaterialProperties();

            HFShader shad = HFShaderManager.GetShader(shader);
            shad.SetParameters(this);

            foreach (ModelMesh mesh in myModel.Meshes)
            {
                // Each pass is applied once per mesh and then every part is drawn under it, so a
                // two-pass shader draws each part twice.
                foreach (EffectPass pass in shad.Effect.CurrentTechnique.Passes)
                {
                    pass.Apply();

                    foreach (ModelMeshPart mmp in mesh.MeshParts)
                    {
                        device.SetVertexBuffer(mmp.VertexBuffer, mmp.VertexOffset);
                        device.Indices = mmp.IndexBuffer;
                        // The part's own effect is read only for its texture, which is bound to
                        // slot 0 for the shader.
                        device.Textures[0] = (mmp.Effect as BasicEffect).Texture;

                        // Base vertex is 0 because SetVertexBuffer already applied the part's
                        // vertex offset; StartIndex and PrimitiveCount select the part's slice of
                        // the index buffer.
                        device.DrawIndexedPrimitives(PrimitiveType.TriangleList,
                            0, 0, mmp.NumVertices, mmp.StartIndex,
                            mmp.PrimitiveCount);
                    }
                }
            }
        }

        public Matrix GetWorldTransform()
        {
            // Scales, then rotates, then translates. For example, unrotated with scale 2 and
            // position (5,0,0), the local point (1,0,0) ends at (7,0,0).
            return Matrix.CreateScale(scaling) *
                   Matrix.CreateFromQuaternion(rotation) *
                   Matrix.CreateTranslation(position);
        }

        public override void Draw(GraphicsDevice device)
        {
            if (draw && myModel != null)
            {
                // Set model transforms
                Matrix[] transforms = new Matrix[myModel.Bones.Count];
                // Absolute bone transforms place each mesh relative to the model root before the
                // object transform is applied.
                myModel.CopyAbsoluteBoneTransformsTo(transforms);

                // Render model
                Matrix worldMatrix;
                foreach (ModelMesh mesh in myModel.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        worldMatrix = Matrix.CreateScale(scaling) *
                                     Matrix.CreateFromQuaternion(rotation) *
                                     Matrix.CreateTranslation(position);

                        // Use default lighting
                        effect.EnableDefaultLighting();

                        effect.View = CameraManager.ActiveCamera.View;
                        // The projection uses fixed values here, while only the view comes from
                        // the active camera.
                        effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f),
                        1.498829f, 1.0f, 1000.0f);
                        effect.World = transforms[mesh.ParentBone.Index] * worldMatrix;
                    }
                    device.BlendState = BlendState.NonPremultiplied;
                    device.DepthStencilState = DepthStencilState.Default;

                    mesh.Draw();
                }
            }
        }
    }
}
