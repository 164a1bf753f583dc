/*
 * Builds a single screen that puts one of each engine object on show and wires them to input. The
 * constructor creates and registers everything and ends with TransitionOn. Initialize adds a
 * camera before the base setup, Update feeds the particle system every frame, and OnKeyPress
 * drives the menu and the off transition. The goingOff flag links the transitions: it is set only
 * when T calls TransitionOff, so OnEffectFinished brings the screen back after that effect and
 * does nothing when an on transition finishes, including the first one.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameEngine;
using GameEngine.Cameras;
using GameEngine.Input;
using GameEngine.Menu;
using GameEngine.Objects.Models;
using GameEngine.Particles;
using GameEngine.Screens;
using GameEngine.Sprites;
using GameEngine.Text;

namespace Example
{
    /// <summary>
    /// One screen that uses each part of the engine once.
    /// </summary>
    public class ExampleScreen : Screen
    {
        private TextMenu menu;
        private HFParticleSystem particles;
        private Random random = new Random();
        private bool goingOff;

        public ExampleScreen(Engine engineValue) : base(engineValue)
        {
            HFSprite middle = new HFSprite("white");
            middle.Position = new Vector2(400, 240);
            middle.Scale = new Vector2(8, 8);
            middle.Alignment = 4;
            AddSprite(middle);
            AddText(new HFText("font", "Up/Down: menu  Enter: pick  T: transition  Esc: quit"));
            // The options sit 30 units apart starting at (20, 60), so at y 60, 90 and 120, and
            // Start is highlighted first.
            menu = new TextMenu("font", new Vector2(20, 60), 30, new string[] { "Start", "Options", "Quit" });
            AddMenu(menu);

            HFSoundEffect tone = new HFSoundEffect("tone");
            AddSound(tone);
            HFButton button = new HFButton("white");
            button.Position = new Vector2(20, 400);
            button.Scale = new Vector2(8, 4);
            button.Color = Color.Orange;
            // The handler runs once per press, on the frame the left button goes down over the
            // button's drawn rectangle.
            button.OnClick += delegate(HFButton b, GameTime gameTime)
            {
                tone.Play();
                Console.WriteLine("button clicked");
            };
            AddButton(button);

            HFCursor cursor = new HFCursor();
            HFSprite pointer = new HFSprite("white");
            pointer.Color = Color.Black;
            cursor.SetCursor(pointer);
            AddSprite(pointer);
            AddInputDevice(cursor);

            HF3DModel cube = new HF3DModel("cube");
            cube.Position = new Vector3(6, 0, 0);
            cube.GetDraw = true;
            AddModel(cube);
            particles = new HFParticleSystem(engineValue, 500, 2);
            AddParticles(particles);

            // Over one second, HFScreenEffect's Update shifts the screen's 2D objects up to 800
            // units to the left and back; 0.25 s into a Start they stand 200 units left.
            screenEffect = new HFScreenEffect(this, 1, new Vector2(-800, 0));
            TransitionOn();
        }

        public override void Initialize(GraphicsDevice device, ContentManager content)
        {
            // A matrix camera at (0, 0, 20), turned round to face the origin.
            HFMatrixCamera camera = new HFMatrixCamera(device.Viewport);
            // AddCamera also makes this camera the active one, since the newest added camera
            // becomes active.
            camera.Yaw = MathHelper.Pi;
            CameraManager.AddCamera(camera, "example");
            base.Initialize(device, content);
        }

        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < 3; i++)
            {
                // Three particles leave the origin each frame; Next(-30, 31) gives -30 to 30, so
                // after dividing by 10 each velocity component runs from -3.0 to 3.0 in steps of
                // 0.1.
                particles.AddParticle(Vector3.Zero, new Vector3(random.Next(-30, 31), random.Next(-30, 31),
                    random.Next(-30, 31)) / 10);
            }
            base.Update(gameTime);
        }

        public override void OnEffectFinished(HFScreenEffect effect)
        {
            // Once the screen has gone off, it comes back on.
            if (goingOff)
            {
                goingOff = false;
                TransitionOn();
            }
        }

        public override void OnKeyPress(Dictionary<Keys, string> numbers, Dictionary<Keys, string> letters,
            Dictionary<Keys, string> functions, Dictionary<Keys, string> characters, GameTime gameTime)
        {
            if (functions.ContainsKey(Keys.Up))
                menu.SelectPrevious();
            if (functions.ContainsKey(Keys.Down))
                menu.SelectNext();
            if (functions.ContainsKey(Keys.Enter))
                Console.WriteLine(menu.Options[menu.Selected].Text);
            if (letters.ContainsKey(Keys.T))
            {
                goingOff = true;
                TransitionOff();
            }
            foreach (string letter in letters.Values)
            {
                Console.Write(letter);
            }
        }
    }
}
