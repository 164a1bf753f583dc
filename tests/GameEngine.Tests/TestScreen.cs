using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameEngine.Screens;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameEngine.Tests
{
    /// <summary>
    /// A screen that logs what the engine hands it and runs a test's steps inside a real Engine:
    /// a call a frame, xdotool input sent at given frames, and the end of the game after the
    /// given number of frames.
    /// </summary>
    public class TestScreen : Screen
    {
        public List<string> Log = new List<string>();
        public Action<int> OnFrame;
        public Action<GraphicsDevice> OnDraw;
        public int Frames = 10;
        public int Updates;
        private Dictionary<int, string> input = new Dictionary<int, string>();
        private int frame;
        private static int runs;
        private static List<Engine> engines = new List<Engine>();

        public TestScreen(Engine engineValue) : base(engineValue)
        {
        }

        public HFScreenEffect Effect
        {
            set { screenEffect = value; }
        }

        /// <summary>
        /// Queues xdotool arguments for the window, sent at the start of the given frame.
        /// </summary>
        public void Send(int atFrame, string arguments)
        {
            input[atFrame] = arguments;
        }

        /// <summary>
        /// Runs the engine. It is neither disposed nor left to the finalizer: MonoGame's DesktopGL
        /// crashes when a finished game's GL context is deleted during the next game, so each run
        /// keeps its window, with a title of its own.
        /// </summary>
        public static void Run(Engine engine, TestScreen screen)
        {
            engines.Add(engine);
            runs++;
            engine.Window.Title = "GameEngineTests" + runs;
            engine.IsFixedTimeStep = false;
            engine.AddScreen(screen);
            engine.Run();
        }

        public static void Xdo(string arguments)
        {
            Process.Start("xdotool", "search --name ^GameEngineTests" + runs + "$ " + arguments).WaitForExit();
            // Time for the events to reach the game, so that the next frame sees them.
            Thread.Sleep(50);
        }

        /// <summary>
        /// Asserts that the log holds these entries in this order, others between them allowed.
        /// </summary>
        public void AssertLogged(params string[] entries)
        {
            int at = -1;
            foreach (string entry in entries)
            {
                at = Log.IndexOf(entry, at + 1);
                Assert.True(at >= 0, entry + " is not logged in order: " + string.Join("|", Log));
            }
        }

        /// <summary>
        /// Runs one frame of the screen's own update without an engine.
        /// </summary>
        public void Step(float seconds)
        {
            Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds)));
        }

        public static Color[] Pixels(GraphicsDevice device)
        {
            Color[] data = new Color[device.PresentationParameters.BackBufferWidth *
                device.PresentationParameters.BackBufferHeight];
            device.GetBackBufferData(data);
            return data;
        }

        public override void Initialize(GraphicsDevice device, ContentManager content)
        {
            Log.Add("initialize");
            base.Initialize(device, content);
        }

        public override void LoadContent(GraphicsDevice device, ContentManager content)
        {
            Log.Add("load");
            base.LoadContent(device, content);
        }

        public override void UpdateInput(GameTime gameTime)
        {
            frame++;
            if (input.ContainsKey(frame))
            {
                Xdo(input[frame]);
            }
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

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            Updates++;
        }

        public override void Draw(GraphicsDevice device)
        {
            base.Draw(device);
            if (OnDraw != null)
            {
                OnDraw(device);
            }
        }

        public override void OnEffectFinished(HFScreenEffect effect)
        {
            Log.Add("finished");
        }

        public override void OnKeyPress(Dictionary<Keys, string> numbers, Dictionary<Keys, string> letters,
            Dictionary<Keys, string> functions, Dictionary<Keys, string> characters, GameTime gameTime)
        {
            LogKeys("press ", numbers, letters, functions, characters);
        }

        public override void OnKeyHeld(Dictionary<Keys, string> numbers, Dictionary<Keys, string> letters,
            Dictionary<Keys, string> functions, Dictionary<Keys, string> characters, GameTime gameTime)
        {
            LogKeys("held ", numbers, letters, functions, characters);
        }

        public override void OnKeyRelease(Dictionary<Keys, string> numbers, Dictionary<Keys, string> letters,
            Dictionary<Keys, string> functions, Dictionary<Keys, string> characters, GameTime gameTime)
        {
            LogKeys("release ", numbers, letters, functions, characters);
        }

        // One entry a key, naming the dictionary it came in: "press letters:A".
        private void LogKeys(string step, Dictionary<Keys, string> numbers, Dictionary<Keys, string> letters,
            Dictionary<Keys, string> functions, Dictionary<Keys, string> characters)
        {
            string[] names = { "numbers:", "letters:", "functions:", "characters:" };
            Dictionary<Keys, string>[] groups = { numbers, letters, functions, characters };
            for (int i = 0; i < groups.Length; i++)
            {
                foreach (string text in groups[i].Values)
                {
                    Log.Add(step + names[i] + text);
                }
            }
        }
    }
}
