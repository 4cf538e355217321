/*
 * A snake-like tail of four sprites that trails a moving point. Each call to moves records the
 * point in a 33-slot ring buffer and places the sprites at the points recorded 8, 16, 24 and 32
 * calls earlier, each slightly smaller than the one before. move and the camera shift translate
 * the sprites and the stored history together, so the trail stays in line with the scrolling
 * world. update runs moves and then tests each segment against the player, either using up the
 * player's hat or switching the game to the dying mode. load must run before anything else, and
 * reset makes the next moves start a fresh trail.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;



namespace blocky
{
    class tail
    {
        public Sprite[] tailsprite = new Sprite[4];
        /// <summary>
        /// 33 slots hold the longest lag, 32 calls, plus the current point.
        /// </summary>
        Vector2[] locations = new Vector2[33];
        public int loccount = 0;
        public int timecounter = 0;
        public bool drawok;
        public void load(ContentManager content)
        {
            for (int loop = 0; loop < 4; loop++)
            {
                tailsprite[loop] = new Sprite();
                tailsprite[loop].LoadContent(content, "snakebod");
                // Starting scales are 0.25, 0.24, 0.23 and 0.22; moves replaces them with values
                // based on its startscale.
                tailsprite[loop].Scale = 0.25f - (loop * 0.01f);
            }
        }
        public void colchange(byte newcol)
        {
            for (int loop = 0; loop < 4; loop++)
            {
                // One value goes into alpha and all three colour channels, so 255 gives an
                // untinted white and lower values darken and fade the tail together.
                tailsprite[loop].change.A = newcol;
                tailsprite[loop].change.R = newcol;
                tailsprite[loop].change.G = newcol;
                tailsprite[loop].change.B = newcol;
            }
        }
        /// <summary>
        /// Shifts the stored history as well as the sprites, so the next moves call places them
        /// along the shifted trail instead of snapping back to the old points.
        /// </summary>
        public void move(Vector2 poschange)
        {
            for (int loop = 0; loop < 4; loop++)
            {
                tailsprite[loop].Position += poschange;
            }
            for (int loop = 0; loop < 33; loop++)
            {
                locations[loop] += poschange;
            }
        }
        public void update(Vector2 position, float startscale, int elapsed, bPlayer player, SoundBank sounds, vibrationcontroller vibrates, gamemode place, collision coll, PlayerIndex controllingplayer, Vector2 camspeed)
        {
            moves(position, startscale, elapsed,camspeed);
            for (int loop = 0; loop < 4; loop++)
            {
                // Each segment is tested on its own. A hit that uses up the hat leaves the state
                // no longer normal, so later segments in the same call are skipped; without a hat,
                // the dying branch runs again for each overlapping segment.
                coll.xyset(tailsprite[loop].Position, player.Position, tailsprite[loop].Size, player.Size);
                if (coll.xycheck())
                {
                    if (player.mCurrentState == bPlayer.State.normal)
                    {
                        if (player.hat == 1)
                        {
                            player.hat = 0;
                            player.mCurrentState = bPlayer.State.aftersheild;
                            // The hat absorbs the hit: it is removed, the player enters the
                            // after-shield state, and the vibration controller starts an effect
                            // that fades over 100 of its updates.
                            vibrates.setvibe(100, 0.9f, 0.9f);
                        }
                        else
                        {
                            place.change(gamemode.GameMode.dying);
                            player.frame = 0;
                            // This vibration goes straight to the gamepad at full strength,
                            // outside the controller's countdown; vibrationcontroller.update
                            // switches the motors off on its next call when no effect is running.
                            GamePad.SetVibration(controllingplayer, 1, 1);
                        }
                    }
                }
            }
        }
        public void moves(Vector2 position, float startscale, int elapsed, Vector2 camspeed)
        {
            // On the first call after load or reset, every slot is filled with the current point,
            // so the segments start stacked on the head instead of at old or zero positions.
            if (timecounter == 0)
            {
                for (int loop = 0; loop < 33; loop++)
                {
                    locations[loop] = position;
                }
                timecounter++;
            }
            locations[loccount] = position;
            // The camera shift is added after the current point is stored, so the newest point is
            // shifted too.
            if (camspeed.X != 0 || camspeed.Y != 0)
                for (int loop = 0; loop < 33; loop++)
                {

                    locations[loop] += camspeed;
                }
            for (int loop = 0; loop < 4; loop++)
            {
                int numb = 0;
                // Segment n reads the point from 8 × (n + 1) calls earlier, wrapping round the
                // ring; with loccount 5, segment 0 reads slot 5 - 8 + 33 = 30 and segment 3 reads
                // slot 6.
                numb = loccount - ((1 + (loop)) * 8);
                if (numb < 0)
                {
                    numb += 33;
                }
                tailsprite[loop].Position = locations[numb];
                tailsprite[loop].Scale = startscale - (loop * 0.01f);
            }
            drawok = true;
            loccount++;
            if (loccount > 32)
            {
                loccount = 0;
            }
        }
        /// <summary>
        /// Works like moves, but writes the current point again after the camera shift, so the
        /// newest slot holds the unshifted point.
        /// </summary>
        public void movements(Vector2 position, float startscale, int elapsed, Vector2 camspeed)
        {
            if (timecounter == 0)
            {
                for (int loop = 0; loop < 33; loop++)
                {
                    locations[loop] = position;
                }
                timecounter++;
            }
            locations[loccount] = position;
            if (camspeed.X != 0 || camspeed.Y != 0)
                for (int loop = 0; loop < 33; loop++)
                {

                    locations[loop] += camspeed;
                }
            locations[loccount] = position;
            for (int loop = 0; loop < 4; loop++)
            {
                int numb = 0;
                numb = loccount - ((1 + (loop)) * 8);
                if (numb < 0)
                {
                    numb += 33;
                }
                tailsprite[loop].Position = locations[numb];
                tailsprite[loop].Scale = startscale - (loop * 0.01f);
            }
            drawok = true;
            loccount++;
            if (loccount > 32)
            {
                loccount = 0;
            }
        }
        public void reset()
        {
            timecounter = 0;
            loccount = 0;
            drawok = false;
        }
        public void draw(SpriteBatch batch)
        {
            if (drawok)
            {
                // Draws from the last segment to the first, so the segment nearest the head is
                // drawn last.
                for (int minloop = 3; minloop >= 0; minloop--)
                {
                    tailsprite[minloop].Draw(batch);
                }
            }
        }
        public void drawend(SpriteBatch batch)
        {
            if (drawok)
            {
                for (int minloop = 3; minloop >= 0; minloop--)
                {
                    // Draws a copy 80 pixels to the right and then restores X, so the stored
                    // positions are unchanged for the next update.
                    tailsprite[minloop].Position.X += 80.0f;
                    tailsprite[minloop].Draw(batch);
                    tailsprite[minloop].Position.X -= 80.0f;
                }
            }
        }
    }
}
