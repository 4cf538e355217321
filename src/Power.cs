/*
 * Runs a pool of collectible pickups that all share one kind, chosen per call by an integer type
 * from 1 to 8. Update picks the spawn cue and decides whether to spawn this frame. It then ages,
 * animates and collision-tests each visible pooled Fireball, applies that type's reward when the
 * player touches one, and spawns last. ShootFireball reuses the first hidden Fireball or grows the
 * pool, placing it with getrandloc away from the player. setluck or setluckr tune speedscale, luck
 * and monekyvalue, which drive spawn rates and point value. LoadContent must run before the first
 * spawn, because new Fireballs load from the content manager and asset it stores.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace blocky
{
    class power : Sprite
    {
        #region Fields
        Vector2 mDirection = Vector2.Zero;
        /// <summary>
        /// Velocity of the most recent spawn; ShootFireball rebuilds it on every spawn.
        /// </summary>
        Vector2 mSpeed = Vector2.Zero;
        /// <summary>
        /// Counts spawns across the whole run; reset leaves it untouched.
        /// </summary>
        public int count;
        public int stime;
        /// <summary>
        /// rantop times balance is 112.5, the upper bound of each random speed component in
        /// ShootFireball.
        /// </summary>
        private float rantop = 2.5f;
        private float balance = 45;
        private Vector2 mStartingPosition = Vector2.Zero;
        /// <summary>
        /// Only the type branches in Update assign this. A type matching none of them keeps the
        /// previous call's value.
        /// </summary>
        private bool spawntrue;
        private int framesize;
        private int framemax;
        /// <summary>
        /// Adds monekyvalue for each type-1 pickup collected; reset clears it.
        /// </summary>
        public int pointcount;
        /// <summary>
        /// Set when a magnet pickup is collected and consumed once by checkpowmag.
        /// </summary>
        private bool magcheck;
        /// <summary>
        /// Cue played on every spawn; Update overwrites it from the type on each call.
        /// </summary>
        public string spawnsound="points";
        #endregion

        /// <summary>
        /// The pool grows and never shrinks; hidden entries are reused before a new one is added.
        /// </summary>
        private List<Fireball> mFireballs = new List<Fireball>();
        /// <summary>
        /// Shared collision helper, so every use sets its positions and margin again before calling
        /// xycheck.
        /// </summary>
        collision coll = new collision();
        private ContentManager mContentManager;
        /// <summary>
        /// Frames since the last spawn, used only by the 1-up gate. It only advances on type 7
        /// calls and is zeroed by any spawn.
        /// </summary>
        private int lifeelap;

        /// <summary>
        /// Divides the chance thresholds and multiplies the frame intervals, so a larger value
        /// makes spawns rarer.
        /// </summary>
        public float speedscale=1;
        /// <summary>
        /// Used as the collision margin for the point pull and also scales the pull strength.
        /// </summary>
        public float pointmagness=1;
        /// <summary>
        /// Pickup lifetime in frames; Update sets it to 100 for type 7 and 300 for every other
        /// type.
        /// </summary>
        public int spawnmax=300;
        /// <summary>
        /// A higher luck lowers the random thresholds. reset puts it back to 160 until setluck runs
        /// again.
        /// </summary>
        private int luck = 160;
        public int monekyvalue = 1;

        /// <summary>
        /// Keeps the content manager, asset, scale and frame data for pickups created later, and
        /// reloads the ones already pooled.
        /// </summary>
        public void LoadContent(ContentManager theContentManager, string asset, float ascale, int aframemax, int aframesize)
        {
            mContentManager = theContentManager;
            AssetName = asset;
            framesize = aframesize;
            framemax = aframemax;
            Scale = ascale;

            foreach (Fireball fireball in mFireballs)
            {
                fireball.LoadContent(theContentManager, asset, Scale, framemax, framesize);
            }
        }
        /// <summary>
        /// Moves every pooled pickup, hidden ones included, by the same offset.
        /// </summary>
        public void moveall(Vector2 move)
        {
            foreach (Fireball fireball in mFireballs)
            {
                fireball.Position += move;
            }
        }

        /// <summary>
        /// One-shot handshake: after a magnet pickup, the next call resets the magnet once and
        /// clears the flag.
        /// </summary>
        public void checkpowmag(magpow magnet)
        {
            if (magcheck == true)
            {
                magcheck = false;
                magnet.reset();
            }
        }

        /// <summary>
        /// elapsed works as a frame counter for the interval types, e.g. type 4 at speedscale 1
        /// spawns when elapsed is a multiple of 260, and at speedscale 2.32 a multiple of
        /// (int)603.2 = 603.
        /// </summary>
        public void Update(GameTime theGameTime,int elapsed, bPlayer player, SoundBank sounds, int anispe, int type, pointtxt bonus, Random randgen, vibrationcontroller vibrates, Vector2 offset, Vector2 camspeed, Vector2 worldsize, portal spiral, int wavecount, powerbar eatbar)
        {
            if (type == 1)
            {
                spawnsound = "points";
                // Point pickups are pulled toward the player before the spawn roll.
                pointsmag(player);
            }
            if (type == 1)
            {
                if (wavecount == 4)
                {
                    // With luck 160 and speedscale 1 the threshold is 988 - 169.6 = 818.4, roughly
                    // an 18% chance per frame, against 832.6 (about 17%) outside wave 4.
                    spawntrue = (float)randgen.NextDouble() * 1000 > 988 - (1.06f* (float)luck) / speedscale;
                }
                else
                {
                    spawntrue = (float)randgen.NextDouble() * 1000 > 991 - (0.99f * (float)luck) / speedscale;
                }
            }
            if (type == 2)
            {
                spawnsound = "eat";
                if (wavecount == 2)
                {
                    spawntrue = elapsed% (int)(325*speedscale) == 0;
                }
                else
                {
                    spawntrue = elapsed % (int)(440 * speedscale) == 0;
                }
            }
            if (type == 3)
            {
                spawnsound = "hammertime";
                if (wavecount == 8)
                {
                    spawntrue = elapsed %(int) (750*speedscale)== 0;
                }
                else
                {
                    // With luck 160 and speedscale 1 the threshold is 9998.5 - 48 = 9950.5, about
                    // a 0.5% chance per frame.
                    spawntrue = (float)randgen.NextDouble() * 10000 > 9998.5f - (0.3f * luck) / speedscale;
                }
            }
            if (type == 4)
            {
                spawnsound = "sheild";
                spawntrue = elapsed %(int)( 260*speedscale)== 0;
            }
            if (type == 5)
            {
                spawnsound = "magnet2";
                spawntrue = elapsed %(int)( 160*speedscale)== 0;
            }
            if (type == 6)
            {
                spawnsound = "shrink";
                spawntrue = elapsed % (int)(300 * speedscale) == 0;
            }
            if (type == 7)
            {
                spawnsound = "1 up";
                lifeelap++;
                // Both conditions must hold. With luck 10 the roll needs above 84.5 (15.5%) and
                // more than 140 frames since the last spawn. With luck 160 both bounds go
                // negative, so it spawns on every call.
                spawntrue = (randgen.NextDouble() * 100 > 99.5f - 1.5f * luck && lifeelap > 160 - 2 * luck);
                spawnmax = 100;
            }
            else
            {
                spawnmax = 300;
            }
            if (type == 8)
            {
                spawnsound = "spiral";
                spawntrue = (float)randgen.NextDouble() * 10000 > 9999f - (0.2f * luck) / speedscale;

                // On wave 8 this second roll replaces the first with a likelier one; the first
                // roll still consumes a random number.
                if (wavecount == 8)
                {
                    spawntrue = (float)randgen.NextDouble() * 10000 > 9996.5f - (0.2f * luck) / speedscale;
                }
            }

            foreach (Fireball fireball in mFireballs)
            {
                if (fireball.visible)
                {
                    fireball.Update(theGameTime, elapsed,sounds,offset,camspeed,worldsize);
                    fireball.animlr(elapsed, framesize, 0, framemax, anispe);
                    // A pickup flashes in the last fifth of its life, after frame 240 of 300 or 80
                    // of 100. At spawnmax it is hidden and its tint is restored.
                    if (fireball.spawntime < spawnmax)
                    {
                        fireball.spawntime += 1;
                        if (fireball.spawntime > (spawnmax / 1.25f))
                        {
                            fireball.animflash(fireball.spawntime);
                        }
                    }
                    else
                    {
                        fireball.spawntime = 0;
                        fireball.change = Color.White;
                        fireball.visible = false;
                    }

                    // The test runs after the lifetime step, so a pickup that expired this frame
                    // can still be collected in the same pass.
                    coll.outerset(1);
                    coll.xyset(fireball.Position, player.Position, fireball.Size, player.Size);
                    if (coll.xycheck())
                    {
                        sounds.PlayCue("collect power up");
                        fireball.visible = false;
                        fireball.spawntime = 0;

                        // The reward comes from the type argument, so every pickup in this pool
                        // gives the same effect.
                        switch (type)
                        {
                            #region Type 1 Points
                            case 1:
                            {
                                vibrates.setvibe(25, 0.2f, 0.4f);
                                player.totalscore += 5;
                                // On wave 4 a point pickup is worth 5 + 30 = 35 in total.
                                if (wavecount == 4)
                                {
                                    player.totalscore += 30;
                                    bonus.add(player, fireball.Position, "35");
                                }
                                else
                                {
                                    bonus.add(player, fireball.Position, "5");
                                }
                                // pointcount grows by the luck-based monekyvalue, separate from
                                // the fixed score.
                                pointcount += monekyvalue;
                                break;
                            }
                            #endregion

                            #region Type 2 Angry
                            case 2:
                            {
                                vibrates.setvibe(30,0.6f,0.2f);
                                player.totalscore += 5;
                                player.mCurrentState = bPlayer.State.angry;
                                bonus.add(player, player.Position, "EAT POWER!");
                                // Collecting the eat power refills or restarts the power bar
                                // through its reset.
                                eatbar.reset();
                                break;
                            }
                            #endregion

                            #region Type 3 Hammer
                            case 3:
                            {
                                vibrates.setvibe(25, 0.8f, 0.3f);
                                player.mCurrentState = bPlayer.State.hammer;
                                break;
                            }
                            #endregion

                            #region Type 4 Sheild
                            case 4:
                            {
                                vibrates.setvibe(25, 0.2f, 0.4f);
                                player.hat = 1;
                                player.totalscore += 5;
                                bonus.add(player, player.Position, "SHEILD");
                                break;
                            }
                            #endregion

                            #region Type 5 Magnet
                            case 5:
                            {
                                if (wavecount == 5)
                                {
                                    player.totalscore += 15;
                                    bonus.add(player, player.Position, "15");
                                }
                                else
                                {
                                    player.totalscore += 5;
                                    bonus.add(player, player.Position, "5");
                                }

                                vibrates.setvibe(25, 0.4f, 0.1f);
                                player.mCurrentState = bPlayer.State.magnet;
                                // Raised here so the next checkpowmag call resets the magnet.
                                magcheck = true;
                                break;
                            }
                            #endregion

                            #region Type 6 Small
                            case 6:
                            {
                                vibrates.setvibe(20, 0.2f, 0.2f);
                                // Each shrink pickup takes 0.025 off the scale with no lower clamp
                                // here; shrinkbonus reports on the new value.
                                player.Scale -= 0.025f;
                                shrinkbonus(bonus,player);
                                bonus.add(player, player.Position, "SIZE DOWN");
                                break;
                            }
                            #endregion

                            #region Type 7 1up
                            case 7:
                            {
                                vibrates.setvibe(20,0.7f,0);
                                player.lives++;
                                bonus.add(player, player.Position, "1 UP");
                                break;
                            }
                            #endregion

                            #region Type 8 Spiral
                            case 8:
                            {
                                player.totalscore += 5;
                                bonus.add(player, player.Position, "5");
                                vibrates.setvibe(60, 0.5f, 0.5f);
                                spiral.add(player.Position);
                                break;
                            }
                            #endregion
                        }
                    }
                }
            }
            // Spawning after the loop means a new pickup is first updated on the next call.
            if (spawntrue)
            {
                ShootFireball(sounds,type,randgen,worldsize,player,offset);
                count += 1;
                lifeelap = 0;
            }
        }

        /// <summary>
        /// At a scale of 0.3 only "- SIZE" shows, and at 0.25 or below only the minimum message
        /// shows. Scales above 0.25 up to 0.275 show neither.
        /// </summary>
        public void shrinkbonus(pointtxt bonus, bPlayer player)
        {
            if(player.Scale > 0.275f)
                bonus.add(player, player.Position, "- SIZE");
            if (player.Scale <= 0.250f)
                bonus.add(player, player.Position - new Vector2(15, 0), "MIN SIZE REACHED");
        }
        private void ShootFireball(SoundBank sounds,int type, Random randgen, Vector2 worldsize, bPlayer player, Vector2 offset)
        {
            bool trueornot = true;
            // Each component is NextDouble() * 112.5, so it is in [0, 112.5) and never negative.
            // Type 2 scales this down to under 22.5.
            mSpeed = new Vector2((float)randgen.NextDouble() * rantop * balance, (float)randgen.NextDouble() * rantop * balance);
            if (type == 2)
            {
                mSpeed *= .2f;
            }
            Position = getrandloc(player, randgen, worldsize, offset);

            foreach (Fireball fireball in mFireballs)
            {
                // Only the first hidden entry is relaunched; the break stops any further reuse.
                if (trueornot && !fireball.visible)
                {
                    trueornot = false;
                    // Adding half of this sprite's Size centres the launch point on the chosen
                    // location.
                    fireball.Fire(Position + new Vector2(Size.Width / 2, Size.Height / 2), mSpeed,new Vector2(1,1));
                    break;
                }
            }
            // No hidden entry was free, so the pool grows by one using the content stored by
            // LoadContent.
            if (trueornot == true)
            {

                Fireball fireball = new Fireball();
                fireball.LoadContent(mContentManager, AssetName, Scale, framemax, framesize);
                fireball.Fire(Position + new Vector2(Size.Width / 2, Size.Height / 2), mSpeed, new Vector2(1, 1));
                mFireballs.Add(fireball);
            }
            sounds.PlayCue(spawnsound);
        }

        /// <summary>
        /// Picks random points inside the world, 25 units in from the far edges and shifted by
        /// offset, until one lies outside a margin of 4 around the player. There is no retry limit.
        /// </summary>
        private Vector2 getrandloc(bPlayer player, Random randgen, Vector2 worldsize,Vector2 offset)
        {
            Vector2 randloc = Vector2.Zero;
            do
            {
                randloc = new Vector2(((float)randgen.NextDouble()) * (worldsize.X - 25), ((float)randgen.NextDouble()) * (worldsize.Y - 25))+offset;
                
                // The player position is shifted back by half its size before the overlap test.
                coll.xyset(randloc, player.Position - new Vector2(player.Size.Width / 2, player.Size.Height / 2), Size, player.Size);
                coll.outerset(4);
            } while (coll.xycheck());

            return randloc;
        }

        /// <summary>
        /// Only visible pickups are drawn.
        /// </summary>
        public void Drawall(SpriteBatch theSpriteBatch)
        {
            foreach (Fireball fireball in mFireballs)
            {
                if (fireball.visible)
                fireball.Draw(theSpriteBatch);
            }
        }

        /// <summary>
        /// Hides every pickup and rewinds its animation and lifetime, clears pointcount and
        /// restores luck. count, speedscale and monekyvalue stay as they were.
        /// </summary>
        public void reset()
        {
            foreach (Fireball fireball in mFireballs)
            {
                fireball.visible = false;
                fireball.frame = 0;
                fireball.aniinc = 1;
                fireball.spawntime = 0;
            }
            pointcount = 0;
            luck = 160;
        }

        /// <summary>
        /// Every pooled pickup within the pointmagness margin, hidden ones included, takes the
        /// player's speed along the collision direction plus a pull of pointmagness * 30, e.g. 30
        /// at the default 1.
        /// </summary>
        public void pointsmag(bPlayer player)
        {
            foreach (Fireball point in mFireballs)
            {
                coll.xyset(point.Position, player.Position, point.Size, player.Size);
                coll.outerset(pointmagness);
                if (coll.xycheck())
                {
                    point.mSpeed = player.mSpeed * coll.direction();
                    point.mSpeed += pointmagness * 30 * coll.direction();
                }
            }
        }

        /// <summary>
        /// Below world 6 the slope is gentler: lucklevel 10 gives 2.32 - 0.316 = 2.004, while from
        /// world 6 on it gives 2.32 - 0.906 = 1.414.
        /// </summary>
        public void setluck(int lucklevel, int world)
        {
            if (world < 6)
            {
                speedscale = 2.32f - lucklevel * .0316f;
            }
            else
            {
                speedscale = 2.32f - lucklevel * .0906f;
            }
            luck = lucklevel;
            switch (lucklevel)
            {
                // Level 10 is set to 5 directly; the general formula would give 1 + 10/3 = 4.
                case 10: monekyvalue = 5;
                    break;
                // Integer division steps the value up every three levels: 0 to 2 give 1, 3 to 5
                // give 2, and 9 gives 4.
                default: monekyvalue = 1+lucklevel/3;
                    break;
            }
        } public void setluckr(int lucklevel, int world)
        {
                // Always uses the steeper slope regardless of world, e.g. lucklevel 5 gives 2.32 -
                // 0.453 = 1.867.
                speedscale = 2.32f - lucklevel * .0906f;
            luck = lucklevel;
            switch (lucklevel)
            {
                case 10: monekyvalue = 5;
                    break;
                default: monekyvalue = 1 + lucklevel / 3;
                    break;
            }
        }

    }
}
