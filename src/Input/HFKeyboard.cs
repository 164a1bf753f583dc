/*
 * Polls the keyboard on each update, compares the keys down now with those down at the previous
 * poll, and sorts them into newly pressed, still held and just released sets. Each set that is not
 * empty is turned by ConvertKeys into four dictionaries of display strings: digits, letters with
 * space, bracketed names of function keys, and punctuation. Each dictionary is passed to the
 * matching event along with the frame's GameTime, in the order press, held, release. The shift,
 * caps lock and case fields are written by Update and read by ConvertKeys, so they must be
 * refreshed before any conversion runs. Initialize sets the baseline snapshot for the first
 * comparison.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.ObjectModel;

namespace GameEngine.Input
{
    /// <summary>
    /// Keyboard device that turns frame-to-frame key state differences into press, held and release
    /// events carrying text-like strings rather than raw key codes.
    /// </summary>
    public class HFKeyboard : HFInputDevice
    {
        /// <summary>
        /// Snapshot from the previous Update, or from Initialize before the first one; every edge
        /// is found by comparing against it.
        /// </summary>
        private KeyboardState lastState;
        /// <summary>
        /// Rebuilt at the start of each Update from lastState and only read within that same call.
        /// </summary>
        private Collection<Keys> lastPressedKeys;

        /// <summary>
        /// Raised at most once per Update, only when at least one key went down since the last poll
        /// and a handler is attached.
        /// </summary>
        public event HFKeyPressHandler OnKeyPress;
        /// <summary>
        /// Raised on every Update in which some key stays down, so a held key is reported again
        /// each frame until it is released.
        /// </summary>
        public event HFKeyHeldHandler OnKeyHeld;
        /// <summary>
        /// Raised once for the frame in which keys that were down at the last poll are found up.
        /// </summary>
        public event HFKeyReleaseHandler OnKeyRelease;

        /// <summary>
        /// Holds the keyboard's caps lock toggle as reported by KeyboardState, which differs from
        /// whether the Caps Lock key is physically down.
        /// </summary>
        private bool capsLock;
        /// <summary>
        /// True while either shift key is down in the current snapshot; it sets the digit-row
        /// symbols and the Tab token.
        /// </summary>
        private bool shift;
        /// <summary>
        /// True when caps lock and shift agree, both on or both off. For example, caps on and shift
        /// down gives lowercase, while caps on and shift up gives uppercase.
        /// </summary>
        private bool lowerCase;

        // These are the keys generating the events
        private Collection<Keys> pressed;
        /// <summary>
        /// Keys down both at the previous poll and now.
        /// </summary>
        private Collection<Keys> held;
        /// <summary>
        /// Keys down at the previous poll but up now.
        /// </summary>
        private Collection<Keys> released;

        /// <summary>
        /// Taking the baseline here means keys already down when the device starts appear as held,
        /// not as newly pressed, on the first Update.
        /// </summary>
        internal override void Initialize()
        {
            lastState = Keyboard.GetState();
        }

        internal override void Update(GameTime gameTime)
        {
            // This single snapshot is used for the pressed keys, the caps lock toggle and, once
            // stored, as the next frame's baseline.
            KeyboardState keyboardState = Keyboard.GetState();
            Collection<Keys> currentPressedKeys = new Collection<Keys>(keyboardState.GetPressedKeys());

            // The keys pressed in the last check
            lastPressedKeys = new Collection<Keys>(lastState.GetPressedKeys());
            // The old snapshot has to be read into lastPressedKeys before it is overwritten here.
            // With the steps reversed, each frame would be compared with itself, every key would
            // show as held, and no press or release would ever be found.
            lastState = keyboardState;

            // Find the pressed, held, and released keys
            pressed = new Collection<Keys>();
            // All three collections are replaced each Update, so no key carries its classification
            // over from an earlier frame.
            held = new Collection<Keys>();
            released = new Collection<Keys>();

            // Each key down now goes into exactly one of held or pressed. For example, if the last
            // poll had {A} and now {A, B} are down, held gets {A} and pressed gets {B}.
            foreach (Keys key in currentPressedKeys)
            {
                if (lastPressedKeys.Contains(key))
                {
                    held.Add(key);
                }
                else
                {
                    pressed.Add(key);
                }
            }

            // Released is the reverse difference: last {A, B} and now {B} gives released {A}.
            // Because both sets are differences between the same two snapshots, a key cannot be
            // pressed and released in the same frame.
            foreach (Keys key in lastPressedKeys)
            {
                if (!currentPressedKeys.Contains(key))
                {
                    released.Add(key);
                }
            }

            // The caps lock state is the keyboard state's toggle, not whether the key is down. Shift
            // and caps lock are refreshed before any event fires, because ConvertKeys reads both.
            capsLock = keyboardState.CapsLock;
            // Shift counts while it is down now, so a shift that goes down in the same frame as a
            // letter still sets that letter's case.
            shift = currentPressedKeys.Contains(Keys.LeftShift) ||
                    currentPressedKeys.Contains(Keys.RightShift);

            // A true XOR inverted: lowercase exactly when caps and shift are in the same state.
            if ((capsLock && shift) || ((!capsLock) && (!shift)))
                lowerCase = true;
            else
                lowerCase = false;

            // Call the events if necessary passing in the converted char values
            if (pressed.Count > 0 && OnKeyPress != null)
            {
                // ConvertKeys creates fresh dictionaries through these out parameters, so each
                // event receives its own instances.
                Dictionary<Keys, string> numbers;
                Dictionary<Keys, string> letters;
                Dictionary<Keys, string> functions;
                Dictionary<Keys, string> characters;
                // Only the newly pressed keys are converted here; held keys go to the separate
                // held event below.
                ConvertKeys(pressed,
                            out numbers, out letters, out functions, out characters);
                // All four dictionaries are passed even if some are empty, for example a single
                // letter press leaves numbers, functions and characters empty.
                OnKeyPress(numbers, letters, functions, characters, gameTime);
            }

            // Because this fires every frame while a key stays down, a handler that appends the
            // strings gets the same letter repeated once per frame.
            if (held.Count > 0 && OnKeyHeld != null)
            {
                Dictionary<Keys, string> numbers;
                Dictionary<Keys, string> letters;
                Dictionary<Keys, string> functions;
                Dictionary<Keys, string> characters;
                ConvertKeys(held,
                            out numbers, out letters, out functions, out characters);
                OnKeyHeld(numbers, letters, functions, characters, gameTime);
            }

            // Released keys are converted with the current shift state, not the state at press
            // time. If Shift and 1 are let go in the same frame, shift is already false, so the
            // release reports numbers "1" even though the press reported characters "!".
            if (released.Count > 0 && OnKeyRelease != null)
            {
                Dictionary<Keys, string> numbers;
                Dictionary<Keys, string> letters;
                Dictionary<Keys, string> functions;
                Dictionary<Keys, string> characters;
                ConvertKeys(released,
                            out numbers, out letters, out functions, out characters);
                OnKeyRelease(numbers, letters, functions, characters, gameTime);
            }
        }

        /// <summary>
        /// Sorts each key into at most one of four dictionaries keyed by the key itself. Keys that
        /// are not matched, or that fall in the no-op group at the end, add nothing, so the
        /// dictionaries can hold fewer entries than the collection has keys.
        /// </summary>
        private void ConvertKeys(Collection<Keys> keys, 
            out Dictionary<Keys, string> numbers,
            out Dictionary<Keys, string> letters,
            out Dictionary<Keys, string> functions,
            out Dictionary<Keys, string> characters)
        {
            // All four out parameters are assigned before the loop, so callers always get non-null
            // dictionaries, empty when no key maps into that group.
            numbers = new Dictionary<Keys,string>();
            letters = new Dictionary<Keys,string>();
            functions = new Dictionary<Keys, string>();
            characters = new Dictionary<Keys,string>(); 

            foreach (Keys key in keys)
            {
                // Top-row digits depend on shift, letters on the combined case flag, and Tab on
                // shift. Numpad digits, the other function keys and the punctuation keys map to
                // one fixed string whatever the modifiers are.
                switch (key)
                {
                    // Numbers
                    case Keys.D0:
                        // With shift down, a top-row digit moves from numbers to characters with
                        // the symbol printed on that key in the US layout. For example, Shift+1
                        // puts "!" in characters and nothing in numbers.
                        if (!shift)
                            numbers.Add(key, "0");
                        else
                            characters.Add(key, ")");
                        break;
                    case Keys.NumPad0:
                        // Numpad digits ignore both shift and caps lock and always land in
                        // numbers.
                        numbers.Add(key, "0");
                        break;

                    case Keys.D1:
                        if (!shift)
                            numbers.Add(key, "1");
                        else
                            characters.Add(key, "!");
                        break;
                    case Keys.NumPad1:
                        numbers.Add(key, "1");
                        break;

                    case Keys.D2:
                        if (!shift)
                            numbers.Add(key, "2");
                        else
                            characters.Add(key, "@");
                        break;
                    case Keys.NumPad2:
                        numbers.Add(key, "2");
                        break;

                    case Keys.D3:
                        if (!shift)
                            numbers.Add(key, "3");
                        else
                            characters.Add(key, "#");
                        break;
                    case Keys.NumPad3:
                        numbers.Add(key, "3");
                        break;

                    case Keys.D4:
                        if (!shift)
                            numbers.Add(key, "4");
                        else
                            characters.Add(key, "$");
                        break;
                    case Keys.NumPad4:
                        numbers.Add(key, "4");
                        break;

                    case Keys.D5:
                        if (!shift)
                            numbers.Add(key, "5");
                        else
                            characters.Add(key, "%");
                        break;
                    case Keys.NumPad5:
                        numbers.Add(key, "5");
                        break;

                    case Keys.D6:
                        if (!shift)
                            numbers.Add(key, "6");
                        else
                            characters.Add(key, "^");
                        break;
                    case Keys.NumPad6:
                        numbers.Add(key, "6");
                        break;

                    case Keys.D7:
                        if (!shift)
                            numbers.Add(key, "7");
                        else
                            characters.Add(key, "&");
                        break;
                    case Keys.NumPad7:
                        numbers.Add(key, "7");
                        break;

                    case Keys.D8:
                        if (!shift)
                            numbers.Add(key, "8");
                        else
                            characters.Add(key, "*");
                        break;
                    case Keys.NumPad8:
                        numbers.Add(key, "8");
                        break;

                    case Keys.D9:
                        if (!shift)
                            numbers.Add(key, "9");
                        else
                            characters.Add(key, "(");
                        break;
                    case Keys.NumPad9:
                        numbers.Add(key, "9");
                        break;

                    // Letters
                    case Keys.A:
                        // Letters use lowerCase, not shift alone. For example, A gives "a" with
                        // caps off and no shift, "A" with shift down, and "a" again with caps on
                        // and shift down.
                        if (lowerCase)
                            letters.Add(key, "a");
                        else
                            letters.Add(key, "A");
                        break;
                    case Keys.B:
                        if (lowerCase)
                            letters.Add(key, "b");
                        else
                            letters.Add(key, "B");
                        break;
                    case Keys.C:
                        if (lowerCase)
                            letters.Add(key, "c");
                        else
                            letters.Add(key, "C");
                        break;
                    case Keys.D:
                        if (lowerCase)
                            letters.Add(key, "d");
                        else
                            letters.Add(key, "D");
                        break;
                    case Keys.E:
                        if (lowerCase)
                            letters.Add(key, "e");
                        else
                            letters.Add(key, "E");
                        break;
                    case Keys.F:
                        if (lowerCase)
                            letters.Add(key, "f");
                        else
                            letters.Add(key, "F");
                        break;
                    case Keys.G:
                        if (lowerCase)
                            letters.Add(key, "g");
                        else
                            letters.Add(key, "G");
                        break;
                    case Keys.H:
                        if (lowerCase)
                            letters.Add(key, "h");
                        else
                            letters.Add(key, "H");
                        break;
                    case Keys.I:
                        if (lowerCase)
                            letters.Add(key, "i");
                        else
                            letters.Add(key, "I");
                        break;
                    case Keys.J:
                        if (lowerCase)
                            letters.Add(key, "j");
                        else
                            letters.Add(key, "J");
                        break;
                    case Keys.K:
                        if (lowerCase)
                            letters.Add(key, "k");
                        else
                            letters.Add(key, "K");
                        break;
                    case Keys.L:
                        if (lowerCase)
                            letters.Add(key, "l");
                        else
                            letters.Add(key, "L");
                        break;
                    case Keys.M:
                        if (lowerCase)
                            letters.Add(key, "m");
                        else
                            letters.Add(key, "M");

                        break;
                    case Keys.N:
                        if (lowerCase)
                            letters.Add(key, "n");
                        else
                            letters.Add(key, "N");
                        break;
                    case Keys.O:
                        if (lowerCase)
                            letters.Add(key, "o");
                        else
                            letters.Add(key, "O");
                        break;
                    case Keys.P:
                        if (lowerCase)
                            letters.Add(key, "p");
                        else
                            letters.Add(key, "P");
                        break;
                    case Keys.Q:
                        if (lowerCase)
                            letters.Add(key, "q");
                        else
                            letters.Add(key, "Q");
                        break;
                    case Keys.R:
                        if (lowerCase)
                            letters.Add(key, "r");
                        else
                            letters.Add(key, "R");
                        break;
                    case Keys.S:
                        if (lowerCase)
                            letters.Add(key, "s");
                        else
                            letters.Add(key, "S");
                        break;
                    case Keys.T:
                        if (lowerCase)
                            letters.Add(key, "t");
                        else
                            letters.Add(key, "T");
                        break;
                    case Keys.U:
                        if (lowerCase)
                            letters.Add(key, "u");
                        else
                            letters.Add(key, "U");
                        break;
                    case Keys.V:
                        if (lowerCase)
                            letters.Add(key, "v");
                        else
                            letters.Add(key, "V");
                        break;
                    case Keys.W:
                        if (lowerCase)
                            letters.Add(key, "w");
                        else
                            letters.Add(key, "W");
                        break;
                    case Keys.X:
                        if (lowerCase)
                            letters.Add(key, "x");
                        else
                            letters.Add(key, "X");
                        break;
                    case Keys.Y:
                        if (lowerCase)
                            letters.Add(key, "y");
                        else
                            letters.Add(key, "Y");
                        break;
                    case Keys.Z:
                        if (lowerCase)
                            letters.Add(key, "z");
                        else
                            letters.Add(key, "Z");
                        break;
                    case Keys.Space:
                        // Space goes into letters rather than characters, so a consumer that
                        // builds text from letters alone still gets spaces.
                        letters.Add(key, " ");
                        break;

                    // Functions
                    case Keys.Delete:
                        // Function keys produce bracketed names, so they cannot be mistaken for
                        // single-character text in the other dictionaries.
                        functions.Add(key, "<DELETE>");
                        break;

                    case Keys.Down:
                        functions.Add(key, "<DOWN>");
                        break;

                    case Keys.Up:
                        functions.Add(key, "<UP>");
                        break;

                    case Keys.Left:
                        functions.Add(key, "<LEFT>");
                        break;

                    case Keys.Right:
                        functions.Add(key, "<RIGHT>");
                        break;

                    case Keys.Enter:
                        functions.Add(key, "<ENTER>");
                        break;

                    case Keys.Tab:
                        // Tab is the only function key whose token depends on shift.
                        if (!shift)
                            functions.Add(key, "<TAB>");
                        else
                            functions.Add(key, "<SHIFT-TAB>");
                        break;

                    case Keys.CapsLock:
                        // The modifier keys are reported as function entries themselves. Pressing
                        // Left Shift alone raises OnKeyPress with "<LEFTSHIFT>" in functions and
                        // the other three dictionaries empty.
                        functions.Add(key, "<CAPSLOCK>");
                        break;
                    case Keys.LeftShift:
                        functions.Add(key, "<LEFTSHIFT>");
                        break;
                    case Keys.RightShift:
                        functions.Add(key, "<RIGHTSHIFT>");
                        break;
                    case Keys.LeftControl:
                        functions.Add(key, "<LEFTCONTROL>");
                        break;
                    case Keys.RightControl:
                        functions.Add(key, "<RIGHTCONTROL>");
                        break;
                    case Keys.LeftAlt:
                        functions.Add(key, "<LEFTALT>");
                        break;
                    case Keys.RightAlt:
                        functions.Add(key, "<RIGHTALT>");
                        break;
                    case Keys.Back:
                        functions.Add(key, "<BACK>");
                        break;
                    case Keys.F1:
                        functions.Add(key, "<F1>");
                        break;
                    case Keys.F2:
                        functions.Add(key, "<F2>");
                        break;
                    case Keys.F3:
                        functions.Add(key, "<F3>");
                        break;
                    case Keys.F4:
                        functions.Add(key, "<F4>");
                        break;
                    case Keys.F5:
                        functions.Add(key, "<F5>");
                        break;
                    case Keys.F6:
                        functions.Add(key, "<F6>");
                        break;
                    case Keys.F7:
                        functions.Add(key, "<F7>");
                        break;
                    case Keys.F8:
                        functions.Add(key, "<F8>");
                        break;
                    case Keys.F9:
                        functions.Add(key, "<F9>");
                        break;
                    case Keys.F10:
                        functions.Add(key, "<F10>");
                        break;
                    case Keys.F11:
                        functions.Add(key, "<F11>");
                        break;
                    case Keys.F12:
                        functions.Add(key, "<F12>");
                        break;
                    case Keys.Escape:
                        functions.Add(key, "<ESCAPE>");
                        break;

                    // Operators and characters
                    case Keys.Decimal:
                        // The punctuation strings ignore shift: OemComma gives "," and OemQuestion
                        // gives "?" whether or not shift is down. Decimal and OemPeriod both
                        // produce ".", and Subtract and OemMinus both produce "-", so the string
                        // alone cannot tell these keys apart.
                        characters.Add(key, ".");
                        break;

                    case Keys.Divide:
                        characters.Add(key, "/");
                        break;

                    case Keys.Multiply:
                        characters.Add(key, "*");
                        break;

                    case Keys.OemBackslash:
                        characters.Add(key, "\\");
                        break;

                    case Keys.OemCloseBrackets:
                        characters.Add(key, "]");
                        break;

                    case Keys.OemComma:
                        characters.Add(key, ",");
                        break;

                    case Keys.OemMinus:
                        characters.Add(key, "-");
                        break;

                    case Keys.OemOpenBrackets:
                        characters.Add(key, "[");
                        break;

                    case Keys.OemPeriod:
                        characters.Add(key, ".");
                        break;

                    case Keys.OemPipe:
                        characters.Add(key, "|");
                        break;

                    case Keys.OemPlus:
                        characters.Add(key, "+");
                        break;

                    case Keys.OemQuestion:
                        characters.Add(key, "?");
                        break;

                    case Keys.OemQuotes:
                        // The value is a single double-quote character, escaped in the literal.
                        characters.Add(key, "\"");
                        break;

                    case Keys.OemSemicolon:
                        characters.Add(key, ";");
                        break;

                    case Keys.OemTilde:
                        // OemTilde maps to "~" in both shifted and unshifted states.
                        characters.Add(key, "~");
                        break;

                    case Keys.Separator:
                        characters.Add(key, "_");
                        break;

                    case Keys.Subtract:
                        characters.Add(key, "-");
                        break;
                        
                    // Not recognized keys
                    case Keys.Add:
                        // Keys in this group, and any key that has no case at all, match nothing
                        // and add no entry. Numpad Add therefore gives no string, although OemPlus
                        // gives "+".
                        break;

                    case Keys.Apps:
                        break;

                    case Keys.Attn:
                        break;

                    case Keys.BrowserBack:
                        break;

                    case Keys.BrowserFavorites:
                        break;

                    case Keys.BrowserForward:
                        break;

                    case Keys.BrowserHome:
                        break;

                    case Keys.BrowserRefresh:
                        break;

                    case Keys.BrowserSearch:
                        break;

                    case Keys.BrowserStop:
                        break;

                    case Keys.Crsel:
                        break;

                    case Keys.Exsel:
                        break;

                    case Keys.Execute:
                        break;

                    case Keys.Help:
                        break;

                    case Keys.Home:
                        break;

                    case Keys.Insert:
                        break;

                    case Keys.Kana:
                        break;

                    case Keys.Kanji:
                        break;

                    case Keys.LaunchApplication1:
                        break;

                    case Keys.LaunchApplication2:
                        break;

                    case Keys.LaunchMail:
                        break;

                    case Keys.LeftWindows:
                        break;

                    case Keys.MediaNextTrack:
                        break;

                    case Keys.MediaPlayPause:
                        break;

                    case Keys.MediaPreviousTrack:
                        break;

                    case Keys.MediaStop:
                        break;

                    case Keys.None:
                        // Keys.None falls into the no-op group as well, so it yields no entry if
                        // it appears.
                        break;

                    case Keys.OemAuto:
                        break;

                    case Keys.OemClear:
                        break;

                    case Keys.OemCopy:
                        break;

                    case Keys.OemEnlW:
                        break;

                    case Keys.Pa1:
                        break;

                    case Keys.PageDown:
                        break;

                    case Keys.PageUp:
                        break;

                    case Keys.Pause:
                        break;

                    case Keys.Play:
                        break;

                    case Keys.Print:
                        break;

                    case Keys.PrintScreen:
                        break;

                    case Keys.ProcessKey:
                        break;

                    case Keys.RightWindows:
                        break;

                    case Keys.Scroll:
                        break;

                    case Keys.Select:
                        break;

                    case Keys.Sleep:
                        break;

                    // The last no-op case; once the switch ends, the loop moves on to the next key
                    // with the four dictionaries otherwise unchanged.
                    case Keys.Zoom:
                        break;
                }
            }
        }
    }
}
