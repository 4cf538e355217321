/*
 * Runs the hammer special attack and its aiming circle. updatecircle lets the player steer a
 * circle with the stick or arrow keys until Enter or A is pressed. Then, while the player is in
 * hammer state, update sweeps a wall of hammer sprites leftward. When any hammer reaches the left
 * edge, the attack ends: each fire group and the bosses resolve hits against the larger circle2,
 * the kill gain is shown as a bonus, and the hammer formation is rebuilt for the next use. circle
 * is the steered marker; circle2 is the scaled area that is drawn and passed on for hits.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace blocky
{
    class hammer
    {
        const string asset = "hammers";
        Rectangle source = new Rectangle(0, 0, 200, 200);
        spritelist hammers = new spritelist();
        /// <summary>
        /// Speed and direction handed to the spritelist each frame; the direction points the
        /// hammers to the left.
        /// </summary>
        Vector2 mspeed = new Vector2(350, 0);
        Vector2 mdir = new Vector2(-1, 0);
        float mscale = 0.5f;
        int newanispeed = 3;
        /// <summary>
        /// Full movement speed of the aiming circle. Stick input scales it down.
        /// </summary>
        const float circlespeed = 500f;
        const int MOVE_UP = -1;
        const int MOVE_DOWN = 1;
        const int MOVE_LEFT = -1;
        const int MOVE_RIGHT = 1;
        float newscale;
        /// <summary>
        /// False until the first hammer-state frame has played the trigger cue. It is cleared again
        /// when the sweep ends.
        /// </summary>
        bool ok;
        int newframe;
        int ydist;
        Vector2 newpos;
        /// <summary>
        /// circle is the steered marker. circle2 follows its center at a scale set by the hammer
        /// level.
        /// </summary>
        public Sprite circle = new Sprite();
        public Sprite circle2 = new Sprite();
        Vector2 pad = new Vector2();
        public Vector2 mSpeed;
        public Vector2 mDirection;
        /// <summary>
        /// Loads the hammer strip and both circle textures, then builds the first hammer formation,
        /// so update has sprites to move.
        /// </summary>
        public void load(ContentManager content)
        {
           mcontent = content;
           hammers.load(content, asset, source, mscale);
           circle.LoadContent(content, "circle");
           circle2.LoadContent(content, "circle");
           generatepos();
        }
        ContentManager mcontent;
        /// <summary>
        /// Raised when a sweep finishes; nothing in this class lowers it.
        /// </summary>
        public bool resetbackground;
        int totalpointsgained;
        /// <summary>
        /// The first frame in hammer state only plays the cue. Later frames move and animate the
        /// hammers and rumble whenever the second hammer's frame is 0.
        /// </summary>
        public void update(GameTime time,int elapsed, bPlayer player, fire ball, explode splode, pointtxt bonus, vibrationcontroller vibrates, fire homball, fire chaball, fire snakeball, boss bosses, SoundBank sounds)
        {
               if (player.mCurrentState == bPlayer.State.hammer)
               {
                   if (!ok)
                   {
                       sounds.PlayCue("hammer time trigger");
                       ok = true;
                   }
                   else
                   {
                       hammers.update(time, mspeed, mdir);
                       hammers.animlr(elapsed, 200, 0, 10);
                       if (hammers.sprites.ElementAt(1).frame == 0)
                       {
                           vibrates.setvibe(40, 0.9f, 0.7f);
                       }
                       foreach (Sprite ham in hammers.sprites)
                       {
                           // One hammer at or past the left edge ends the attack for all of them.
                           if (ham.Position.X <= 0f)
                           {
                               player.mCurrentState = bPlayer.State.normal;
                               ok = false;
                               hammers.clear();
                               // Kill totals are read before and after the hit pass, so only this
                               // hammer's kills count. Example: if the weighted kills go from 10
                               // to 13, the bonus text reads 15 (3 * 5).
                               totalpointsgained -= (int)(ball.killed + (homball.killed*homball.multipl) + chaball.killed + (snakeball.killed*snakeball.multipl));
                               ball.updatehammer(player, splode, bonus, circle2);
                               homball.updatehammer(player, splode, bonus, circle2);
                               chaball.updatehammer(player, splode, bonus, circle2);
                               snakeball.updatehammer(player, splode, bonus, circle2);
                               bosses.updateham(circle2);
                               totalpointsgained += (int)(ball.killed + (homball.killed * homball.multipl) + chaball.killed + (snakeball.killed * snakeball.multipl)); 
                               bonus.add(player, player.Position + new Vector2(15f, -20f), ((totalpointsgained*5)).ToString());
                               resetbackground = true;
                               generatepos();
                               totalpointsgained = 0;
                               // The list was just cleared and rebuilt, so the loop stops here.
                               break;
                           }

                       }
                   }
               }
        }
        public void draw(SpriteBatch batch)
        {
            hammers.draw(batch);
        }
        /// <summary>
        /// Centers both circles on startpos plus the skew. circle2's scale uses integer division:
        /// level 0 or 1 gives 1, and level 2 gives 2 ((2+6)/4).
        /// </summary>
        public void setcircle(Vector2 startpos, int hammerlevel, Vector2 playerskew)
        {
            circle2.Scale = (hammerlevel+6)/4;
            circle.Scale = 1f;
            circle.Position = Vector2.Zero;
            circle.Position += startpos - new Vector2(circle.Size.Width / 2, circle.Size.Height / 2)+playerskew;
            circle2.Position = Vector2.Zero;
            circle2.Position += startpos - new Vector2(circle2.Size.Width / 2, circle2.Size.Height / 2)+playerskew;
            circle.visible = true;
        }
        public void updatecircle(GameTime gametime,KeyboardState aCurrentKeyboardState,GamePadState padstate,Vector2 offset,Vector2 camspeed,Vector2 worldsize)
        {
            if (circle.visible)
            {
                UpdateMovement(aCurrentKeyboardState, padstate,gametime,offset,camspeed,worldsize);
                circle.Update(gametime, mSpeed, mDirection);
                // Keeps circle2 centered on circle by shifting it back by half the size difference
                // between the two circles.
                circle2.Position = circle.Position - new Vector2((circle2.Size.Width - circle.Size.Width) / 2, (circle2.Size.Height - circle.Size.Height) / 2);
                // A held Enter key or A button also ends aiming; no press edge is needed.
                if (aCurrentKeyboardState.IsKeyDown(Keys.Enter) || padstate.Buttons.A == ButtonState.Pressed)
                {
                    circle.visible = false;
                }
            }
        }
        
        #region incontrol
        /// <summary>
        /// Turns input into mSpeed and mDirection for circle.Update, then clamps the circle's
        /// position from the last frame. Speed comes from the stick's magnitude when that axis is
        /// non-zero, and is the full 500 otherwise.
        /// </summary>
        private void UpdateMovement(KeyboardState aCurrentKeyboardState, GamePadState padstate,GameTime theGameTime,Vector2 offset,Vector2 camspeed,Vector2 worldsize)
        {
            mSpeed = Vector2.Zero;
            mDirection = Vector2.Zero;
            //movement
            pad = Vector2.Zero;
            pad = padstate.ThumbSticks.Left;
            // Speeds use absolute stick values, because the direction fields carry the sign.
            pad.X = Math.Abs(pad.X);
            pad.Y = Math.Abs(pad.Y);
            if (aCurrentKeyboardState.IsKeyDown(Keys.Left) || padstate.ThumbSticks.Left.X < -0.1f)
            {
                if (padstate.ThumbSticks.Left.X != 0f)
                {
                    mSpeed.X = circlespeed*pad.X;
                }
                else
                {
                    mSpeed.X = circlespeed;
                }
                mDirection.X = MOVE_LEFT;
            }
            else if (aCurrentKeyboardState.IsKeyDown(Keys.Right) || padstate.ThumbSticks.Left.X > 0.1f)
            {
                if (padstate.ThumbSticks.Left.X != 0f)
                {
                    mSpeed.X = circlespeed*pad.X;
                }
                else
                {
                    mSpeed.X = circlespeed;
                }
                mDirection.X = MOVE_RIGHT;
            }
            if (aCurrentKeyboardState.IsKeyDown(Keys.Up) || padstate.ThumbSticks.Left.Y > 0.1f)
            {
                if (padstate.ThumbSticks.Left.Y != 0f)
                {
                    mSpeed.Y = circlespeed*pad.Y;
                }
                else
                {
                    mSpeed.Y = circlespeed;
                }
                mDirection.Y = MOVE_UP;
            }
            else if (aCurrentKeyboardState.IsKeyDown(Keys.Down) || padstate.ThumbSticks.Left.Y < -0.1f)
            {
                if (padstate.ThumbSticks.Left.Y != 0f)
                {
                    mSpeed.Y = circlespeed*pad.Y;
                }
                else
                {
                    mSpeed.Y = circlespeed;
                }
                mDirection.Y = MOVE_DOWN;
            }
            //diag compensation
            if ((mDirection.X != 0) & (mDirection.Y != 0))
            {
                // Diagonal move: with both stick axes active the stick values are used as they
                // are. With keys, each axis gets 500*cos 45° ≈ 353.6, so the combined speed stays
                // at 500.
                if ((pad.X != 0f) & (pad.Y != 0f))
                {
                    mSpeed.Y = circlespeed * pad.Y;
                    mSpeed.X = circlespeed*pad.X;
                }
                else
                {
                    mSpeed.Y = (float)(circlespeed * Math.Sin((double)MathHelper.ToRadians(45)));
                    mSpeed.X = (float)(circlespeed * Math.Cos((double)MathHelper.ToRadians(45)));
                }
            }
            //wall stops
            if (circle.Position.X >= worldsize.X - circle.Size.Width / 2+offset.X)
            {
                // The clamps keep the circle's center between the offset and the offset plus the
                // world size on each axis.
                circle.Position.X = worldsize.X - circle.Size.Width / 2 + offset.X;
            }
            if (circle.Position.X <= -circle.Size.Width / 2 + offset.X)
            {
                circle.Position.X = -circle.Size.Width / 2 + offset.X;
            }
            if (circle.Position.Y >= worldsize.Y - circle.Size.Height / 2 + offset.Y)
            {
                circle.Position.Y = worldsize.Y - circle.Size.Height / 2 + offset.Y;
            }
            if (circle.Position.Y <= -circle.Size.Height / 2 + offset.Y)
            {
                circle.Position.Y = -circle.Size.Height / 2 + offset.Y;
            }
           }
        #endregion
        /// <summary>
        /// Only the scaled circle2 is drawn, and only while aiming is active.
        /// </summary>
        public void drawcircle(SpriteBatch batch)
        {
            if (circle.visible)
            {
                circle2.Draw(batch);
            }
        }
        /// <summary>
        /// Adds seven columns of hammers, with 10 - j hammers in column j, 49 in all. Columns sit
        /// 120 units apart starting at x 985, and each is 0.2 larger in scale. Example: column 3
        /// holds 7 hammers at x 1345, scale 1.1, spaced 540/7 = 77 units apart.
        /// </summary>
        public void generatepos()
        {
            for (int j = 0; j < 7; j++)
            {
                for (int i = 0; i < (10-j); i++)
                {
                    newanispeed = 3;
                    newscale = mscale + (j*0.2f);
                    ydist = (540/(10-j))*i;
                    newpos = new Vector2(985 + (j*120), -25 + ydist);
                    hammers.add(newpos, newscale, source, newframe,newanispeed);
                }
            }
        }
    }
}
