/*
 * Runs the shop screen: a background, three panels (stats, items, misc) and a BACK option, plus a
 * helper sprite that slides in and out. Each frame, selection reads edge-triggered pad and
 * keyboard input to move focus or to open and close panels. update then advances the animation for
 * any panel whose state is stretch or reduce. draw and drawselect render the result. All panel
 * animations share helpanicount and the helper sprite, and stretchstop locks navigation until
 * every panel is back to normal; load must run before update or drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace blocky
{
    class shopmenu
    {
        /// <summary>
        /// Frame counter for helpmananim, shared by every panel animation; it is reset to 0
        /// whenever a panel starts opening or closing and stops advancing after 30.
        /// </summary>
        public int helpanicount = 0;

        /// <summary>
        /// The four focus targets cycled through by selection.
        /// </summary>
        public enum selectypes
        {
            stats,
            item,
            misc,
            back
        }

        /// <summary>
        /// Panel state: normal is at rest, stretch covers both growing and staying open, and reduce
        /// is shrinking back; only update returns a reduce state to normal.
        /// </summary>
        public enum stretchtypes
        {
            normal,
            stretch,
            reduce
        }

        /// <summary>
        /// Each panel has its own state, but stretchstop requires all three to be normal before any
        /// navigation or confirm is accepted.
        /// </summary>
        public stretchtypes statstate = stretchtypes.normal;
        public stretchtypes itemstate = stretchtypes.normal;
        public stretchtypes miscstate = stretchtypes.normal;

        Sprite back = new Sprite();
        /// <summary>
        /// Animated rectangles: update feeds them start and end rectangles plus a step count
        /// through set/setreduce, and drawselect draws the panel texture into get().
        /// </summary>
        public stretch stretchstats = new stretch();
        public stretch stretchitems = new stretch();
        public stretch stretchmisc = new stretch();

        Sprite substat = new Sprite();
        Sprite subitems = new Sprite();
        Sprite submisc = new Sprite();
        public Sprite helpman = new Sprite();

        public selectypes currentlyselected = selectypes.stats;

        /// <summary>
        /// Loads textures and places the panels; the positions here must agree with the rectangles
        /// hard-coded in update, e.g. substat at (61,45) is also the origin of its expanded 836x267
        /// rectangle.
        /// </summary>
        public void load(ContentManager content)
        {
            back.LoadContent(content, "shopbackground");
            substat.LoadContent(content, "lefteye");
            substat.Scale = 1.005f;
            substat.Position = new Vector2(61, 45);

            subitems.LoadContent(content, "righteye");
            subitems.Position = new Vector2(542, 44);
            submisc.LoadContent(content, "mouth");
            submisc.Scale = 1.005f;
            submisc.Position = new Vector2(60, 315);

            helpman.LoadContent(content, "shopman");
            // y 540 is the helper's rest position; update treats a return to exactly this point as
            // the end of a stats or items close.
            helpman.Position = new Vector2(0, 540);
        }



        /// <summary>
        /// Called once per frame; advances whichever panel animations are active, each paired with
        /// a helper slide of 30 helpmananim steps.
        /// </summary>
        public void update(stats.shopselect submenu)
        {
            if(statstate == stretchtypes.stretch)
            {
                // Stats grows from its sprite size to an 836x267 rectangle anchored at its own
                // position over 30 steps, while the helper rises from y 540 to y 362; both calls
                // repeat every frame while open, and the helper stays put once helpanicount passes
                // 30.
                stretchstats.set(substat.Size, new Rectangle((int)substat.Position.X, (int)substat.Position.Y, 836, 267), 30);
                helpmananim(new Vector2(0, 540), new Vector2(0, 362));
            }
            if (statstate == stretchtypes.reduce)
            {
                helpmananim(new Vector2(0, 362), new Vector2(0, 540));
                // Shrinks the same rectangle back to the sprite size; the helper slide runs in the
                // opposite direction over the same 30 frames.
                stretchstats.setreduce(new Rectangle((int)substat.Position.X, (int)substat.Position.Y, 836, 267), substat.Size, 30);
                // Completion is detected by the helper reaching rest rather than by the rectangle,
                // which helpmananim reaches when helpanicount is 30.
                if (helpman.Position == new Vector2(0, 540)) { statstate = stretchtypes.normal; }
            }

            if (itemstate == stretchtypes.stretch)
            {
                helpmananim(new Vector2(0, 540), new Vector2(0, 362));
                // Items grows to an 840x267 rectangle starting at x 534, with its own extra
                // Vector2 argument passed to set.
                stretchitems.set(subitems.Size, new Rectangle(534, 44, 840, 267), 30, new Vector2(59, 43));
            }
            if (itemstate == stretchtypes.reduce)
            {
                helpmananim(new Vector2(0, 362), new Vector2(0, 540));
                // The collapsed target is offset 2 pixels up and left from the sprite position.
                stretchitems.setreduce(new Rectangle(61, 45, 840, 267), new Rectangle((int)subitems.Position.X - 2, (int)subitems.Position.Y-2, subitems.Size.Width, 267), 30, new Vector2(538, 44));
                if (helpman.Position == new Vector2(0, 540)) { itemstate = stretchtypes.normal; }
            }

            if (miscstate == stretchtypes.stretch)
            {
                // Unlike the stats and items panels, the misc helper enters from above, sliding
                // from y -200 to y -2, and the rectangle animation uses 15 steps instead of 30.
                helpmananim(new Vector2(0,-200), new Vector2(0, -2));
                stretchmisc.set(submisc.Size, new Rectangle(60, 315, 840, 227), 15, new Vector2(60, 270));
            }
            if (miscstate == stretchtypes.reduce)
            {
                stretchmisc.setreduce(new Rectangle(60, 270, 840, 227), new Rectangle(59, 315, 840, 182), 15, new Vector2(60, 315));
                helpmananim(new Vector2(0, -2), new Vector2(0, -200));
                // Ends on y <= -200 rather than on an exact position, so the state returns to
                // normal when the helper is fully back off the top.
                if (helpman.Position.Y <= -200) { miscstate = stretchtypes.normal; }
            }
        }

        /// <summary>
        /// Handles one frame of input. Every action fires only on a transition: a key going from up
        /// to down, a button going from released to pressed, or the left stick crossing ±0.5.
        /// Holding an input therefore acts once. Moves and confirms are ignored while stretchstop
        /// is false. Closing a panel with B or Backspace only works when submenu reports that panel
        /// is open.
        /// </summary>
        public void selection(GamePadState currentpad, GamePadState lastpad, KeyboardState currentkey, KeyboardState lastkey, stats.shopselect submenu, PlayerIndex controllingPlayer, gamemode currentgamestate, SoundBank soundbank)
        {   
            // The pad state passed in is replaced by a fresh read for controllingPlayer; lastpad
            // is still compared against it.
            currentpad = GamePad.GetState(controllingPlayer);

            // From stats: up goes to BACK, down to misc, and left or right to items.
            if (currentlyselected == selectypes.stats)
            {
                if (submenu == stats.shopselect.normal)
                {
                    if (((currentpad.ThumbSticks.Left.Y >= 0.5f && lastpad.ThumbSticks.Left.Y < 0.5f)) || (
                    (((currentkey.IsKeyDown(Keys.Up) && lastkey.IsKeyUp(Keys.Up))))) || (currentpad.DPad.Up == ButtonState.Pressed && lastpad.DPad.Up == ButtonState.Released))
                    {
                        if (stretchstop()) { currentlyselected = selectypes.back; soundbank.PlayCue("menumove"); }
                    }
                    if ((((currentpad.ThumbSticks.Left.Y <= -0.5f && lastpad.ThumbSticks.Left.Y > -0.5f)) || (
                    (((currentkey.IsKeyDown(Keys.Down) && lastkey.IsKeyUp(Keys.Down))))) || (currentpad.DPad.Down == ButtonState.Pressed && lastpad.DPad.Down == ButtonState.Released)))
                    {
                        if (stretchstop()) { currentlyselected = selectypes.misc; soundbank.PlayCue("menumove"); }
                    }
                    if ((((currentpad.ThumbSticks.Left.X <= -0.5f && lastpad.ThumbSticks.Left.X > -0.5f)) || (
                    (((currentkey.IsKeyDown(Keys.Left) && lastkey.IsKeyUp(Keys.Left))))) || (currentpad.DPad.Left == ButtonState.Pressed && lastpad.DPad.Left == ButtonState.Released)
                    || (currentpad.DPad.Right == ButtonState.Pressed && lastpad.DPad.Right == ButtonState.Released)) || ((currentpad.ThumbSticks.Left.X >= 0.5f && lastpad.ThumbSticks.Left.X < 0.5f)) || (
                    (((currentkey.IsKeyDown(Keys.Right) && lastkey.IsKeyUp(Keys.Right)))))) 
                    {
                        if (stretchstop()) { currentlyselected = selectypes.item; soundbank.PlayCue("menumove"); }
                    }
                    if ((currentpad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released) || ((currentkey.IsKeyDown(Keys.Enter) && lastkey.IsKeyUp(Keys.Enter))))
                    {

                        // Opening restarts the rectangle animation and helper counter before
                        // setting the state, so update begins both from step 0.
                        if (stretchstop()) { soundbank.PlayCue("menuselect"); stretchstats.reset(); helpanicount = 0; statstate = shopmenu.stretchtypes.stretch; }                    
                    }
                }

                if (submenu == stats.shopselect.stats)
                {
                    if ((currentpad.Buttons.B == ButtonState.Pressed && lastpad.Buttons.B == ButtonState.Released) || ((currentkey.IsKeyDown(Keys.Back) && lastkey.IsKeyUp(Keys.Back))))
                    {
                        // Closing also resets both counters; without the reset, helpanicount would
                        // stay above 30 and the helper would never move back.
                        helpanicount = 0; stretchstats.reset(); statstate = shopmenu.stretchtypes.reduce;
                    }
                }
                lastkey = currentkey;
                lastpad = currentpad;
                // Each branch returns so a focus change made here is not handled again by a later
                // branch in the same call, e.g. stats→misc then misc→back on one press.
                return;
            }

            // From items: up goes to BACK, down to misc, and left or right back to stats.
            if(currentlyselected == selectypes.item)
            {
                if (submenu == stats.shopselect.normal)
                {
                    if (((currentpad.ThumbSticks.Left.Y >= 0.5f && lastpad.ThumbSticks.Left.Y < 0.5f)) || (
                    (((currentkey.IsKeyDown(Keys.Up) && lastkey.IsKeyUp(Keys.Up))))) || (currentpad.DPad.Up == ButtonState.Pressed && lastpad.DPad.Up == ButtonState.Released))
                    {
                        if (stretchstop()) { soundbank.PlayCue("menumove"); currentlyselected = selectypes.back; }
                    }
                    if ((((currentpad.DPad.Down == ButtonState.Pressed && lastpad.DPad.Down == ButtonState.Released)) || (
                    (((currentpad.ThumbSticks.Left.Y <= -0.5f && lastpad.ThumbSticks.Left.Y > -0.5f))))) || (
                    (((currentkey.IsKeyDown(Keys.Down) && lastkey.IsKeyUp(Keys.Down))))))
                    {
                        if (stretchstop()) { soundbank.PlayCue("menumove"); currentlyselected = selectypes.misc; }
                    }
                    if ((((currentpad.ThumbSticks.Left.X <= -0.5f && lastpad.ThumbSticks.Left.X > -0.5f)) || ((currentpad.ThumbSticks.Left.X >= 0.5f && lastpad.ThumbSticks.Left.X < 0.5f)) ||
                    (((currentpad.DPad.Left == ButtonState.Pressed && lastpad.DPad.Left == ButtonState.Released)) || (
                    (((currentpad.DPad.Right == ButtonState.Pressed && lastpad.DPad.Right == ButtonState.Released)) || (
                    (((currentkey.IsKeyDown(Keys.Left) && lastkey.IsKeyUp(Keys.Left)))))) || 
                    (((currentkey.IsKeyDown(Keys.Right) && lastkey.IsKeyUp(Keys.Right))))))))
                    {
                        if (stretchstop()) { soundbank.PlayCue("menumove"); currentlyselected = selectypes.stats; }
                    }
                    if ((currentpad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released) || ((currentkey.IsKeyDown(Keys.Enter) && lastkey.IsKeyUp(Keys.Enter))))
                    {
                        if (stretchstop()) { soundbank.PlayCue("menuselect"); stretchitems.reset(); helpanicount = 0; itemstate = shopmenu.stretchtypes.stretch;  }
                    }
                }
                if (submenu == stats.shopselect.market)
                {
                    if ((currentpad.Buttons.B == ButtonState.Pressed && lastpad.Buttons.B == ButtonState.Released) || ((currentkey.IsKeyDown(Keys.Back) && lastkey.IsKeyUp(Keys.Back))))
                    {
                        stretchitems.reset(); helpanicount = 0; itemstate = shopmenu.stretchtypes.reduce;
                    }
                }
                lastkey = currentkey;
                lastpad = currentpad;
                return;
            }

            // From misc: up goes to stats and down to BACK; there is no horizontal move.
            if (currentlyselected == selectypes.misc)
            {
                if (submenu == stats.shopselect.normal)
                {
                    if (((currentpad.ThumbSticks.Left.Y >= 0.5f && lastpad.ThumbSticks.Left.Y < 0.5f)) || (
                    (((currentkey.IsKeyDown(Keys.Up) && lastkey.IsKeyUp(Keys.Up))))) || (currentpad.DPad.Up == ButtonState.Pressed && lastpad.DPad.Up == ButtonState.Released))
                    {
                        if (stretchstop()) { soundbank.PlayCue("menumove"); currentlyselected = selectypes.stats; }
                    }
                    if ((((currentpad.DPad.Down == ButtonState.Pressed && lastpad.DPad.Down == ButtonState.Released)) || (
                    (((currentpad.ThumbSticks.Left.Y <= -0.5f && lastpad.ThumbSticks.Left.Y > -0.5f))))) || (
                    (((currentkey.IsKeyDown(Keys.Down) && lastkey.IsKeyUp(Keys.Down))))))
                    {
                        if (stretchstop()) { soundbank.PlayCue("menumove"); currentlyselected = selectypes.back; }
                    }
                    if ((currentpad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released) || ((currentkey.IsKeyDown(Keys.Enter) && lastkey.IsKeyUp(Keys.Enter))))
                    {
                        if (stretchstop()) { soundbank.PlayCue("menuselect");  helpanicount = 0; stretchmisc.reset(); miscstate = shopmenu.stretchtypes.stretch; }
                    }
                }

                if (submenu == stats.shopselect.misc)
                {
                    if ((currentpad.Buttons.B == ButtonState.Pressed && lastpad.Buttons.B == ButtonState.Released) || ((currentkey.IsKeyDown(Keys.Back) && lastkey.IsKeyUp(Keys.Back))))
                    {
                        stretchmisc.reset(); helpanicount = 0; miscstate = shopmenu.stretchtypes.reduce;
                    }
                }

                lastkey = currentkey;
                lastpad = currentpad;
                return;
            }

            // BACK: up goes to misc, down wraps to stats, and confirm leaves the shop.
            if (currentlyselected == selectypes.back)
            {
                if (currentpad.ThumbSticks.Left.Y >= 0.5f && lastpad.ThumbSticks.Left.Y < 0.5f)
                {
                    if (stretchstop()) { soundbank.PlayCue("menumove"); currentlyselected = selectypes.misc; }
                }
                if (((currentkey.IsKeyDown(Keys.Up) && lastkey.IsKeyUp(Keys.Up))) || 
                    (currentpad.DPad.Up == ButtonState.Pressed && lastpad.DPad.Up == ButtonState.Released))
                {
                    if (stretchstop()) { soundbank.PlayCue("menumove"); currentlyselected = selectypes.misc; }
                }
                if ((((currentkey.IsKeyDown(Keys.Down) && lastkey.IsKeyUp(Keys.Down))) ||
                    (currentpad.DPad.Down == ButtonState.Pressed && lastpad.DPad.Down == ButtonState.Released)) ||
                    (currentpad.ThumbSticks.Left.Y <= -0.5f && lastpad.ThumbSticks.Left.Y > -0.5f))
                {
                    if (stretchstop()) { soundbank.PlayCue("menumove"); currentlyselected = selectypes.stats; }
                }
                
                if ((currentpad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released) || ((currentkey.IsKeyDown(Keys.Enter) && lastkey.IsKeyUp(Keys.Enter))))
                {
                    // Focus is reset to stats before switching to the level screen, so the next
                    // visit starts on the first panel.
                    if (stretchstop()) { soundbank.PlayCue("menuselect"); currentlyselected = selectypes.stats; currentgamestate.change(gamemode.GameMode.levelscreen); }
                }

                lastkey = currentkey;
                lastpad = currentpad;
                return;
            }
        }

        /// <summary>
        /// Draws only the background; call it before drawselect so the panels and text appear on
        /// top.
        /// </summary>
        public void draw(SpriteBatch batch)
        {
            back.Draw(batch);
        }

        /// <summary>
        /// The focused panel is tinted white and the others LightSlateGray through change. An open
        /// or animating panel is drawn as its texture stretched into its rectangle instead of as
        /// the sprite.
        /// </summary>
        public void drawselect(SpriteBatch batch, text info, stats.shopselect currentmode)
        {
            if(currentlyselected == shopmenu.selectypes.stats)
            {
                // While stats is open, items is drawn first here. The later items branch then
                // skips it, so the greyed items sprite is not painted over the enlarged stats
                // panel.
                if (statstate == shopmenu.stretchtypes.stretch)
                {
                    subitems.change = Color.LightSlateGray;
                    subitems.Draw(batch);
                    batch.Draw(substat.mSpriteTexture, stretchstats.get(), Color.White);
                }
                else if (statstate == shopmenu.stretchtypes.reduce)
                {
                    subitems.change = Color.LightSlateGray;
                    subitems.Draw(batch);
                    batch.Draw(substat.mSpriteTexture, stretchstats.get(), Color.White);
                }
                else
                {
                    substat.change = Color.White;
                    substat.Draw(batch);
                }
            }
            else
            {
                substat.change = Color.LightSlateGray;
                substat.Draw(batch);
            }

            if (currentlyselected == selectypes.item)
            {
                if (itemstate == stretchtypes.stretch || itemstate == stretchtypes.reduce)
                {
                    batch.Draw(subitems.mSpriteTexture, stretchitems.get(), Color.White);
                }
                else
                {
                    subitems.change = Color.White;
                    subitems.Draw(batch);
                }
            }
            else 
            {
                // Items is drawn grey here only when stats is not open, matching the early draw
                // made by the stats branch above.
                if(statstate != stretchtypes.stretch && statstate != stretchtypes.reduce)
                {
                    subitems.change = Color.LightSlateGray;
                    subitems.Draw(batch);
                }
            }
            if (currentlyselected == selectypes.misc)
            {
                if (miscstate == stretchtypes.stretch || miscstate == stretchtypes.reduce)
                {
                    batch.Draw(submisc.mSpriteTexture, stretchmisc.get(), Color.White);
                }
                else
                {
                    submisc.change = Color.White;
                    submisc.Draw(batch);
                }
            }
            else
            {
                if (miscstate != stretchtypes.stretch && miscstate != stretchtypes.reduce)
                {
                    submisc.change = Color.LightSlateGray;
                    submisc.Draw(batch);
                }
            }
            // Labels appear only on the top-level shop view. Each label is centred by subtracting
            // half its measured size, then drawn in black and again in white shifted by about
            // (3,2), giving a drop shadow.
            if (currentmode == stats.shopselect.normal)
            {
                Vector2 temp = info.stringsize("STATS", 2.75f);
                info.Draw(batch, new Vector2(256f, 159f) - temp / 2f, "STATS", Color.Black, 2.75f);
                temp = info.stringsize("ITEMS", 2.75f);
                info.Draw(batch, new Vector2(736f, 159f) - temp / 2f, "ITEMS", Color.Black, 2.75f);
                temp = info.stringsize("MISC", 2.75f);
                info.Draw(batch, new Vector2(479f, 408f) - temp / 2f, "MISC", Color.Black, 2.75f);

                temp = info.stringsize("STATS", 2.75f);
                info.Draw(batch, new Vector2(259f, 161f) - temp / 2f, "STATS", Color.White, 2.75f);
                temp = info.stringsize("ITEMS", 2.75f);
                info.Draw(batch, new Vector2(739f, 161f) - temp / 2f, "ITEMS", Color.White, 2.75f);
                temp = info.stringsize("MISC", 2.75f);
                info.Draw(batch, new Vector2(482f, 410f) - temp / 2f, "MISC", Color.White, 2.75f);

                // BACK is drawn at scale 1.65 behind a 1.5 copy to form an outline; selecting it
                // swaps the two colours so the highlight inverts.
                if(currentlyselected != shopmenu.selectypes.back)
                {
                    info.Draw(batch, new Vector2(info.centrestringX("BACK", 1.65f), 493f), "BACK", new Color(15, 5, 5, 255), 1.65f);
                    info.Draw(batch, new Vector2(info.centrestringX("BACK", 1.5f), 495f), "BACK", Color.White, 1.5f);
                }
                else
                {
                    info.Draw(batch, new Vector2(info.centrestringX("BACK", 1.65f), 493f), "BACK", Color.White, 1.65f);
                    info.Draw(batch, new Vector2(info.centrestringX("BACK", 1.5f), 495f), "BACK", new Color(15, 5, 5, 255), 1.5f);
                }
            }
            // The helper is drawn last so it overlaps the panels.
            helpman.Draw(batch);
        }

        /// <summary>
        /// Linear slide in 30 steps: position = start - (start - finish) / 30 * helpanicount, for
        /// counts 0 to 30 inclusive, then it holds. For example, start (0,540) and finish (0,362)
        /// give steps of about -5.93, so count 15 puts the helper near y 451 and count 30 at y 362.
        /// </summary>
        public void helpmananim(Vector2 start, Vector2 finish)
        {
            if (helpanicount <= 30)
            {
                helpman.Position = start - ((start - finish) / 30) * helpanicount;
                helpanicount++;
            }
        }

        /// <summary>
        /// True only when all three panels are at rest; selection uses it to block movement and
        /// confirms while a panel is animating or open.
        /// </summary>
        public bool stretchstop()
        {
            if(statstate == stretchtypes.normal && miscstate == stretchtypes.normal && itemstate == stretchtypes.normal)
            { return true; }
            else
            {return false;}
        }
    }
}
