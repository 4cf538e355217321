/*
 * Implements the player sprite. Each frame it reads keyboard and gamepad input, moves within the
 * world bounds, runs a small state machine (normal, angry, magnet, zapped, post-shield, dying,
 * hammer) and picks the animation for the current state. Update is the per-frame entry point: it
 * refreshes input, then either holds the player still while zapped or calls UpdateMovement, then
 * animates through Updateanim or, on the hammer level, animham, and finally raises highscore.
 * LoadContent must run before hammerlevel or resethamlevel, because both reuse the ContentManager
 * it stores. dying and dancearound are separate per-frame routines that the caller runs in place
 * of Update.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace blocky{
    class bPlayer : Sprite
    {
        /// <summary>
        /// Texture for normal play, loaded by LoadContent and reloaded by resethamlevel after the
        /// hammer level.
        /// </summary>
        private const string ASSETNAME = "blockynew";
        /// <summary>
        /// Starts at 300, but reset sets it to 275, so later lives move slower unless speedchange
        /// is called.
        /// </summary>
        public float playerspeed = 300;
        private Vector2 pad = Vector2.Zero;
        /// <summary>
        /// Spawn point, also the reference point for every waypoint in dancearound.
        /// </summary>
        private const int START_POSITION_X = 455;
        private const int START_POSITION_Y = 245;


        /// <summary>
        /// Holds the pad read on the previous Update until it is copied into lastpad, which gives
        /// animham a previous/current pair for press detection.
        /// </summary>
        private GamePadState acurrentpad;
        public float speedscale = 1f;

        /// <summary>
        /// Up is negative because screen Y grows downward.
        /// </summary>
        private const int MOVE_UP = -1;
        private const int MOVE_DOWN = 1;
        private const int MOVE_LEFT = -1;
        private const int MOVE_RIGHT = 1;
        private KeyboardState aCurrentKeyboardState;


        public int lives = 3;
        public int spawntime = 0;
        /// <summary>
        /// Counts frames of the post-shield flash; sheildanim compares it with framesize, so 100
        /// doubles as the flash length.
        /// </summary>
        private int aftershieldcount = 0;
        /// <summary>
        /// Width in pixels of one animation frame; Source's X is frame * framesize.
        /// </summary>
        private const int framesize = 100;

        /// <summary>
        /// Set by animham when a hit starts and cleared by hamhitmove once frame 9 is drawn.
        /// </summary>
        public bool hamhit = false;
        /// <summary>
        /// Frames spent in dying; 0 marks the first frame, which plays the sound, and it returns to
        /// 0 when the fall ends.
        /// </summary>
        public int diecount = 0;

        public int hat = 0;

        /// <summary>
        /// Chooses between Updateanim and animham in Update; set only by hammerlevel and
        /// resethamlevel.
        /// </summary>
        private bool hamlevel = false;
        public int beginingscore = 0;
        public int totalscore = 0;
        public int highscore = 0;

        //Created an enum to track the states of the player is in
        public enum State
        {
            normal,
            angry,
            hammer,
            magnet,
            aftersheild,
            dying,
            zapped
        }






        //Initialized the states to the normal state
        public State mCurrentState = State.normal;
        /// <summary>
        /// State restored when a zap ends, so callers must set it before switching to zapped.
        /// </summary>
        public State nextstate;
        public int zapcount = 0;

        public Vector2 mDirection = Vector2.Zero;
        public Vector2 mSpeed = Vector2.Zero;
        public Color blockycol = Color.White;



        private KeyboardState mPreviousKeyboardState;
        private Vector2 mStartingPosition = Vector2.Zero;        
        public bool goldenmode = false;
        /// <summary>
        /// Step index of the dancearound path, running from 0 to 5.
        /// </summary>
        public int movearound = 0;

        private ContentManager mContentManager;
        /// <summary>
        /// Position minus the camera offset passed to UpdateMovement.
        /// </summary>
        public Vector2 screenloc = Vector2.Zero;



        public void LoadContent(ContentManager theContentManager)
        {
            mContentManager = theContentManager;
            this.Position = new Vector2(START_POSITION_X, START_POSITION_Y);
            this.LoadContent(theContentManager, ASSETNAME);
            this.Scale = 0.5f;
            // frame is inherited, so this picks column frame * 100 of the sheet.
            this.Source = new Rectangle(frame * framesize, 0, framesize, Source.Height);

            
        }
        public void changestate(State m)
        {
            this.mCurrentState = m;
          
        }
        /// <summary>
        /// lastpad is overwritten at once with the pad stored from the previous call, so animham
        /// compares against this object's own earlier reading.
        /// </summary>
        public void Update(GameTime theGameTime, int elapsed, GamePadState lastpad, PlayerIndex controllingPlayer, vibrationcontroller vibrates, Vector2 offset, Vector2 camspeed, Vector2 worldsize)
        {
            
            aCurrentKeyboardState = Keyboard.GetState();
            lastpad = acurrentpad;
            acurrentpad = GamePad.GetState(controllingPlayer);


            // zapcount climbs from 0 to 36 while it is at most 35, so the player stays frozen for
            // 37 calls. UpdateMovement is skipped, so position and the shield timer do not
            // advance.
            if (this.mCurrentState == State.zapped) //Checks to see if the player is in the zapped state then it keeps the player for a specific amount of frames
            {
                if (zapcount <= 35)
                {
                    zapcount++;
                }
                else
                {
                    this.mCurrentState = nextstate;
                    zapcount = 0;
                }
                this.mSpeed = new Vector2(0, 0);
            }
            else
            {
                UpdateMovement(aCurrentKeyboardState, acurrentpad, theGameTime, offset, camspeed, worldsize);//If the player is inputting something then the player should move around
            }
            // Only one animation path runs per frame. The hammer path needs lastpad for press
            // detection.
            if (hamlevel == false)
            {

                Updateanim(elapsed); //If the player is in the bonus level the player does not update the animation
            }
            else
            {
                animham(elapsed, 200, 10, 1, lastpad,vibrates); //Animation for the bonus level
            }



            if (totalscore > highscore) //Keeps track of the high score
            {
                highscore = totalscore;
            }

            // Saved after animham so that Space is detected only on the frame it goes down.
            mPreviousKeyboardState = aCurrentKeyboardState; 




        }
        /// <summary>
        /// Speed is rebuilt from zero each call. Keys and D-pad give full playerspeed; a stick past
        /// the 0.1 deadzone scales by its magnitude, e.g. stick X of -0.6 at speed 300 gives
        /// mSpeed.X 180 and mDirection.X -1. Speed stays positive and mDirection carries the sign.
        /// </summary>
        public void UpdateMovement(KeyboardState aCurrentKeyboardState, GamePadState padstate, GameTime theGameTime, Vector2 offset, Vector2 camspeed, Vector2 worldsize)
        {

            //handle movement from keys

            mSpeed = Vector2.Zero;
            mDirection = Vector2.Zero;

            pad = Vector2.Zero;
            pad = padstate.ThumbSticks.Left;
            pad.X = Math.Abs(pad.X);
            pad.Y = Math.Abs(pad.Y);
            // Runs before input handling so the shield timer advances on every frame that is not
            // zapped.
            sheild(); //calls the sheild updater


            //handles left movement
            if (aCurrentKeyboardState.IsKeyDown(Keys.Left)
               || padstate.DPad.Left == ButtonState.Pressed
               || padstate.ThumbSticks.Left.X < -0.1f)
            {
                // Stick input takes priority over the key's full-speed value whenever the stick is
                // off zero on this axis.
                if (padstate.ThumbSticks.Left.X != 0)
                    mSpeed.X = playerspeed * pad.X;
                else
                    mSpeed.X = playerspeed;

                mDirection.X = MOVE_LEFT;
            }
            //handles right movement
            else if (aCurrentKeyboardState.IsKeyDown(Keys.Right)
                     || padstate.DPad.Right == ButtonState.Pressed
                     || padstate.ThumbSticks.Left.X > 0.1f)
            {
                if (padstate.ThumbSticks.Left.X != 0)
                    mSpeed.X = playerspeed * pad.X;
                else
                    mSpeed.X = playerspeed;

                mDirection.X = MOVE_RIGHT;
            }
            //handles up movement
            if (aCurrentKeyboardState.IsKeyDown(Keys.Up)
                || padstate.DPad.Up == ButtonState.Pressed
                || padstate.ThumbSticks.Left.Y > 0.1f)
            {
                if (padstate.ThumbSticks.Left.Y != 0)
                    mSpeed.Y = playerspeed * pad.Y;
                else
                    mSpeed.Y = playerspeed;

                mDirection.Y = MOVE_UP;
            }
            //handles down movement
            else if (aCurrentKeyboardState.IsKeyDown(Keys.Down)
                     || padstate.DPad.Down == ButtonState.Pressed
                     || padstate.ThumbSticks.Left.Y < -0.1f)
            {
                if (padstate.ThumbSticks.Left.Y != 0)
                    mSpeed.Y = playerspeed * pad.Y;
                else
                    mSpeed.Y = playerspeed;

                mDirection.Y = MOVE_DOWN;
            }

            // With keys or D-pad, each axis gets 300·sin(π/4) ≈ 212.1, so the diagonal speed stays
            // 300. With the stick, its raw components are used instead.
            if (mDirection.X != 0 && mDirection.Y != 0) //makes sure that diagonal speed is the same as cardinal directions
            {
                if (pad.X != 0 && pad.Y != 0)

                {
                    mSpeed.Y = playerspeed * pad.Y;
                    mSpeed.X = playerspeed * pad.X;

                }
                else
                {
                    mSpeed.Y = (float)(playerspeed * Math.Sin(MathHelper.PiOver4));
                    mSpeed.X = (float)(playerspeed * Math.Cos(MathHelper.PiOver4));
                }
            }
            // The slowdown factor is 1 − trigger/2: a trigger at 0.6 gives 0.7 and a full pull
            // gives 0.5. Left Control with no trigger also gives 0.5.
            if (aCurrentKeyboardState.IsKeyDown(Keys.LeftControl) || padstate.Triggers.Left > 0.1)//slow down for fine movements
            {
                if (padstate.Triggers.Left != 0)
                {
                    mSpeed = mSpeed * (1 - (padstate.Triggers.Left / 2));
                }
                else
                {
                    mSpeed = mSpeed * 0.5f;
                }
            }
 
            // Position is clamped before this frame's movement is applied, keeping the player
            // inside [offset, offset + worldsize − Size] on each axis.
            if (Position.X >= ((worldsize.X-Size.Width)+offset.X))
            {
                Position.X = (worldsize.X - Size.Width)+offset.X;
            }

            if(Position.X<=offset.X+0)
            {
                Position.X = offset.X+0;

            }
            if (Position.Y >= ((worldsize.Y-Size.Height)+offset.Y))
            {
                Position.Y = (worldsize.Y-Size.Height)+offset.Y;
            }
            if(Position.Y<=offset.Y+0)
            {
                Position.Y = offset.Y+0;
            }
            // An axis gets movement here only when the camera is not moving on it, so while the
            // camera scrolls that axis the player receives no motion from this call.
            if (camspeed.X == 0)
            {
                base.Update(theGameTime, new Vector2(mSpeed.X, 0), mDirection);
            }
            if (camspeed.Y == 0)
            {
                base.Update(theGameTime, new Vector2(0, mSpeed.Y), mDirection);
            }

            // Recomputed after movement so it reflects this frame's position relative to the
            // camera.
            screenloc = Position - offset;

            

        }
        /// <summary>
        /// Outside the post-shield state it keeps the counter at 0 and copies blockycol into
        /// change, so golden color shows through; otherwise it runs the flash.
        /// </summary>
        public void sheild()
        {
            if (this.mCurrentState != State.aftersheild)
            {
                aftershieldcount = 0;
                change = blockycol;
            }
            else
            {
                sheildanim();

            }

            
            
        }
        /// <summary>
        /// Updates only blockycol. The color reaches change later, in sheild or in the angry/magnet
        /// animation, so call setgolden first.
        /// </summary>
        public void goldenblocky()
        {
            if (goldenmode)
            {
                blockycol = Color.Gold;
            }
                else
                {
                    blockycol = Color.White;
                }
            

        }
        public void setgolden(bool what)
        {
            goldenmode = what;
        }

        /// <summary>
        /// Picks an animation by state, passing 0, 400 or 1300 as anim's third argument. Hammer and
        /// dying have no branch, so this call does not animate them.
        /// </summary>
        public void Updateanim(int elapsed)
        {
            if (mCurrentState == State.normal || mCurrentState == State.aftersheild)
            {
                anim(elapsed, framesize, 0, 5, 7);
            }
            else if (mCurrentState == State.angry || mCurrentState == State.magnet)
            {

                change = this.blockycol;



                anim(elapsed, framesize, 400, 5, 7);
            }
            else if (mCurrentState == State.zapped)
            {
                change = Color.White;

                anim(elapsed, framesize, 1300, 5, 2);

            }
            

            

        }
        /// <summary>
        /// Restores spawn position, state, speed and sprite frame after a death. Lives, scores,
        /// diecount and movearound are left as they are.
        /// </summary>
        public void reset(Vector2 worldsize)
        {
            this.goldenblocky();
            Position = new Vector2(START_POSITION_X, START_POSITION_Y);
            mCurrentState = State.normal;
            change = Color.White;
            playerspeed = 275;
            hat = 0;
            zapcount = 0;
            this.Scale = 0.5f;
            // Also clears the zapped timer above so a new life never starts partway through a zap.
            Source = new Rectangle(0, 0, framesize, framesize);
        }

        /// <summary>
        /// Swaps to the hammer sheet with 200-pixel frames. Source X 1800 equals frame 9 × 200, so
        /// the hammer rests on its last frame until a hit.
        /// </summary>
        public void hammerlevel()
        {

            this.LoadContent(mContentManager, "hammers");
            Source = new Rectangle(1800, 0, 200, 200);
            Scale = 0.5f;
            this.change = Color.White;
            mCurrentState = State.hammer;
            frame = 9;
            hamlevel = true;
        }

        /// <summary>
        /// Reverses hammerlevel: reloads the normal texture, frame 0 and normal state, then
        /// reapplies the golden color choice.
        /// </summary>
        public void resethamlevel()
        {
            this.goldenblocky();
            this.LoadContent(mContentManager, ASSETNAME);
            Source = new Rectangle(0, 0, framesize, framesize);

            mCurrentState = State.normal;
            Scale = 0.5f;
            frame = 0;
            change = Color.White;

            hamlevel = false;

            zapcount = 0;


        }

        /// <summary>
        /// Must be called every frame while dying. The step is integer (diecount − 55) / 10: at
        /// diecount 0 it is −5 (rises 5 px), from 46 to 64 it is 0, and at 75 it is 2. The sprite
        /// floats up, pauses, then falls faster until Y passes 600.
        /// </summary>
        public void dying(gamemode place,gamemode nextplace,PlayerIndex controllingplayer,int wave, SoundBank sounds)
        {
            
            if (diecount == 0)
            {
                sounds.PlayCue("dying");
                change = Color.White;
            }

            this.mCurrentState = State.dying;
            if (this.Position.Y > 600)
            {
                diecount = 0;
                GamePad.SetVibration(controllingplayer, 0, 0);
                // When wave is nonzero, nextplace is set to gameover before place moves to the
                // end-of-level stats; at wave 0 only place changes.
                if (wave != 0)
                {
                    nextplace.change(gamemode.GameMode.gameover);
                    place.change(gamemode.GameMode.endlevelstats);
                }
                else
                {
                    place.change(gamemode.GameMode.endlevelstats);
                }
                return;
            }
            else
            {
                Position = Position + new Vector2(0, (diecount - 55) / 10);
            }

            // diecount stands in for elapsed time, so the death animation runs in step with the
            // fall.
            anim(diecount, framesize, 1000, 3, 15);

            diecount++;

        }
        /// <summary>
        /// A hit starts on a rising edge: right trigger crossing 0.5, A going from released to
        /// pressed, or Space going down. Once started, hamhit keeps the animation running on later
        /// frames without input.
        /// </summary>
        public void animham(int elapsed, int framesize, int framemax, int speed,GamePadState lastpad, vibrationcontroller vibrates)
        {
            //checks to see if the hammer punched
            if ((acurrentpad.Triggers.Right >= 0.5f && lastpad.Triggers.Right <= 0.5f) || (acurrentpad.Buttons.A==ButtonState.Pressed&&lastpad.Buttons.A==ButtonState.Released) || (aCurrentKeyboardState.IsKeyDown(Keys.Space) && mPreviousKeyboardState.IsKeyUp(Keys.Space)))
            {
                hamhit = true;
                lastpad = acurrentpad; //update lastpad to current pad
            }
            if (hamhit) //if the hammer is hitting then do the animation
            {
                hamhitmove(elapsed, framesize, framemax, speed,vibrates);
            }
              
            
        }
        /// <summary>
        /// Update passes framesize 200, framemax 10 and speed 1, so this advances on every call.
        /// After hammerlevel, frame is 9, so the first call draws frame 9, clears hamhit and leaves
        /// frame at 10. The next hit wraps to 0 with a vibration, then plays frames 0 to 9.
        /// </summary>
        public void hamhitmove(int elapsed, int framesize, int framemax, int speed,vibrationcontroller vibrates)//animations for the hammer
        {
            if (elapsed % speed == 0)
            {
                if (frame >= framemax)
                {
                    frame = 0;
                    vibrates.setvibe(30, 0.5f, 0.5f);
                }
                if (frame == 9)
                {
                    hamhit = false;
                }
                Source = new Rectangle(frame * framesize, 0, framesize, Source.Height);

                frame++;

            }
        }
        public void speedchange(float newspeed)
        {
            this.playerspeed = newspeed;
        }

        /// <summary>
        /// The counter runs from 0 through 100, giving 101 flash frames, and then the player
        /// returns to normal.
        /// </summary>
        public void sheildanim()
        {
            if (aftershieldcount <= framesize)
            {
                aftershieldcount++;
                animflash();
            }
            else
            {
                this.mCurrentState = State.normal;
                change = Color.White;
            }
        }
        /// <summary>
        /// Call once per frame; returns true only on the frame the loop finishes. Case 0 spends one
        /// frame, then the sprite visits points 45 above, 75 left, 105 below and 75 right of the
        /// spawn point, and ends 30 below it.
        /// </summary>
        public bool dancearound()
        {
            switch (movearound)
            {
                case 0:
                    movearound++;
                    break;
                case 1:
                    Position = movesprite(Position, 1f, new Vector2(START_POSITION_X, START_POSITION_Y-45));
                    if (targetmet(Position, new Vector2(START_POSITION_X, START_POSITION_Y - 45)))
                    {
                        movearound++;
                    }
                    break;
                case 2:
                    Position = movesprite(Position, 1f, new Vector2(START_POSITION_X - 75, START_POSITION_Y+30));
                    if (targetmet(Position, new Vector2(START_POSITION_X - 75, START_POSITION_Y + 30)))
                    {
                        movearound++;
                    }
                    break;
                case 3:
                    Position = movesprite(Position, 1f, new Vector2(START_POSITION_X, START_POSITION_Y + 105));
                    if (targetmet(Position, new Vector2(START_POSITION_X, START_POSITION_Y + 105)))
                    {
                        movearound++;
                    }
                    break;
                case 4:
                    Position = movesprite(Position, 1f, new Vector2(START_POSITION_X + 75, START_POSITION_Y + 30));
                    if (targetmet(Position, new Vector2(START_POSITION_X + 75, START_POSITION_Y + 30)))
                    {
                        movearound++;
                    }
                    break;
                case 5:
                    Position = movesprite(Position, 1f, new Vector2(START_POSITION_X, START_POSITION_Y + 30));
                    if (targetmet(Position, new Vector2(START_POSITION_X, START_POSITION_Y + 30)))
                    {
                        // movearound is set back to 0 so the next call starts the path again.
                        movearound++;
                        movearound = 0;
                        return true;
                    }
                    break;
            }


            
                return false;
            
            
        }
        /// <summary>
        /// Moves up to 4 × speed pixels on each axis toward target, using |cos| and |sin| of the
        /// line's angle. From (455,245) to (455,200), dx is 0, so the float slope is −∞, atan gives
        /// −π/2, and the step is 4 pixels in Y only.
        /// </summary>
        private Vector2 movesprite(Vector2 pos, float speed, Vector2 target)
        {
            float dist = 4;
            Vector2 newpos = Vector2.Zero;
            float slope = 0;
            slope =(float) (Math.Atan((double)((target.Y - pos.Y) / (target.X - pos.X))));

            newpos = pos;
            if (pos.X > target.X)
            {
                newpos.X -= (float)(speed * dist * Math.Sqrt(Math.Pow(Math.Cos(slope), 2))); ;
            }
            else if (pos.X < target.X)
            {
                newpos.X += (float)(speed * dist * Math.Sqrt(Math.Pow(Math.Cos(slope), 2))); ;
            }

            if (pos.Y > target.Y)
            {
                newpos.Y -= (float)(speed * dist * Math.Sqrt(Math.Pow(Math.Sin(slope), 2)));
            }
            else if (pos.Y < target.Y)
            {
                newpos.Y += (float)(speed * dist * Math.Sqrt(Math.Pow(Math.Sin(slope), 2)));
            }

            

            return newpos;
        }
        /// <summary>
        /// Reports true when both axes are strictly within 2 pixels, and snaps Position exactly
        /// onto target so the next leg starts from the waypoint.
        /// </summary>
        private bool targetmet(Vector2 pos, Vector2 target)
        {
            if (pos.X - target.X < 2 && pos.Y - target.Y < 2 && pos.X - target.X > -2 && pos.Y - target.Y > -2)
            {
                Position = target;
                return true;
            }
            else
            {
                return false;
            }


        }

    }
}
