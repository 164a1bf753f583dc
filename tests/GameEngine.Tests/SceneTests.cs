/*
 * Checks 3D models, the built-in shader, world transforms, the scene graph and particles. Most
 * tests run a real Engine through TestScreen and read back pixels of the 800x480 back buffer in
 * OnDraw, treating CornflowerBlue as the cleared background. Each rendering test first registers a
 * matrix camera with LookAtOrigin, then builds an Engine and a TestScreen and attaches content and
 * callbacks. It then calls TestScreen.Run and asserts on the values the callbacks captured during
 * the frames. The transform and scene graph tests call the objects directly, without an engine.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using GameEngine.Cameras;
using GameEngine.Menu;
using GameEngine.Objects;
using GameEngine.Objects.Models;
using GameEngine.Particles;
using GameEngine.Scene;
using GameEngine.Text;
using Xunit;

namespace GameEngine.Tests
{
    public class SceneTests
    {
        /// <summary>
        /// A matrix camera at (0, 0, 20) turned to look at the origin, made active.
        /// </summary>
        private static void LookAtOrigin(string label)
        {
            // The 800x480 viewport matches the back buffer that the pixel checks index as row *
            // 800 + column.
            HFMatrixCamera camera = new HFMatrixCamera(new Viewport(0, 0, 800, 480));
            camera.Yaw = MathHelper.Pi;
            CameraManager.AddCamera(camera, label);
        }

        [Fact]
        public void ModelLoadsAndDrawsThroughTheActiveCamera()
        {
            LookAtOrigin("model");
            Engine engine = new Engine();
            TestScreen screen = new TestScreen(engine);
            HF3DModel cube = new HF3DModel("cube");
            cube.GetDraw = true;
            cube.Scaling = new Vector3(2, 2, 2);
            screen.AddModel(cube);
            HF3DModel pair = new HF3DModel("pair");
            screen.AddModel(pair);
            // Both captures start at the opposite of what the asserts expect, so the test fails if
            // OnDraw never runs.
            Color centre = Color.CornflowerBlue;
            Color beside = Color.Transparent;
            // The bone's own placement comes before the model's world transform.
            screen.OnFrame = delegate(int frame) { cube.ModelAsset.Root.Transform = Matrix.CreateTranslation(0, 0.5f, 0); };
            screen.OnDraw = delegate(GraphicsDevice device)
            {
                Color[] pixels = TestScreen.Pixels(device);
                // Index 240 * 800 + 400 is row 240, column 400, the centre of the back buffer; 500
                // is 100 columns to its right, where the cube should not reach.
                centre = pixels[240 * 800 + 400];
                beside = pixels[240 * 800 + 500];
            };
            TestScreen.Run(engine, screen);

            Assert.NotEqual(Color.CornflowerBlue, centre);
            Assert.Equal(Color.CornflowerBlue, beside);
            // The bone's 0.5 up is scaled by the model's 2, giving a world translation of 1 on Y.
            Assert.Equal(1, ((BasicEffect)cube.ModelAsset.Meshes[0].Effects[0]).World.Translation.Y, 4);
            Assert.Equal(ContainmentType.Contains, cube.GetBoundingSphere.Contains(new Vector3(0.9f, 0.9f, 0.9f)));
            // The bounding sphere covers both meshes of the pair.
            Assert.Equal(ContainmentType.Contains, pair.GetBoundingSphere.Contains(new Vector3(-0.9f, 0, 0)));
            // The two points are 11.8 apart, so the sphere needs a radius of at least 5.9 to hold
            // both.
            Assert.Equal(ContainmentType.Contains, pair.GetBoundingSphere.Contains(new Vector3(10.9f, 0, 0)));
        }

        [Fact]
        public void BuiltInShaderDrawsAModelsChildrenAndAMissingModelIsLogged()
        {
            LookAtOrigin("shader");
            Engine engine = new Engine();
            TestScreen screen = new TestScreen(engine);
            HF3DModel cube = new HF3DModel("cube");
            screen.AddModel(cube);
            HF3DModel missing = new HF3DModel("no such model");
            missing.GetDraw = true;
            screen.AddModel(missing);
            // Starts as an exception rather than null, so Assert.Null fails if OnDraw never runs;
            // it is cleared only after RenderChildren returns without throwing.
            Exception thrown = new Exception("not drawn");
            Color centre = Color.CornflowerBlue;
            Color corner = Color.Transparent;
            screen.OnDraw = delegate(GraphicsDevice device)
            {
                try
                {
                    cube.RenderChildren(device);
                    thrown = null;
                    Color[] pixels = TestScreen.Pixels(device);
                    centre = pixels[240 * 800 + 400];
                    corner = pixels[10 * 800 + 10];
                }
                catch (Exception e)
                {
                    thrown = e;
                }
            };
            // Console output is captured to find the missing model's message, and restored in
            // finally so a failing run leaves later tests writing to the real console.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                TestScreen.Run(engine, screen);
            }
            finally
            {
                Console.SetOut(console);
            }

            // After the run the shader manager hands out a BasicEffect under that name.
            Assert.IsType<BasicEffect>(HFShaderManager.GetShader("BasicEffect").Effect);
            Assert.Null(thrown);
            // Drawn small at the centre, through the active camera's view and projection.
            Assert.NotEqual(Color.CornflowerBlue, centre);
            // Row 10, column 10 lies near the top-left corner, away from the cube.
            Assert.Equal(Color.CornflowerBlue, corner);
            Assert.Contains("model not found", output.ToString());
            // The missing model is logged rather than thrown, and keeps no asset.
            Assert.Null(missing.ModelAsset);
        }

        [Fact]
        public void WorldTransformScalesThenRotatesThenTranslates()
        {
            HF3DModel model = new HF3DModel("cube");
            model.Scaling = new Vector3(2, 2, 2);
            model.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, MathHelper.PiOver2);
            model.Position = new Vector3(5, 0, 0);
            // Traced: (1, 0, 0) scaled by 2 is (2, 0, 0), turned 90 degrees about Z is (0, 2, 0),
            // moved by (5, 0, 0) is (5, 2, 0); translating before the rotation would give (0, 7,
            // 0).
            Vector3 moved = Vector3.Transform(new Vector3(1, 0, 0), model.GetWorldTransform());
            Assert.Equal(5, moved.X, 4);
            Assert.Equal(2, moved.Y, 4);
        }

        /// <summary>
        /// Scene content and text that log their updates and draws.
        /// </summary>
        private class LoggedObject : HF3DObject
        {
            /// <summary>
            /// Must be set before Update or Draw, since the overrides add to it without a null
            /// check.
            /// </summary>
            public List<string> Log;

            public override void Update(GameTime gameTime)
            {
                Log.Add("update object");
            }

            public override void Draw(GraphicsDevice device)
            {
                Log.Add("draw object");
            }
        }

        private class LoggedText : HFText
        {
            public List<string> Log;

            public LoggedText() : base("font", "text")
            {
            }

            public override void Update(GameTime gameTime)
            {
                Log.Add("update text");
            }

            public override void Draw(GraphicsDevice device)
            {
                Log.Add("draw text");
            }
        }

        [Fact]
        public void SceneGraphRunsSceneBeforeTextAndClearsOnlyTheScene()
        {
            List<string> log = new List<string>();
            LoggedText text = new LoggedText();
            text.Log = log;
            LoggedObject thing = new LoggedObject();
            thing.Log = log;
            TextMenu menu = new TextMenu("font", Vector2.Zero, 20, new string[] { "one", "two" });
            SceneGraph scene = new SceneGraph();
            scene.AddText(text);
            scene.AddObject(thing);
            scene.Update(new GameTime());
            // A null device is enough because the logged draws never touch it.
            scene.Draw(null);
            // Every scene object updates before any text, and draws follow the same order.
            Assert.Equal(new string[] { "update object", "update text", "draw object", "draw text" }, log.ToArray());

            // The menu's node updates the menu, which puts its highlight back.
            scene.AddMenu(menu);
            // Option 0 is selected at the start; painting it red lets the next update show the
            // highlight is reapplied.
            menu.Options[0].Color = Color.Red;
            scene.Update(new GameTime());
            Assert.NotEqual(Color.Red, menu.Options[0].Color);

            log.Clear();
            scene.Clear();
            scene.Update(new GameTime());
            // Only the text still logs: Clear dropped the object but kept the text.
            Assert.Equal(new string[] { "update text" }, log.ToArray());
        }

        [Fact]
        public void ParticlesFlyAlongTheirVelocityUntilTheirLifetimeEnds()
        {
            LookAtOrigin("particles");
            Engine engine = new Engine();
            TestScreen screen = new TestScreen(engine);
            HFParticleSystem particles = new HFParticleSystem(engine, 10, 0.5f);
            screen.AddParticles(particles);
            List<int> seen = new List<int>();
            screen.Frames = 60;
            screen.OnFrame = delegate(int frame)
            {
                if (frame == 3)
                {
                    particles.AddParticle(Vector3.Zero, new Vector3(4, 0, 0));
                }
                // Run turns off the fixed time step, so each frame's elapsed time is real time;
                // the 20 ms sleep spreads the 60 frames over more than a second for the particle
                // to travel.
                System.Threading.Thread.Sleep(20);
            };
            screen.OnDraw = delegate(GraphicsDevice device)
            {
                Color[] pixels = TestScreen.Pixels(device);
                // x ends as the column of the last non-background pixel in row order, or -1 when
                // nothing was drawn.
                int x = -1;
                for (int i = 0; i < pixels.Length; i++)
                {
                    if (pixels[i] != Color.CornflowerBlue)
                        x = i % 800;
                }
                seen.Add(x);
            };
            TestScreen.Run(engine, screen);

            // Not drawn before it is added, then drawn further right each frame, then gone.
            Assert.Equal(-1, seen[0]);
            List<int> drawn = seen.FindAll(delegate(int x) { return x >= 0; });
            Assert.InRange(drawn.Count, 5, 40);
            // The particle starts at the origin, which the camera puts near column 400.
            Assert.InRange(drawn[0], 398, 410);
            // Velocity 4 on X carries it more than 30 columns right before it disappears.
            Assert.True(drawn[drawn.Count - 1] > drawn[0] + 30);
            Assert.Equal(-1, seen[seen.Count - 1]);
        }
    }
}
