/////////////////////////////////////////////////////////////////////
//  controls                                                       //
//  This class has all of the controls for both player            //
//  Keyboard and Xbox 360 pad.  Has all keys and buttons predefined//
//  Well commented in case you're doing it yourself.//////////////
// could easily be adapted for mouse and joystick ////////////////
///////////////////////////////////////////////////
///////////////////////
//////////////////

using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace blocky
{
    /// <summary>
    /// Turns raw XNA keyboard and gamepad snapshots into yes/no answers for the named keys and
    /// buttons. Call updatekey, updatepad or updateboth once per frame, then ask checkkeys or
    /// checkpad for fresh presses, or checkkeysdwn or checkpaddwn for held input. Each positive
    /// answer reads a new snapshot right away, so checks made later in the same frame see changed
    /// state.
    /// </summary>
    class controls
    {
        // happy case matching - to make checks easier --- have to update to add new buttons of controls ---
        public enum controlkey { enter, backspace, shift, W, A, X, D, up, down, left, right, pause } // add keys here
        /// <summary>
        /// In checkpad and checkpaddwn, X, Y, lb and rb have no case, so checking them always
        /// returns false. Every other member is handled in both methods.
        /// </summary>
        public enum controlpad { A, B, X, Y, lb, rb, start, back, leftanalogueup, leftanaloguedown, leftanalogueleft, leftanalogueright, dirleft, dirright, dirup, dirdown } // add pad buttons here

        // declaring both keyboard state and gamepadstate ////////////////////
        KeyboardState currentkey, lastkey;
        /// <summary>
        /// Same pairing for the gamepad. The thumbstick and button checks compare these two
        /// snapshots.
        /// </summary>
        GamePadState currentpad, lastpad;
        // declare play index of the game pad to use  -- correct is one 360 - you could set to any thou --//
        public PlayerIndex controllingplayer;
        // set the player index for the class
        public void setpad(PlayerIndex p)
        {
            // Until setpad is called, controllingplayer holds the default value of PlayerIndex, so
            // the pad is read for that player.
            controllingplayer = p;
        }
        // update the game pad
        public void updatepad()
        {
            // The old snapshot has to be copied before the new read. With the lines swapped,
            // lastpad would equal currentpad and no edge could ever be seen.
            lastpad = currentpad;
            currentpad = GamePad.GetState(controllingplayer);
        }
        // update the key
        public void updatekey()
        {
            // Same order as updatepad. Calling this twice in one frame makes lastkey and
            // currentkey nearly equal, which hides presses.
            lastkey = currentkey;
            currentkey = Keyboard.GetState();
        }
        // updqte both update key and pad
        public void updateboth()
        {
            // The keyboard is read before the pad. Neither read depends on the other.
            updatekey();
            updatepad();
        }
        // check if a key has been pressed
        public bool checkkeys(controlkey keys)
        {
            bool checker = false;

            // The switch turns the enum into the XNA key to test. Values with no case leave
            // checker false.
            switch (keys)
            {
                case controlkey.backspace:
                    // For example, suppose Back is up last frame and down now. The check returns
                    // true and calls updatekey, so lastkey now has Back down. A second
                    // checkkeys(backspace) in the same frame returns false, so one press acts
                    // once. The same refresh can also hide a fresh press of another key checked
                    // afterwards.
                    if (currentkey.IsKeyDown(Keys.Back) && lastkey.IsKeyUp(Keys.Back)) { updatekey(); checker = true; }
                    break;
                case controlkey.enter:
                    if (currentkey.IsKeyDown(Keys.Enter) && lastkey.IsKeyUp(Keys.Enter)) { updatekey(); checker = true; }
                    break;
                case controlkey.up:
                    if (currentkey.IsKeyDown(Keys.Up) && lastkey.IsKeyUp(Keys.Up)) { updatekey(); checker = true; }
                    break;
                case controlkey.down:
                    if (currentkey.IsKeyDown(Keys.Down) && lastkey.IsKeyUp(Keys.Down)) { updatekey(); checker = true; }
                    break;
                case controlkey.left:
                    if (currentkey.IsKeyDown(Keys.Left) && lastkey.IsKeyUp(Keys.Left)) { updatekey(); checker = true; }
                    break;
                case controlkey.right:
                    if (currentkey.IsKeyDown(Keys.Right) && lastkey.IsKeyUp(Keys.Right)) { updatekey(); checker = true; }
                    break;
                case controlkey.pause:
                    if (currentkey.IsKeyDown(Keys.P) && lastkey.IsKeyUp(Keys.P)) { updatekey(); checker = true; }
                    break;
            }

            // Reaching here without a match, or with a key that has no case, gives false.
            return checker;
        }
        // check if a pad has been used of xbox 360
        public bool checkpad(controlpad pads)
        {
            bool checker = false;

            // Buttons, the D-pad and the left thumbstick are all read from the snapshots of the
            // player set by setpad.
            switch (pads)
            {
                case controlpad.B:
                    // As with the keyboard, a detected press calls updatepad, so the same button
                    // cannot report a second press in that frame.
                    if (currentpad.Buttons.B == ButtonState.Pressed && lastpad.Buttons.B == ButtonState.Released)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.A:
                    if (currentpad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.leftanalogueup:
                    // The stick counts as up once Y reaches 0.5. For example, Y going from 0.3 to
                    // 0.7 returns true, but 0.7 to 0.8 returns false because lastpad was already
                    // past the line. The stick must drop below 0.5 before it can trigger again.
                    if (currentpad.ThumbSticks.Left.Y >= 0.5 && lastpad.ThumbSticks.Left.Y < 0.5)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.leftanaloguedown:
                    // The down direction mirrors up, with the line at -0.5. For example, Y going
                    // from -0.2 to -0.6 returns true.
                    if (currentpad.ThumbSticks.Left.Y <= -0.5 && lastpad.ThumbSticks.Left.Y > -0.5)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.leftanalogueright:
                    if (currentpad.ThumbSticks.Left.X >= 0.5 && lastpad.ThumbSticks.Left.X < 0.5)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.leftanalogueleft:
                    if (currentpad.ThumbSticks.Left.X <= -0.5 && lastpad.ThumbSticks.Left.X > -0.5)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.back:
                    if (currentpad.Buttons.Back == ButtonState.Pressed && lastpad.Buttons.Back == ButtonState.Released)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.start:
                    if (currentpad.Buttons.Start == ButtonState.Pressed && lastpad.Buttons.Start == ButtonState.Released)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.dirdown:
                    if (currentpad.DPad.Down == ButtonState.Pressed && lastpad.DPad.Down == ButtonState.Released)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.dirup:
                    if (currentpad.DPad.Up == ButtonState.Pressed && lastpad.DPad.Up == ButtonState.Released)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.dirleft:
                    if (currentpad.DPad.Left == ButtonState.Pressed && lastpad.DPad.Left == ButtonState.Released)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.dirright:
                    if (currentpad.DPad.Right == ButtonState.Pressed && lastpad.DPad.Right == ButtonState.Released)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
            }

            // This returns false when no edge is found or when the button has no case.
            return checker;
        }
        // check if a key is down rather than having to release keys etc..
        public bool checkkeysdwn(controlkey keys)
        {
            bool checker = false;

            // There is no lastkey test here, so this is true on every frame the key is down. This
            // suits held movement more than single menu steps.
            switch (keys)
            {
                case controlkey.backspace:
                    // updatekey is still called on a match. That pushes the held state into
                    // lastkey, so a checkkeys call for the same key afterwards returns false until
                    // the key is released and pressed again.
                    if (currentkey.IsKeyDown(Keys.Back)) { updatekey(); checker = true; }
                    break;
                case controlkey.enter:
                    if (currentkey.IsKeyDown(Keys.Enter)) { updatekey(); checker = true; }
                    break;
                case controlkey.up:
                    if (currentkey.IsKeyDown(Keys.Up)) { updatekey(); checker = true; }
                    break;
                case controlkey.down:
                    if (currentkey.IsKeyDown(Keys.Down)) { updatekey(); checker = true; }
                    break;
                case controlkey.left:
                    if (currentkey.IsKeyDown(Keys.Left)) { updatekey(); checker = true; }
                    break;
                case controlkey.right:
                    if (currentkey.IsKeyDown(Keys.Right)) { updatekey(); checker = true; }
                    break;
                case controlkey.pause:
                    if (currentkey.IsKeyDown(Keys.P)) { updatekey(); checker = true; }
                    break;
            }

            return checker;
        }
        // check if a pad is down rather than having to release buttons
        public bool checkpaddwn(controlpad pads)
        {
            bool checker = false;

            // This is the held version of checkpad. Thumbstick directions count as held while the
            // axis stays at or beyond plus or minus 0.5.
            switch (pads)
            {
                case controlpad.B:
                    if (currentpad.Buttons.B == ButtonState.Pressed)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.A:
                    if (currentpad.Buttons.A == ButtonState.Pressed)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.leftanalogueup:
                    // updatepad here also moves the current pad state into lastpad. A later
                    // checkpad for the same direction in that frame therefore sees no new edge.
                    if (currentpad.ThumbSticks.Left.Y >= 0.5)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.leftanaloguedown:
                    if (currentpad.ThumbSticks.Left.Y <= -0.5)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.leftanalogueright:
                    if (currentpad.ThumbSticks.Left.X >= 0.5)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.leftanalogueleft:
                    if (currentpad.ThumbSticks.Left.X <= -0.5)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.dirdown:
                    if (currentpad.DPad.Down == ButtonState.Pressed)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.dirup:
                    if (currentpad.DPad.Up == ButtonState.Pressed)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.dirleft:
                    if (currentpad.DPad.Left == ButtonState.Pressed)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.dirright:
                    if (currentpad.DPad.Right == ButtonState.Pressed)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.back:
                    if (currentpad.Buttons.Back == ButtonState.Pressed)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
                case controlpad.start:
                    if (currentpad.Buttons.Start == ButtonState.Pressed)
                    {
                        updatepad();
                        checker = true;
                    }
                    break;
            }

            // This returns false when nothing is held or the button has no case.
            return checker;
        }
        // check both a key and pad below:

        // returns true if either a key or gamepad button has been pressed again different types
        public bool checkboth(controlkey keys, controlpad pads)
        {
            bool checker = false;

            // The || stops early. If the key matches, checkpad never runs and the pad snapshot is
            // not refreshed. If the key does not match, the pad is checked, and a match refreshes
            // it.
            if (checkkeys(keys) || checkpad(pads))
            {
                checker = true;
            }

            return checker;
        }
        // returns true if either a key or gamepad button is down
        public bool checkbothdwn(controlkey keys, controlpad pads)
        {
            bool checker = false;

            // The same early stop applies: a held key skips checkpaddwn entirely, so only the
            // keyboard state is advanced.
            if (checkkeysdwn(keys) || checkpaddwn(pads))
            {
                checker = true;
            }

            return checker;
        }

        /// <summary>
        /// This returns the raw current keyboard snapshot. Callers can use it to test keys that
        /// controlkey does not name, with no edge detection and no refresh.
        /// </summary>
        public KeyboardState returnkey()
        {
            return currentkey;
        }

        /// <summary>
        /// This returns the raw current pad snapshot, which can differ from the previous frame's if
        /// an earlier check in this frame called updatepad.
        /// </summary>
        public GamePadState returnpad()
        {
            return currentpad;
        }
    }
}
