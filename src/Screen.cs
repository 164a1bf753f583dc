/*
 * Holds one game screen's content and passes each frame's work on to it. Text, sprites, menu items
 * and buttons go into the `objects` collection, which is updated, loaded and drawn directly. 3D
 * objects, models and particle systems go into a SceneGraph, which gets the same calls after the
 * 2D pass. Buttons are also registered with the button manager, which is updated with the most
 * recent mouse or cursor device. Input devices are polled separately through UpdateInput, and an
 * optional screenEffect runs transitions together with OffSound and OnSound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using GameEngine.Base2DObject;
using GameEngine.Input;
using GameEngine.Text;
using GameEngine.Particles;
using GameEngine.Objects;
using GameEngine.Objects.Models;
using GameEngine.Cameras;
using System.Collections.ObjectModel;
using GameEngine.Menu;
using GameEngine.Screens;
using GameEngine.Scene;

namespace GameEngine
{
    public class Screen
    {
        private Collection<HFParticleSystem> particles = new Collection<HFParticleSystem>();

        public Collection<HF2DObject> objects = new Collection<HF2DObject>();
        /// <summary>
        /// Models added through AddModel sit both here and in the scene graph, so the scene graph
        /// still drives their update, load and draw.
        /// </summary>
        public List<HF3DModel> models = new List<HF3DModel>();
        public List<HFSoundEffect> sounds = new List<HFSoundEffect>();

        SceneGraph scene;
        private bool viewable;

        protected Engine engine;

        // cause mouse events, by managing the screen's buttons.
        private HFButtonManager buttons;

        private HFInputManager inputs;
        private HFEffectManager effects;
        
        private HFSoundEffect offSound;
        private HFSoundEffect onSound;

        protected HFScreenEffect screenEffect;

        HFMouse mouse;
        bool active = true;

        public bool Viewable
        {
            get { return viewable; }
            set { viewable = value; }
        }
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }
        public HFSoundEffect OffSound
        {
            get { return offSound; }
            set { offSound = value; }
        }
        public HFSoundEffect OnSound
        {
            get { return onSound; }
            set { onSound = value; }
        }

        public Screen(Engine engineValue)
        {
            buttons = new HFButtonManager();
            inputs = new HFInputManager();
            effects = new HFEffectManager();
            engine = engineValue;

            scene=new SceneGraph();
            // Starts true, so Draw renders the screen until a caller sets Viewable to false.
            viewable=true;
        }
        public virtual void OnEffectFinished(HFScreenEffect effect) { }

        public void TransitionOff()
        {
            // Without a screen effect there is no transition, and the off sound is not played
            // either.
            if (screenEffect != null)
            {
                screenEffect.Start();
                if (offSound != null) { offSound.Play(); }
            }
        }
        public void TransitionOn()
        {
            if (screenEffect != null)
            {
                // TransitionOn reverses the same effect that TransitionOff starts, rather than
                // using a separate effect.
                screenEffect.Reverse();
                if (onSound != null) { onSound.Play(); }
            }
        }
        public virtual void Initialize(GraphicsDevice device, ContentManager content)
        {
            inputs.Initialize();
        }

        public void AddObject(HF3DObject value)
        {
            scene.AddObject(value);
        }
        public void AddModel(HF3DModel value)
        { 
            scene.AddObject(value);
            models.Add(value);
        }
        public void AddText(HFText value)
        {
            objects.Add(value);
        }
        public void AddSprite(HF2DObject value)
        { 
            objects.Add(value);
        }
        public void AddMenu(TextMenu value)
        {
            // Only the menu's options are copied into objects, so they update and draw like
            // sprites; the menu object itself is not kept.
            foreach (HF2DObject p in value.Options)
            {
                objects.Add(p);
            }
        }

        public void AddMenu(HF2DMenu value)
        {
            foreach (HF2DMenuOption o in value.Options)
            {
                objects.Add(o.Item);
            }
        }

        public void AddButton(HFButton value)
        {
            buttons.Add(value);
            // The button is also added as a sprite, so it updates and draws with the other 2D
            // objects while the manager handles mouse interaction.
            AddSprite(value);
        }
        public void AddEffect(HFEffect value)
        {
            effects.Add(value);
        }
        public void AddParticles(HFParticleSystem value)
        {
            // The particle system is initialized here, before it enters the scene graph.
            value.Initialize();
            scene.AddParticle(value);
        }
        public void AddSound(HFSoundEffect value)
        {
            sounds.Add(value);
        }
        public void AddInputDevice(HFInputDevice value)
        {
            // This is an exact runtime type check, so subclasses of HFCursor or HFMouse are not
            // kept as the mouse. A later match replaces an earlier one, and every device still
            // reaches the input manager.
            if (value.GetType() == typeof(HFCursor) || value.GetType() == typeof(HFMouse))
            {
                mouse = (HFMouse)value;
            }
           
            inputs.AddDevice(value);
        }

        // Once the screen adds objects, run their update function
        public virtual void Update(GameTime gameTime)
        {
            // The screen effect advances first, then the 2D objects, effects, buttons and scene.
            if (screenEffect != null)
            {
                screenEffect.Update(gameTime);
            }           
            foreach (HF2DObject p in objects)
            {
                p.Update(gameTime);
            }
            effects.Update(gameTime);
            // mouse is null here if no HFMouse or HFCursor device has been added.
            buttons.Update(gameTime, mouse);
            scene.Update(gameTime);  
        }
        public virtual void UpdateInput(GameTime gameTime)
        {
            inputs.Update(gameTime);
        }
        public virtual void LoadContent(GraphicsDevice device, ContentManager content)
        {
            // Only items added before this call get their content loaded; items added afterwards
            // must be loaded some other way.
            foreach (HF2DObject o in objects)
            {
                o.LoadGraphicsContent(device, content);
            }
            foreach (HFSoundEffect p in sounds)
            {
                p.LoadGraphicsContent(device, content);
            }
            scene.LoadGraphicsContent(device, content);
        }
        public virtual void Draw(GraphicsDevice device)
        {
            // A hidden screen skips all drawing, but Update still runs for it.
            if (!viewable)
            {
                return;
            }
            foreach (HF2DObject p in objects)
            {
                p.Draw(device);
            }
            // The scene is drawn after the 2D objects, so 3D content is drawn on top of them where
            // they overlap.
            scene.Draw(device);
        }
        // Provides the screen with our keyboard functions.
        // These functions are intended to contain the in-game functions apart from
        // escape mode settings.
        public virtual void OnKeyPress(Dictionary<Keys, string> numbers,
            Dictionary<Keys, string> letters, Dictionary<Keys, string> functions,
            Dictionary<Keys, string> characters, GameTime gameTime) { }

        /// <summary>
        /// This is an empty hook that subclasses override; it gets the same key dictionaries as
        /// OnKeyPress.
        /// </summary>
        public virtual void OnKeyHeld(Dictionary<Keys, string> numbers,
            Dictionary<Keys, string> letters, Dictionary<Keys, string> functions,
            Dictionary<Keys, string> characters, GameTime gameTime) { }

        public virtual void OnKeyRelease(Dictionary<Keys, string> numbers,
            Dictionary<Keys, string> letters, Dictionary<Keys, string> functions,
            Dictionary<Keys, string> characters, GameTime gameTime) { }
    }
}
