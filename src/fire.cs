/*
 * Runs one level's pool of Fireball enemies. Update is the per-frame entry point: it moves,
 * animates and ages each visible ball by a numeric type, tests it against the player for kills,
 * penalties, deaths and near misses, then decides whether to spawn. Spawning goes through
 * ShootFireball, which places this sprite as the launch point, randomizes the launch velocity and
 * speeds up later spawns, then makenewball, which relaunches a hidden pooled ball or loads a new
 * one. Scores, kill streaks and counters are written straight onto the shared bPlayer and onto
 * this object's public fields. reset, worldsix and retro set the spawn tuning before play, and
 * reducespeed slows balls already in flight.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace blocky
{
    class fire : Sprite
    {
        #region Fields

        /// <summary>
        /// Counts spawn calls; rantop grows only on spawns where this is a multiple of 4.
        /// </summary>
        public int rancount;

        Vector2 mDirection = Vector2.Zero;
        /// <summary>
        /// Launch velocity for the next ball, rolled fresh in each ShootFireball; each ball's
        /// magspeed is this divided by 75.
        /// </summary>
        Vector2 mSpeed = Vector2.Zero;

        /// <summary>
        /// Each axis of a launch speed is random in [0, rantop * balance). rantop starts at 3, so
        /// at most 135, and grows by 0.1 every fourth spawn until it reaches ranmax, about 270 at
        /// 6.
        /// </summary>
        float rantop = 3.0f;
        float ranmax = 6.0f;
        float balance = 45.0f;

        Vector2 mStartingPosition = Vector2.Zero;
        /// <summary>
        /// Pool of balls: hidden entries are relaunched before new ones are added, so the list only
        /// grows, to the most balls alive at once.
        /// </summary>
        public List<Fireball> mFireballs = new List<Fireball>();
        public int killed; //kill count, reset while the player is in the normal state
        public int enemycount; //number of enemies removed
        public string spawnsound = "gt stat and buy item"; //name of sound the fireballs make

        /// <summary>
        /// Set by reducespeed and cleared by reset; while set, every new launch velocity is scaled
        /// by 0.95.
        /// </summary>
        private bool speedcard;
        /// <summary>
        /// One collision helper shared by every test in this class and by portal; each test loads
        /// it with xyset first, so it holds only the pair set last.
        /// </summary>
        public collision coll = new collision();
        public bool levelend;
        /// <summary>
        /// Spawn interval, in update counts, for the timer-driven types; ShootFireball lowers it on
        /// each spawn toward a floor of 110 or 170, chosen by sixspawn.
        /// </summary>
        public int ballmaker = 250;  //timer between spawning
        /// <summary>
        /// Scale given to each ball when it is launched; reset puts startscale back.
        /// </summary>
        public float mScale = 0.5f;
        public int mframemax = 5;
        public int mframesize = 100;
        public float speedscale = 1f;
        /// <summary>
        /// Outer radius factor for the magnet's pull test on ordinary balls.
        /// </summary>
        public float magradius = 4.0f;

        //storeage for intial scale when resetting
        public float startscale = 0.5f;

        ContentManager mContentManager;
        Boolean spawntrue;
        Boolean Vibrateon;
        int typee;
        /// <summary>
        /// Near-miss latch: after a CLOSE ONE award closeone stays false, and closetim must count
        /// to 150 on calls without a near miss before it is set again. closetim starts at 150, so
        /// after reset the first award re-arms on the very next call without a near miss; later
        /// awards wait 150 such calls, because closetim was zeroed.
        /// </summary>
        Cue closesound;
        bool closeone = true;
        int closetim = 150;

        /// <summary>
        /// Picks the ballmaker decay schedule in ShootFireball: below 6 it decays faster, down to
        /// 110; from 6 up it decays slower and stops at 170.
        /// </summary>
        public int sixspawn;

        /// <summary>
        /// Multiplier on angry-state and hammer-circle kill rewards; Update sets it to 1.5 for type
        /// 5 and to 2 for types 6 and 8.
        /// </summary>
        public float multipl = 1;

        #endregion

        /// <summary>
        /// Must run before any spawn has to grow the pool, since makenewball loads new balls
        /// through the stored manager and AssetName.
        /// </summary>
        public void Loadall(ContentManager theContentManager, String asset)
        {
            mContentManager = theContentManager;

            this.AssetName = asset;

            foreach (Fireball fire in mFireballs)
            {
                fire.LoadContent(theContentManager, asset, mScale, mframemax, mframesize);
            }
        }

        /// <summary>
        /// Sets the scale for future launches and rescales every pooled ball, hidden ones too.
        /// </summary>
        public void scaleall(float scale)
        {
            mScale = scale;
            foreach (Fireball fire in mFireballs)
            {
                fire.Scale = mScale;
            }
        }

        /// <summary>
        /// Shifts each visible ball together with its snake tail and chain by the same offset, so
        /// the parts stay lined up.
        /// </summary>
        public void moveall(Vector2 move)
        {
            foreach (Fireball fire in mFireballs)
            {
                if (fire.visible == true)
                {
                    fire.Position += move;
                    fire.snaketail.move(move);
                    fire.chain.move(move);
                }
            }
        }

        /// <summary>
        /// For each visible ball, one held by a portal (spiraltrue) only runs updatemaggame. Every
        /// other ball gets movement and lifetime for its type, animation, its own Update, then
        /// collision rules chosen by type and player state. After the loop the spawn test for the
        /// type runs. The update where elapsed is 1 always spawns, and on a nonzero level types 0,
        /// 1 and 3 spawn two balls at a time.
        /// </summary>
        public void Update(GameTime theGameTime, int elapsed, bPlayer player, SoundBank sounds, int type, gamemode place, pointtxt bonus, powerbar powbar, explode splode, int level, Random randgen, gamemode nextplace, PlayerIndex controllingplayer, vibrationcontroller vibrates, Vector2 offset, Vector2 camspeed, Vector2 worldsize, Cue startlev)
        {
            typee = type;
            foreach (Fireball fire in mFireballs)
            {
                if (fire.visible == true)
                {
                    // Lastspiral keeps the previous spiraltrue, so the 50 points come once, on the
                    // update a portal first catches the ball, and not on every update it is held.
                    if (fire.Lastspiral == false && fire.spiraltrue == true)
                    {
                        player.totalscore += 50;
                    }

                    fire.Lastspiral = fire.spiraltrue;
                    if (fire.spiraltrue == true)
                    {
                        fire.updatemaggame(elapsed, camspeed);
                    }
                    else
                    {
                        // Magnet-storm balls live 150 updates, then hide with their counter zeroed
                        // so the pool can relaunch them.
                        if (type == 1) //magnet storm
                        {
                            spawnsound = "magnet";
                            if (fire.spawntime < 150)
                            {
                                fire.spawntime++;
                            }
                            else
                            {
                                fire.visible = false;
                                fire.spawntime = 0;
                            }
                        }


                        // The tail follows the head, and the head moves by the step between two
                        // sine-curve points; the step is added to the position rather than
                        // replacing it.
                        if (type == 5) //snake balls
                        {
                            spawnsound = "snake";
                            if (fire.visible == true)
                            {
                                fire.snaketail.update(fire.Position, fire.Scale, elapsed, player, sounds, vibrates, place, coll, controllingplayer, camspeed);
                                fire.sincurves.nextpos(40, 55);
                                fire.Position = fire.Position + (fire.sincurves.currentvect() - fire.sincurves.lastvect());
                                fire.snaketail.drawok = true;
                            }
                            else
                            {
                                fire.snaketail.drawok = false;
                            }
                        }

                        // Space-horde balls steer along coll.direction(), which is set from ball
                        // to player here. While the player is angry, on about 27% of updates (roll
                        // above 73) the push goes the opposite way: 14 * speedscale plus 1% of the
                        // player's speed.
                        if (type == 6 || type == 8) //space horders
                        {
                            spawnsound = "horders";
                            coll.xyset(fire.Position, player.Position, fire.Size, player.Size);
                            if (player.mCurrentState == bPlayer.State.angry)
                            {
                                if ((randgen.NextDouble() * 100) > 73)
                                {
                                    fire.mSpeed = fire.mSpeed - ((player.mSpeed * 0.01f * speedscale) * coll.direction());
                                    fire.mSpeed = fire.mSpeed - (14f * speedscale * coll.direction());
                                }
                                else if (fire.mSpeed.Y > 1.0f || fire.mSpeed.Y < -1.0f || fire.mSpeed.X < -1.0f || fire.mSpeed.X > 1.0f)
                                {
                                    // Damping only applies while a velocity component is beyond
                                    // ±1, so slow balls keep their velocity.
                                    fire.mSpeed = fire.mSpeed * 0.91f;
                                }
                            }
                            else
                            {
                                // Otherwise, on about 19% of updates, the kick is 22 * speedscale
                                // while ballmaker is above 200 and 32 below that, plus 12 more
                                // once it drops under 170. With speedscale 1 and ballmaker 160, a
                                // kick adds 44 along the direction.
                                if ((randgen.NextDouble() * 100) > 81)
                                {
                                    fire.mSpeed = fire.mSpeed + ((player.mSpeed * 0.0004f) * speedscale * coll.direction());
                                    fire.mSpeed = fire.mSpeed + (((ballmaker > 200) ? 22f : 32f) * speedscale * coll.direction());
                                    if (ballmaker < 170){
                                    fire.mSpeed = fire.mSpeed + (12f * speedscale * coll.direction());}
                                }
                                else if (fire.mSpeed.Y > 1.0f || fire.mSpeed.Y < -1.0f || fire.mSpeed.X < -1.0f || fire.mSpeed.X > 1.0f)
                                {
                                    fire.mSpeed = fire.mSpeed * 0.87f;
                                }
                            }
                        }

                        // Flash balls live 250 updates before hiding for reuse.
                        if (type == 4) //flash balls
                        {
                            spawnsound = "flash";
                            if (fire.spawntime < 250)
                            {
                                fire.spawntime++;
                            }
                            else
                            {
                                fire.visible = false;
                                fire.spawntime = 0;
                            }
                            fire.animlr(elapsed, mframesize, 0, mframemax, 8);
                        }
                        else if (type == 7) //ball and chain
                        {
                            spawnsound = "balland chain";
                            fire.animlr(elapsed, mframesize, 0, mframemax, 10);
                        }
                        else if (type == 5) //snake balls
                        {
                            spawnsound = "snake";
                            multipl = (float)1.5;
                            fire.anim(elapsed, mframesize, 0, mframemax, 10);
                        }
                        else if (type == 2 || type == 3)
                        {
                            fire.animlr(elapsed, mframesize, 0, mframemax, 7);
                        }
                        else
                        {
                            fire.anim(elapsed, mframesize, 0, mframemax, 7);
                        }
                        fire.Update(theGameTime, elapsed, sounds, offset, camspeed, worldsize);

                        // Reloaded with the positions after the ball's own Update, so the hit
                        // tests below use where the ball is now.
                        coll.xyset(fire.Position, player.Position, fire.Size, player.Size);

                        if (type == 4) //flash balls
                        {
                            // A flash hit is ignored only in the aftersheild state. It costs 20
                            // points, floored at 0, and zaps the player.
                            if (player.mCurrentState != bPlayer.State.aftersheild && coll.xycheck() == true)
                            {
                                vibrates.setvibe(25, 0.2f, 1f);
                                fire.visible = false;
                                fire.spawntime = 0;
                                enemycount++;
                                player.zapcount = 0;
                                bonus.add(player, player.Position + new Vector2(-10, -40), "ZAAP!");
                                player.totalscore -= 20;
                                if (player.totalscore < 0)
                                {
                                    player.totalscore = 0;
                                }
                                // nextstate is stored only when the player is not already zapped,
                                // so a second zap keeps the state held before the first one.
                                if (player.mCurrentState != bPlayer.State.zapped)
                                {
                                    sounds.PlayCue("being hit by the zap");
                                    player.nextstate = player.mCurrentState;
                                }
                                player.mCurrentState = bPlayer.State.zapped;
                            }
                        }
                        else if (type == 7) //ball and chain
                        {
                            // Touching the ball itself destroys it for 100 points. Otherwise the
                            // chain is updated, and the near-miss check is rerun against the
                            // chain's ball, because coll is reloaded with that ball's position.
                            if (coll.xycheck() == true)
                            {
                                vibrates.setvibe(30, 0.3f, 0.6f);
                                sounds.PlayCue(spawnsound);
                                fire.visible = false;
                                fire.spawntime = 0;
                                enemycount++;
                                player.totalscore += 100;
                                splode.add(fire.Position);
                                bonus.add(player, player.Position, (100).ToString());
                                fire.chain.reset();
                            }
                            else
                            {
                                fire.chain.update(fire.Position, fire.Size, elapsed, player, sounds, vibrates, place, coll, controllingplayer);
                                fire.chaintrue = true;
                                coll.xyset(fire.chain.ball.Position, player.Position, fire.chain.ball.Size, player.Size);
                                closeonecheck(player, sounds, bonus);
                            }
                        }
                        else
                        {
                            if (player.mCurrentState == bPlayer.State.hammer) //hammer +++++OPP
                            {
                                // In the hammer state a ball dies only while hamhit is set; a
                                // plain touch has no effect.
                                if (player.hamhit == true && coll.xycheck() == true)
                                {
                                    sounds.PlayCue("magnet 3");
                                    fire.visible = false;
                                    fire.spawntime = 0;
                                    killed++;
                                    enemycount++;
                                    // The reward rises with each kill in a row: the third kill
                                    // gives 36 points.
                                    player.totalscore += killed * 12;
                                    splode.add(fire.Position);
                                    bonus.add(player, player.Position, (killed * 12).ToString());
                                }
                            }
                            else if (player.mCurrentState == bPlayer.State.magnet) //magnet
                            {
                                // For horde types a magnet is no protection: a touch within radius
                                // factor 1 costs the hat shield if one is worn, or else starts
                                // dying.
                                if ((type == 6 || type == 8))
                                { //magnet ++++++ OPP
                                    coll.outerset(1);
                                    if (coll.xycheck() == true)
                                    {
                                        if (player.hat == 1)
                                        {
                                            fire.visible = false;
                                            fire.spawntime = 0;
                                            killed++;
                                            enemycount++;
                                            player.hat = 0;
                                            player.mCurrentState = bPlayer.State.aftersheild;
                                            vibrates.setvibe(100, 0.9f, 0.9f);
                                        }
                                        else
                                        {
                                            place.change(gamemode.GameMode.dying);
                                            player.frame = 0;
                                            GamePad.SetVibration(controllingplayer, 1, 1);
                                        }
                                    }
                                }
                                else
                                { //magnet normally
                                    // Two rings: inside radius factor 1.5 the ball is pushed back
                                    // by the player's speed times the frame time; inside magradius
                                    // its velocity is pulled by 5 * magspeed per update on each
                                    // axis.
                                    coll.outerset(1.5f);
                                    if (coll.xycheck() == true)
                                    {
                                        vibrates.setvibe(10, 0.3f, 0.3f);
                                        fire.Position -= (coll.direction() * player.mSpeed * (float)theGameTime.ElapsedGameTime.TotalSeconds);
                                    }
                                    coll.outerset(magradius);
                                    if (coll.xycheck() == true)
                                    {
                                        fire.magreset = true;
                                        fire.mSpeed.X -= ((fire.magspeed.X * 5) * coll.direction().X);
                                        fire.mSpeed.Y -= ((fire.magspeed.Y * 5) * coll.direction().Y);
                                        // Each axis is clamped to ±75 * magspeed, which is that
                                        // axis's launch speed. A launch X speed of 90 gives
                                        // magspeed.X 1.2, so each pull step is 6 and X stays
                                        // within ±90.
                                        if (fire.mSpeed.X >= fire.magspeed.X * 75)
                                        {
                                            fire.mSpeed.X = fire.magspeed.X * 75;
                                        }
                                        if (fire.mSpeed.X <= -fire.magspeed.X * 75)
                                        {
                                            fire.mSpeed.X = -fire.magspeed.X * 75;
                                        }
                                        if (fire.mSpeed.Y >= fire.magspeed.Y * 75)
                                        {
                                            fire.mSpeed.Y = fire.magspeed.Y * 75;
                                        }
                                        if (fire.mSpeed.Y <= -fire.magspeed.Y * 75)
                                        {
                                            fire.mSpeed.Y = -fire.magspeed.Y * 75;
                                        }
                                    }
                                    else
                                    {
                                        // When the ball leaves the pull ring, magreset throws it
                                        // at full launch speed opposite to coll.direction(), once.
                                        if (fire.magreset == true)
                                        {
                                            fire.mSpeed = -coll.direction() * fire.magspeed * 75;
                                            fire.magreset = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (coll.xycheck() == true)
                                {
                                    // An angry touch kills every type except 2 and pays killed *
                                    // 20 * multipl, plus 5 on the power bar. The third kill in a
                                    // row on type 6 pays 3 * 20 * 2 = 120.
                                    if (player.mCurrentState == bPlayer.State.angry && type != 2)
                                    {
                                        vibrates.setvibe(30, 0.3f, 0.6f);
                                        sounds.PlayCue("magnet 3");
                                        fire.visible = false;
                                        fire.spawntime = 0;
                                        killed++;
                                        enemycount++;
                                        player.totalscore += (int)(killed * 20 * multipl);
                                        powbar.barinwidth += 5;
                                        splode.add(fire.Position);
                                        bonus.add(player, player.Position, ((int)(killed * 20 * multipl)).ToString());
                                    }
                                    // A touch in the normal state, or in the magnet state against
                                    // hordes, costs 35 points, but the score never falls below
                                    // beginingscore. When that is 0 the floor is 0, which has the
                                    // same effect.
                                    if (player.mCurrentState == bPlayer.State.normal || (player.mCurrentState == bPlayer.State.magnet && (type == 6 || type == 8)))
                                    {
                                        player.totalscore -= 35;
                                        if (player.beginingscore > player.totalscore)
                                        {
                                            if (player.beginingscore != 0)
                                            {
                                                player.totalscore = player.beginingscore;
                                            }
                                            else
                                            {
                                                player.totalscore = 0;
                                            }
                                        }
                                        // Any CLOSE ONE cue still playing is cut off at once, so
                                        // it does not overlap the too-close cue.
                                        if (closesound != null && closesound.IsPlaying == true)
                                        {
                                            closesound.Stop(AudioStopOptions.Immediate);
                                        }
                                        sounds.PlayCue("too close");
                                        bonus.add(player, player.Position + new Vector2(0, 30), "TOO CLOSE!");
                                        if (player.hat == 1)
                                        {
                                            fire.visible = false;
                                            fire.spawntime = 0;
                                            killed++;
                                            enemycount++;
                                            player.hat = 0;
                                            player.mCurrentState = bPlayer.State.aftersheild;
                                            vibrates.setvibe(100, 0.9f, 0.9f);
                                        }
                                        else
                                        {
                                            place.change(gamemode.GameMode.dying);
                                            player.frame = 0;
                                            GamePad.SetVibration(controllingplayer, 1, 1);
                                        }
                                    }
                                }
                            }
                            // Going back to normal ends the kill streak and throws out any ball
                            // the magnet was holding.
                            if (player.mCurrentState == bPlayer.State.normal)
                            { //reset kill count
                                killed = 0;

                                if (fire.magreset == true)
                                {
                                    fire.mSpeed = -coll.direction() * fire.magspeed * 75;
                                    fire.magreset = false;
                                }
                            }
                            // Near misses are looked for only in these states, and closeonecheck
                            // also requires the normal state before it pays.
                            if (player.mCurrentState == bPlayer.State.normal || (player.mCurrentState == bPlayer.State.magnet && (type == 6 || type == 8)))
                            {
                                closeonecheck(player, sounds, bonus);
                            }
                            if (type == 5) //snake ball
                            {
                                // Each of the first four snake-tail segments gets its own
                                // near-miss test, so tailsprite must hold at least four entries.
                                for (int count = 0; count < 4; count++)
                                {
                                    coll.xyset(fire.snaketail.tailsprite[count].Position, player.Position, fire.snaketail.tailsprite[count].Size, player.Size);
                                    closeonecheck(player, sounds, bonus);
                                }
                            }
                        }
                    }
                }
            }

            if (type == 1)
            {
                spawnsound = "magnet";
                // Random spawn that gets likelier as the world widens: at width 800 the threshold
                // is 978 - 11 = 967, about a 3.3% chance per update, and at 1600 it is 956, about
                // 4.4%.
                spawntrue = (float)randgen.NextDouble() * 1000f > 978f - (worldsize.X / 800f * 11f);
            }

            if (type == 0) //normal balls
            {
                spawnsound = "magnet";
                // Timer types spawn when elapsed is a multiple of their interval. At ballmaker
                // 250, type 0 spawns every 250th update and type 2 every 400th.
                spawntrue = elapsed % ballmaker == 0;
            }

            if (type == 3) //nightmare training ++++++OPP
            {
                spawnsound = "metal balls";
                spawntrue = elapsed % ballmaker == 0;
            }

            if (type == 2) //metal balls +++++OPP
            {
                spawnsound = "metal balls";
                spawntrue = elapsed % (ballmaker + 150) == 0;
            }

            if (type == 4) //flash Balls
            {
                spawnsound = "flash";
                // About 0.6% chance per update.
                spawntrue = (float)randgen.NextDouble() * 1000f > 994.1f;
            }

            if (type == 5) //snake Balls
            {
                spawnsound = "snake";
                spawntrue = elapsed % (ballmaker + 40) == 0;
            }

            if (type == 6) //Space Horders ++++++OPP
            {
                multipl = (float)2;
                spawnsound = "horders";
                spawntrue = elapsed % (ballmaker + 110) == 0;
            }

            if (type == 8) //Space Nightmare ++++++OPP
            {
                multipl = (float)2;
                spawnsound = "horders";
                spawntrue = elapsed % (ballmaker + 100) == 0;
            }

            if (type == 7) //Ball and Chain ++++++OPP
            {
                spawnsound = "balland chain";
                spawntrue = elapsed % ballmaker == 0;
            }

            if (spawntrue == true || elapsed == 1)
            {
                rancount++;

                ShootFireball(sounds, type, randgen, player.Position, coll, player, worldsize, offset, startlev);
                if (level != 0)
                {
                    if (type == 1 || type == 0 || type == 3)
                    {
                        rancount++;
                        ShootFireball(sounds, type, randgen, player.Position, coll, player, worldsize, offset, startlev);
                    }
                }
            }
        }

        /// <summary>
        /// Pays 35 points once when the gap between coll.dist and coll.max is 12 or less in the
        /// normal state. It reads whatever pair coll was loaded with last, so callers must run
        /// xyset first. Re-arming follows the closeone and closetim latch.
        /// </summary>
        void closeonecheck(bPlayer player, SoundBank sounds, pointtxt bonus)
        {
            if ((coll.dist - coll.max) <= 12 && player.mCurrentState == bPlayer.State.normal)
            {
                if (closeone == true)
                {
                    closesound = sounds.GetCue("close one");
                    closesound.Play();
                    player.totalscore += 35;
                    bonus.add(player, player.Position, "CLOSE ONE!");
                    closeone = false;
                }
            }
            else
            {
                if (closeone == false)
                {
                    if (closetim < 150)
                    {
                        closetim += 1;
                    }
                    else
                    {
                        closeone = true;
                        closetim = 0;
                    }
                }
            }
        }

        public Boolean vibe()
        {
            if (Vibrateon == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each visible ball overlapping the hammer circle dies for killed * 5 * multipl. killed
        /// continues the streak counted in Update, so reaching a fourth kill with multipl 2 pays
        /// 40.
        /// </summary>
        public void updatehammer(bPlayer player, explode splode, pointtxt bonus, Sprite circle)
        {
            foreach (Fireball fire in mFireballs)
            {
                if (fire.visible == true)
                {
                    coll.xyset(circle.Position, fire.Position, circle.Size, fire.Size);
                    if (coll.xycheck() == true)
                    {
                        fire.visible = false;
                        fire.spawntime = 0;
                        killed++;
                        enemycount++;
                        player.totalscore += (int)(killed * 5 * multipl);
                        splode.add(fire.Position);
                    }
                }
            }
        }

        /// <summary>
        /// Rolls a launch velocity with both axes zero or above, then moves this sprite, the launch
        /// point, away from the player. Types 6, 8 and 7 start still, and types 4, 1 and 7 appear
        /// at a random spot instead. It then lowers the spawn interval, grows the speed range and
        /// launches through makenewball.
        /// </summary>
        private void ShootFireball(SoundBank sounds, int type, Random randgen, Vector2 playerpos, collision coll, bPlayer player, Vector2 worldsize, Vector2 offset, Cue startlev)
        {
            Boolean makenew = true;

            mSpeed.X = ((float)randgen.NextDouble()) * rantop * balance; //rantop
            mSpeed.Y = ((float)randgen.NextDouble()) * rantop * balance; //rantop
            if (speedcard == true)
            {
                mSpeed = mSpeed * 0.95f;
            }

            if (type == 3)
            {
                // Type 3 picks a whole corner from the player's horizontal half: left half gives
                // the bottom-right corner, otherwise the top-left. Other types choose each axis
                // separately, by the half the player is in on that axis.
                if (playerpos.X - offset.X < worldsize.X / 2)
                {
                    Position.X = worldsize.X + offset.X;
                    Position.Y = worldsize.Y + offset.Y;
                }
                else
                {
                    Position = (new Vector2(0, 0) + offset);
                }
            }
            else
            {
                if (playerpos.X - offset.X < worldsize.X / 2)
                {
                    Position.X = worldsize.X + offset.X;
                }
                else
                {
                    Position.X = (0 + offset.X);
                }
                if (playerpos.Y - offset.Y < worldsize.Y / 2)
                {
                    Position.Y = worldsize.Y + offset.Y;
                }
                else
                {
                    Position.Y = (0 + offset.Y);
                }
            }
            if (type == 6 || type == 8) //spc hrders
            {
                mSpeed = Vector2.Zero;
            }
            if (type == 4 || type == 1 || type == 7)
            {
                Position = getrandloc(player, randgen, worldsize, offset);
            }
            if (type == 7) //balland chain
            {
                mSpeed = Vector2.Zero;
                visible = true;
            }
            // Fast schedule: at 250 each spawn takes 1 + 2 + 1 = 4, from 171 to 200 it takes 2,
            // then 1, stopping at 110. The slow schedule below takes 2 above 200 and 1 from 171 to
            // 200, stopping at 170.
            if (sixspawn < 6)
            {
                if (ballmaker > 110)
                {
                    ballmaker -= 1;
                }
                if (ballmaker > 200)
                {
                    ballmaker -= 2;
                }
                if (ballmaker > 170)
                {
                    ballmaker -= 1;
                }
                if (rantop < ranmax && (rancount % 4 == 0))
                {
                    rantop += 0.1f;
                }
            }
            else
            {
                if (ballmaker > 170)
                {
                    ballmaker -= 1;
                }
                if (ballmaker > 200)
                {
                    ballmaker -= 1;
                }
                if (rantop < ranmax && (rancount % 4 == 0))
                {
                    rantop += 0.1f;
                }
            }
            makenewball(makenew);
            // The spawn cue stays silent while the startlev cue is playing.
            if (startlev.IsPlaying != true)
            {
                sounds.PlayCue(spawnsound);
            }
        }

        /// <summary>
        /// Draws random points inside the world less a 50-unit margin, shifted by offset, and
        /// redraws until the point falls outside an outer radius factor of 8 around the player;
        /// there is no cap on the number of draws.
        /// </summary>
        private Vector2 getrandloc(bPlayer player, Random randgen, Vector2 worldsize, Vector2 offset)
        {
            Vector2 ranloc = Vector2.Zero;
            do
            {
                ranloc = (new Vector2((float)randgen.NextDouble() * (worldsize.X - 50), (float)randgen.NextDouble() * (worldsize.Y - 50)) + offset);
                coll.xyset(ranloc, (player.Position - new Vector2(player.Size.Width / 2, player.Size.Height / 2)), Size, player.Size);
                coll.outerset(8.0f);
            } while (coll.xycheck() == true);

            return ranloc;
        }

        /// <summary>
        /// Relaunches the first hidden ball from the centre of this sprite, clearing its portal
        /// flag and snake-tail timer. Only when none is hidden does it load a new ball and append
        /// it. Both paths set magspeed to the launch velocity over 75, which the magnet clamp in
        /// Update relies on.
        /// </summary>
        private void makenewball(Boolean aCreateNew)
        {
            foreach (Fireball fire in mFireballs)
            {
                if (aCreateNew == true && fire.visible == false)
                {
                    aCreateNew = false;
                    fire.snaketail.timecounter = 0;
                    fire.Fire(Position + new Vector2(Size.Width / 2, Size.Height / 2), mSpeed, new Vector2(1, 1));
                    fire.spiraltrue = false;
                    fire.Scale = mScale;
                    fire.chain.updatepos(fire.Position, fire.Size);
                    fire.magspeed = new Vector2(mSpeed.X / 75, mSpeed.Y / 75);
                    break;
                }
            }
            if (aCreateNew == true)
            {
                Fireball fire = new Fireball();
                fire.LoadContent(mContentManager, AssetName, mScale, mframemax, mframesize);
                fire.Fire(Position + new Vector2(Size.Width / 2, Size.Height / 2), mSpeed, new Vector2(1, 1));
                fire.magspeed = new Vector2(mSpeed.X / 75, mSpeed.Y / 75);
                fire.Scale = mScale;
                fire.chain.updatepos(fire.Position, fire.Size);
                mFireballs.Add(fire);
            }
        }

        /// <summary>
        /// Restores per-level counters and spawn tuning and hides every ball. It sets sixspawn to 0
        /// and ballmaker to 250, so worldsix or retro must be called after it to take effect.
        /// </summary>
        public void reset()
        {
            sixspawn = 0;
            mScale = startscale;
            foreach (Fireball fire in mFireballs)
            {
                fire.visible = false;
                fire.Scale = mScale;
                fire.sincurves.reset();
                fire.snaketail.reset();
                fire.chain.reset();
            }
            closetim = 150;
            rancount = 0;
            enemycount = 0;
            killed = 0;
            rantop = 3.0f; //Random speed multiplier
            ballmaker = 250; //interval for randomly generated balls -- lower == faster spawn
            levelend = false;
            speedscale = 1f;
            Position = Vector2.Zero;
            ranmax = 6.0f;
            speedcard = false;
        }

        /// <summary>
        /// Calls compound: two calls leave ball velocities at 0.67² ≈ 0.45 of what they were and
        /// speedscale at 0.65² ≈ 0.42.
        /// </summary>
        public void reducespeed()
        {
            speedcard = true;
            foreach (Fireball fire in mFireballs)
            {
                fire.mSpeed = fire.mSpeed * 0.67f;
                fire.magspeed = fire.magspeed * 0.67f;
            }
            speedscale = speedscale * 0.65f;
        }

        public override void Draw(SpriteBatch theSpriteBatch)
        {
            // The snake tail is drawn first, and only once its timecounter is positive, so the
            // head draws over it; the chain is drawn last.
            foreach (Fireball aFire in mFireballs)
            {
                if (aFire.visible == true)
                {
                    if (aFire.snaketail.timecounter > 0)
                    {
                        aFire.snaketail.draw(theSpriteBatch);
                    }
                    aFire.Draw(theSpriteBatch);
                    if (aFire.chaintrue == true)
                    {
                        if (aFire.visible == true)
                        {
                            aFire.chain.draw(theSpriteBatch);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// From world 6 up the interval is 300 with the slow decay schedule; below 6 it is 255 +
        /// world with the fast one, so world 3 gives 258.
        /// </summary>
        public void worldsix(int world)
        {
            sixspawn = world;
            if (world >= 6)
            {
                ballmaker = 300;
            }
            else if (world == (6 * 2))
            {
                ballmaker = 280;
            }
            else
            {
                ballmaker = 255 + world;
            }
        }

        /// <summary>
        /// Levels 0 to 4 get 255 to 295 in steps of 10 with the fast schedule; level 5 gets 305,
        /// and any other value gets 300 + changeness, both with the slow schedule. For example 7
        /// gives 307, and -1 gives 299.
        /// </summary>
        public void retro(int changeness)
        {
            sixspawn = 5;
            switch (changeness)
            {
                case 0:
                    ballmaker = 255;
                    break;
                case 1:
                    ballmaker = 265;
                    break;
                case 2:
                    ballmaker = 275;
                    break;
                case 3:
                    ballmaker = 285;
                    break;
                case 4:
                    ballmaker = 295;
                    break;
                case 5:
                    ballmaker = 305;
                    sixspawn = 6;
                    break;
                default:
                    sixspawn = 6;
                    ballmaker = 300 + changeness;
                    break;
            }
        }
    }
}
