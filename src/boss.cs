/*
 * Runs the boss encounters: it spawns bosses at the corners of the play area for the current
 * world, then each frame steps every visible boss through its shield cycle and settles its
 * contacts with the player and the portal spirals. Bosses are kept in a reusable list, so add
 * fills a hidden entry before it allocates a new one. The cycle goes from an armed mode (eat, mag,
 * spiral or shield), to sheilddown once the matching counter lands, then presheild, then back to a
 * fresh armed mode from what(). While the shield is down the player deals damage with button
 * presses, and at zero health the boss is marked dying and pays a score bonus. load must be called
 * before the first add, because new bosses take their content from the stored manager.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace blocky
{
    /// <summary>
    /// Owns the boss list plus the input edge state and the damage value that update uses for every
    /// boss.
    /// </summary>
    class boss
    {
        /// <summary>
        /// Set by load and used by add whenever it has to build a new bosssprite, so load must come
        /// first.
        /// </summary>
        ContentManager mcontent;
        public List<bosssprite> bosses = new List<bosssprite>();
        /// <summary>
        /// The four corner spawn points that settup fills: top-left, bottom-left, top-right and
        /// bottom-right of the world, each shifted by the camera offset.
        /// </summary>
        Vector2 pos1 = new Vector2(0f,0f);
        Vector2 pos2 = new Vector2(0f,0f);
        Vector2 pos3 = new Vector2(0f,0f);
        Vector2 pos4 = new Vector2(0f,0f);
        string assetname = "boss";
        /// <summary>
        /// Scratch speed that each add call draws at random and then copies onto the boss it
        /// places.
        /// </summary>
        Vector2 mspeed = Vector2.Zero;
        /// <summary>
        /// One collision helper shared by every overlap test, so each test calls xyset just before
        /// xycheck or direction.
        /// </summary>
        collision coll = new collision();
        /// <summary>
        /// Number of bosses that have played their death count through; it also raises the bonus
        /// given for the next kill.
        /// </summary>
        public int bosscount;
        public void load(ContentManager content)
        {
            mcontent = content;
        }
        /// <summary>
        /// Shifts each boss together with its health bar, shield and button sprites, so the
        /// attached parts stay lined up with the body.
        /// </summary>
        public void moveall(Vector2 move)
        {
            foreach (bosssprite boss in bosses)
            {
                boss.Position += move;
                boss.healthbar.Position += move;
                boss.sheild.Position += move;
                boss.button.Position += move;
            }
        }
        /// <summary>
        /// Places bosses by world number, then sets how much health each confirm press removes.
        /// Example: world 8 adds bosses at all four corners and falls to the final else, so damage
        /// is 3. World 12 adds four from the thresholds and four more in its own branch, eight in
        /// all, with damage 2. Worlds below 6 add none.
        /// </summary>
        public void settup(Vector2 worldsize,Vector2 offset,Random randgen,bPlayer player,int world,SoundBank sounds)
        {
            pos1 = Vector2.Zero+offset;
            
            pos2 = new Vector2(0f,worldsize.Y) + offset;
            
            pos3 = new Vector2(worldsize.X,0f) + offset;
            
            pos4 = worldsize + offset;
            // The thresholds build on each other, so higher worlds keep the bosses added by the
            // lower checks.
            if (world >= 6)
            {
                add(pos1, 0.4f, new Rectangle(0, 0, 361, 349), 0, 20, randgen, player,sounds);
                add(pos2, 0.4f, new Rectangle(0, 0, 361, 349), 0, 20, randgen, player, sounds);
            }
            if (world >= 7)
            {
                add(pos3, 0.4f, new Rectangle(0, 0, 361, 349), 0, 20, randgen, player, sounds);
            }
            if (world >= 8)
            {
                add(pos4, 0.4f, new Rectangle(0, 0, 361, 349), 0, 20, randgen, player, sounds);
            }
            // This chain only picks the damage value and any extra bosses. It runs after the
            // threshold checks, so worlds 11 and 12 stack extra bosses on top of the ones already
            // placed.
            if (world == 9)
            {
                damage = 2;
            }
            else if (world == 10)
            {
                damage = 1;
            }
            else if (world == 11)
            {
                add(pos1, 0.4f, new Rectangle(0, 0, 361, 349), 0, 20, randgen, player, sounds);
                damage = 1;
            }
            else if (world == 12)
            {
                damage = 2;
                add(pos1, 0.4f, new Rectangle(0, 0, 361, 349), 0, 20, randgen, player, sounds);
                add(pos2, 0.4f, new Rectangle(0, 0, 361, 349), 0, 20, randgen, player, sounds);
                add(pos3, 0.4f, new Rectangle(0, 0, 361, 349), 0, 20, randgen, player, sounds);
                add(pos4, 0.4f, new Rectangle(0, 0, 361, 349), 0, 20, randgen, player, sounds);
            }
            else
            {
                damage = 3;
            }
        }
        /// <summary>
        /// Counts only visible bosses, so hidden pool entries are left out. A dying boss still
        /// counts while it stays visible.
        /// </summary>
        public int bossamount()
        {
            int count = 0;
            foreach (bosssprite boss in bosses)
            {
                if (boss.visible)
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// The previous frame's pad and keyboard states are kept so that the confirm press in
        /// shield-down mode fires once per press, not once per held frame.
        /// </summary>
        GamePadState currentpad;
        GamePadState lastpad;
        KeyboardState currentkey;
        KeyboardState lastkey;
        /// <summary>
        /// Stays 5 until settup replaces it. Each confirm press takes this much off a boss's health
        /// bar.
        /// </summary>
        public int damage = 5;
        /// <summary>
        /// Per-frame boss logic. The mode blocks below run in sequence against the same boss, so a
        /// mode change made by an earlier block is already seen by the later blocks in the same
        /// frame. Hidden bosses are skipped apart from the death-count check.
        /// </summary>
        public void update(int elapsed, bPlayer player, int score, Vector2 offset,Vector2 camspeed,GameTime time,Vector2 worldsize,SoundBank sounds,Random randgen,vibrationcontroller vibrates, PlayerIndex controllingplayer, portal spirals,gamemode place, explode splode,pointtxt bonus)
        {
            // The last states are copied before the new ones are read. This order is what makes
            // the current-pressed and last-released test below detect a fresh press.
            lastkey = currentkey;
            currentkey = Keyboard.GetState();
            lastpad = currentpad;
            // The player's next state is reset to normal every frame, before any boss is looked
            // at.
            player.nextstate = bPlayer.State.normal;
            currentpad = GamePad.GetState(controllingplayer);
            foreach (bosssprite boss in bosses)
            {

                // The count is bumped past 6 at once, so each boss adds to bosscount only one
                // time.
                if (boss.diecount == 6)
                {
                    bosscount++;
                    boss.diecount++;
                }
                if (boss.visible)
                {
                    // Dying bosses skip animation, movement and the health check, so the kill
                    // bonus below cannot be paid twice.
                    if (boss.currentmode != bosssprite.bossmode.dying)
                    {
                        boss.animlr(elapsed, 361, 0, 3,15);
                        boss.Update(time, elapsed, sounds, offset, camspeed, worldsize);
                        boss.updatehealth();
                        boss.updatesheild(elapsed);
                        // The bonus grows with earlier kills. With bosscount at 1 the kill is
                        // worth (1+1)*1000 = 2000, added to the total and shown as floating text
                        // at the player.
                        if (boss.barinwidth <= 0)
                        {
                            int bonusscore = (bosscount + 1) * 1000;
                            player.totalscore += bonusscore;
                            bonus.add(player, player.Position, bonusscore.ToString());
                            boss.currentmode = bosssprite.bossmode.dying;
                        }
                    }
                    // In eat mode, touching the boss while angry drops its shield. In any other
                    // armed mode, being angry against a raised shield zaps the player instead.
                    if ((int)boss.currentmode == (int)bosssprite.bossmode.eat)
                    {
                        coll.xyset(boss.Position, player.Position, boss.Size, player.Size);
                        if (coll.xycheck())
                        {
                            if (player.mCurrentState == bPlayer.State.angry)
                            {
                                boss.sheild.visible = false;
                                boss.currentmode = bosssprite.bossmode.sheilddown;
                            }
                        }
                    }
                    else if (boss.currentmode != bosssprite.bossmode.presheild)
                    {
                        coll.xyset(boss.Position, player.Position, boss.Size, player.Size);
                        if (coll.xycheck())
                        {
                            // A zapped player is pushed 10 units along the collision direction on
                            // each frame of contact.
                            if (player.mCurrentState == bPlayer.State.angry&&boss.sheild.visible)
                            {
                                player.mCurrentState = bPlayer.State.zapped;
                            }
                            if (player.mCurrentState == bPlayer.State.zapped)
                            {
                                player.Position += coll.direction()*10f;
                            }
                        }
                    }
                    // Works like the eat block, but checks magnet state in place of angry.
                    if (boss.currentmode == bosssprite.bossmode.mag)
                    {
                        coll.xyset(boss.Position, player.Position, boss.Size, player.Size);
                        if (coll.xycheck())
                        {
                            if (player.mCurrentState == bPlayer.State.magnet)
                            {
                                boss.sheild.visible = false;
                                boss.currentmode = bosssprite.bossmode.sheilddown;
                            }
                        }
                    }       
                    else if (boss.currentmode != bosssprite.bossmode.presheild)
                    {
                        coll.xyset(boss.Position, player.Position, boss.Size, player.Size);
                        if (coll.xycheck())
                        {
                            if (player.mCurrentState == bPlayer.State.magnet && boss.sheild.visible)
                            {
                                player.mCurrentState = bPlayer.State.zapped;
                            }
                            if (player.mCurrentState == bPlayer.State.zapped)
                            {
                                player.Position += coll.direction() * 10f;
                            }
                        }
                    }
                    // In spiral mode the shield breaks only when a visible portal sprite of scale
                    // exactly 0.4 overlaps the boss. That sprite is then hidden and its spawn
                    // value cleared, so it is used up.
                    if (boss.currentmode == bosssprite.bossmode.spiral)
                    {
                        foreach (Sprite spot in spirals.spiral.sprites)
                        {
                            if (spot.visible)
                            {
                                if (spot.Scale == 0.4f)
                                {
                                    coll.xyset(boss.Position, spot.Position, boss.Size, spot.Size);
                                    if (coll.xycheck())
                                    {
                                        boss.sheild.visible = false;
                                        boss.currentmode = bosssprite.bossmode.sheilddown;
                                        spot.visible = false;
                                        spot.spawn = 0;
                                    }
                                }
                            }
                        }
                    }
                    else if (boss.currentmode == bosssprite.bossmode.shield)
                    {
                        // In shield mode, touching the boss while wearing hat 1 spends the hat and
                        // drops the shield.
                        coll.xyset(boss.Position, player.Position, boss.Size, player.Size);
                        if (coll.xycheck())
                        {
                            if (player.hat == 1)
                            {
                                player.hat = 0;
                                boss.sheild.visible = false;
                                boss.currentmode = bosssprite.bossmode.sheilddown;
                            }
                        }    
                    }
                    // Shield-down phase, timed in update calls rather than game time. Once the
                    // counter passes 250 the boss moves to presheild, its shield comes back and it
                    // rolls a new power.
                    if (boss.currentmode == bosssprite.bossmode.sheilddown)
                    {
                        if (boss.normaltimer > 250)
                        {
                            boss.normaltimer = 0;
                            boss.sheild.visible = true;
                            boss.currentmode = bosssprite.bossmode.presheild;
                            boss.randompower(randgen);
                        }
                        else
                        {
                            boss.updateweaknessanim(elapsed);
                            boss.normaltimer++;
                        }
                        coll.xyset(boss.Position, player.Position, boss.Size, player.Size);
                        if (coll.xycheck())
                        {
                            // The A button counts only on the frame it goes from released to
                            // pressed, and Enter only on its key-down edge.
                            if ((currentpad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released)||(currentkey.IsKeyDown(Keys.Enter)&&lastkey.IsKeyUp(Keys.Enter)))
                            {
                                player.totalscore += 5;
                                // With damage 3 and the 113 that reset sets, the bar hits zero on
                                // the 38th press (113 - 37*3 = 2, then -1). The next frame sees
                                // this and switches to dying.
                                boss.barinwidth-=damage;
                                vibrates.setvibe(30, 1, 1);
                                sounds.PlayCue("menumove");
                            }
                        }
                    }
                    else if (boss.currentmode != bosssprite.bossmode.presheild)
                    {
                        // Touching a raised shield while in normal state costs the hat if hat is
                        // 1; otherwise the game switches to its dying mode.
                        coll.xyset(boss.Position, player.Position, boss.Size, player.Size);
                        if (coll.xycheck() && player.mCurrentState == bPlayer.State.normal&&boss.sheild.visible)
                        {
                            if (player.hat == 1)
                            {
                                player.hat = 0;
                                player.mCurrentState = bPlayer.State.aftersheild;
                                vibrates.setvibe(100, 1f, 1f);
                            }
                            else
                            {
                                place.change(gamemode.GameMode.dying);
                                player.frame = 0;
                                // The death rumble is set on the pad directly rather than through
                                // the vibration controller.
                                GamePad.SetVibration(controllingplayer, 1f, 1f);
                            }
                        }
                    }
                    // presheild waits more than 100 update calls, then raises the shield, chooses
                    // the next armed mode through what() and plays the boss cue.
                    if (boss.currentmode == bosssprite.bossmode.presheild)
                    {
                        if (boss.normaltimer > 100)
                        {
                            boss.normaltimer = 0;
                            boss.sheild.visible = true;
                            boss.currentmode = boss.what();
                            sounds.PlayCue("boss");
                        }
                        else
                        {
                            boss.normaltimer++;
                        }
                    }
                    // A dying boss keeps moving with the camera speed while its death animation
                    // runs on the explosion effects.
                    if (boss.currentmode == bosssprite.bossmode.dying)
                    {
                        boss.dieanim(splode, elapsed);
                        boss.Position += camspeed;
                    }
                }
            }
        }
        /// <summary>
        /// Draws the body and health bar, then the shield and weakness overlay only while the
        /// shield is up, and the button prompt only while the shield is down.
        /// </summary>
        public void draw(SpriteBatch batch)
        {
            foreach (bosssprite boss in bosses)
            {
                
                if (boss.visible)
                {
                    boss.Draw(batch);
                    boss.healthbar.Draw(batch);
                    if (boss.sheild.visible)
                    {
                        boss.sheild.Draw(batch);
                        boss.drawweak(batch);
                    }
                    if (boss.currentmode == bosssprite.bossmode.sheilddown)
                    {
                        boss.button.Draw(batch);
                    }
                }
            }
        }
        /// <summary>
        /// Hands the hammer's impact circle to each boss in the list, hidden ones included, so each
        /// boss can test itself against it.
        /// </summary>
        public void updateham(Sprite circle)
        {
            foreach (bosssprite boss in bosses)
            {
                boss.updateham(circle);
            }
        }
        /// <summary>
        /// Hides every pooled boss and restores its spawn value, timer and full 113 health, so add
        /// can reuse them. The kill count is cleared too.
        /// </summary>
        public void reset()
        {
            foreach (bosssprite boss in bosses)
            {
                boss.visible = false;
                boss.spawn = 0;
                boss.normaltimer = 100;
                boss.barinwidth = 113;
            }
            bosscount = 0;
        }
        /// <summary>
        /// Fills the first hidden boss in the list, or creates and appends a new one when none is
        /// free. A reused boss keeps its earlier Scale and mDirection. A new one takes the given
        /// scale, a (0.5, 0.5) direction and its health content.
        /// </summary>
        public void add(Vector2 pos, float scale, Rectangle source, int frame, int speed,Random randgen,bPlayer player,SoundBank sounds)
        {
            bool firstspot = true;
            // Each axis of the speed is a random fraction from 0 up to the player's speed, so a
            // boss never starts faster than the player on either axis.
            mspeed = new Vector2((float)randgen.NextDouble()*player.playerspeed,(float)randgen.NextDouble()*player.playerspeed);
            foreach (bosssprite boss in bosses)
            {
                if (firstspot)
                {
                    if (!boss.visible)
                    {
                        firstspot = false;
                        boss.Position = pos;
                        boss.frame = frame;
                        boss.visible = true;
                        boss.sheild.visible = true;
                        boss.Source = source;
                        boss.animspeed = speed;
                        boss.mSpeed = mspeed;
                        boss.randompower(randgen);
                        boss.currentmode = boss.what();
                        break;
                    }
                }
            }
            // Still true here only if no hidden boss was found to reuse.
            if (firstspot)
            {
                bosssprite newboss = new bosssprite();
                // Uses mcontent from load to fetch the "boss" texture and the health bar assets.
                newboss.LoadContent(mcontent, assetname);
                newboss.healthload(mcontent);
                newboss.Source = source;
                newboss.Scale = scale;
                newboss.frame = frame;
                newboss.visible = true;
                newboss.sheild.visible = true;
                newboss.Position = pos;
                newboss.animspeed = speed;
                newboss.mSpeed = mspeed;
                newboss.randompower(randgen);
                newboss.mDirection = new Vector2(0.5f, 0.5f);
                bosses.Add(newboss);
            }
        }
    }
}
