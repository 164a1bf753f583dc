using System;
using System.Diagnostics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameEngine.Tests
{
    /// <summary>
    /// A screen that runs a test's steps inside a real Engine, one call a frame, and ends the game
    /// after the given number of frames.
    /// </summary>
    public class TestScreen : Screen
    {
        public Action<int> OnFrame;
        public Action<GraphicsDevice> OnDraw;
        public int Frames = 10;
        public int Updates;
        public int Draws;
        private int frame;

        public TestScreen(Engine engineValue) : base(engineValue)
        {
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            Updates++;
        }

        public override void Draw(GraphicsDevice device)
        {
            base.Draw(device);
            Draws++;
            if (OnDraw != null)
            {
                OnDraw(device);
            }
        }

        /// <summary>
        /// Runs the engine, calling OnFrame at the start of each frame's update of this screen.
        /// </summary>
        public static void Run(Engine engine, TestScreen screen)
        {
            engine.Window.Title = "GameEngineTests";
            engine.AddScreen(screen);
            engine.Graphics.PreferredBackBufferWidth = 800;
            engine.Graphics.PreferredBackBufferHeight = 600;
            using (engine)
            {
                engine.Run();
            }
        }

        public override void UpdateInput(GameTime gameTime)
        {
            frame++;
            if (OnFrame != null)
            {
                OnFrame(frame);
            }
            if (frame >= Frames)
            {
                engine.Exit();
            }
            base.UpdateInput(gameTime);
        }

        /// <summary>
        /// Sends input to the window with xdotool, which the next frames see.
        /// </summary>
        public static void Xdo(string arguments)
        {
            Process p = Process.Start("xdotool", "search --name GameEngineTests " + arguments);
            p.WaitForExit();
        }

        public static Color Pixel(GraphicsDevice device, int x, int y)
        {
            int width = device.PresentationParameters.BackBufferWidth;
            Color[] data = new Color[width * device.PresentationParameters.BackBufferHeight];
            device.GetBackBufferData(data);
            return data[y * width + x];
        }
    }
}
