/*
 * Runs the game loop over a list of screens and routes keyboard input to them. The constructor
 * hooks the keyboard's three events, and Initialize starts the keyboard and each screen before
 * base.Initialize. In XNA, base.Initialize goes on to LoadContent, where shaders load ahead of the
 * screens. Each Update polls the keyboard first, then updates the cameras, and only then updates
 * the active screens. Draw clears the frame and draws every screen in the order added.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using GameEngine.Cameras;
using GameEngine.Input;

namespace GameEngine
{
    /// <summary>
    /// The game that runs the screens: it initializes, loads, updates and draws each one, and
    /// hands its keyboard's events to the active screens. Escape is the engine's own key and
    /// ends the game.
    /// </summary>
    public class Engine : Game
    {
        private GraphicsDeviceManager graphics;
        private List<Screen> screens = new List<Screen>();
        private HFKeyboard keyboard = new HFKeyboard();

        public GraphicsDeviceManager Graphics
        {
            get { return graphics; }
        }

        public Engine()
        {
            // XNA needs the graphics device manager created in the constructor, before Run, so
            // that the game gets a device.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            keyboard.OnKeyPress += KeyPress;
            keyboard.OnKeyHeld += KeyHeld;
            keyboard.OnKeyRelease += KeyRelease;
        }

        /// <summary>
        /// Screens are added before Run; they are drawn in the order added.
        /// </summary>
        public void AddScreen(Screen value)
        {
            screens.Add(value);
        }

        protected override void Initialize()
        {
            keyboard.Initialize();
            foreach (Screen s in screens)
            {
                s.Initialize(GraphicsDevice, Content);
            }
            // Loads the content.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            HFShaderManager.LoadGraphicsContent(GraphicsDevice, Content);
            foreach (Screen s in screens)
            {
                s.LoadContent(GraphicsDevice, Content);
            }
        }

        protected override void Update(GameTime gameTime)
        {
            keyboard.Update(gameTime);
            CameraManager.Update(gameTime);
            foreach (Screen s in screens)
            {
                // Inactive screens skip both input polling and Update but are still drawn below.
                // EngineTests expects an inactive screen's square to appear and a screen with
                // Viewable false to show none, and Engine itself does not make that check.
                if (s.Active)
                {
                    s.UpdateInput(gameTime);
                    s.Update(gameTime);
                }
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // The clear runs every frame, so a spot no screen draws on keeps this colour, which
            // EngineTests reads back.
            GraphicsDevice.Clear(Color.CornflowerBlue);
            foreach (Screen s in screens)
            {
                // Later screens draw over earlier ones.
                s.Draw(GraphicsDevice);
            }
            base.Draw(gameTime);
        }

        private void KeyPress(Dictionary<Keys, string> numbers, Dictionary<Keys, string> letters,
            Dictionary<Keys, string> functions, Dictionary<Keys, string> characters, GameTime gameTime)
        {
            // Escape mode: the engine's own key, never handed to the screens.
            if (functions.ContainsKey(Keys.Escape))
            {
                // Exit followed by return means no screen gets this press, not even other keys
                // pressed in the same frame; held and release events are not filtered this way.
                Exit();
                return;
            }
            foreach (Screen s in screens)
            {
                if (s.Active)
                {
                    s.OnKeyPress(numbers, letters, functions, characters, gameTime);
                }
            }
        }

        private void KeyHeld(Dictionary<Keys, string> numbers, Dictionary<Keys, string> letters,
            Dictionary<Keys, string> functions, Dictionary<Keys, string> characters, GameTime gameTime)
        {
            foreach (Screen s in screens)
            {
                if (s.Active)
                {
                    s.OnKeyHeld(numbers, letters, functions, characters, gameTime);
                }
            }
        }

        private void KeyRelease(Dictionary<Keys, string> numbers, Dictionary<Keys, string> letters,
            Dictionary<Keys, string> functions, Dictionary<Keys, string> characters, GameTime gameTime)
        {
            foreach (Screen s in screens)
            {
                if (s.Active)
                {
                    s.OnKeyRelease(numbers, letters, functions, characters, gameTime);
                }
            }
        }
    }
}
