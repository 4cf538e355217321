/*
 * Runs the end-of-wave results screen and, in retro mode, a game-over screen. setstatsdata or
 * setretrodata fill in the numbers and the next gamemode, then update is called each frame: the
 * background grows from scale 0, then the text columns slide in as leftin climbs from -200 past
 * 150 while rightin mirrors it, with retro mode first fading in the Game Over colour. Enter or pad
 * A either skips straight to the finished layout or, once it is finished, resets the screen and
 * switches place to the next mode, diverting to the shop on a level-up or an unlock. draw and
 * drawretro render the two variants from the same state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input.Touch;

namespace blocky
{
    class endoflevelstats
    {
        /// <summary>
        /// Frames since the last reset; it drives the background's growth rate.
        /// </summary>
        int timer = 0;
        bool showstats = false;

        public Sprite background = new Sprite();
        text info = new text();

        int wave = 0;
        int world = 0;
        int wavescore = 0;
        int totalscore = 0;
        int monekygained = 0;
        int expgained = 0;
        int exptotal = 0;
        int multi = 1;
        int totalmoneky = 1;
        /// <summary>
        /// Game Over text colour; update raises only its alpha, from 0 to 255, before the retro
        /// slide starts.
        /// </summary>
        public Color gameovercol = new Color(189, 183, 107, 0);
        /// <summary>
        /// X of the left-hand stat column; -200 starts it off screen and 150 or more marks the
        /// slide as done. rightin is the matching offset for the right-hand totals, set to 370 -
        /// leftin.
        /// </summary>
        float leftin = -200;
        float rightin;

        public bool levelup = false;

        /// <summary>
        /// Mode to switch to when the player continues; set by setstatsdata or setretrodata and
        /// possibly changed to shop in update.
        /// </summary>
        public gamemode nextplace = new gamemode();

        public analysis recording = new analysis();

        public bool newHat = false;
        public bool newretro = false;
        private int blockylevel;

        public void load(ContentManager content, Vector2 worldmax)
        {
            recording.resetall();
            background.LoadContent(content, "endoflevel");
            background.Scale = 0;
            info.LoadContent(content, worldmax);
        }
        public void update(controls controlp1, gamemode place, bool retrotrue)
        {
            if (background.Scale <= 1f)
            {
                // Eases toward 1.05 with a step that also grows with timer, so growth starts at
                // zero and speeds up; for example at timer 10 and scale 0 the step is 0.001 * 10 *
                // 1.05 = 0.0105. The stats stay hidden until scale passes 1.
                background.Scale = background.Scale + (0.001f * (timer * (1.05f - background.Scale)));
                showstats = false;
            }
            else
            {
                if (!retrotrue)
                {
                    // Both steps apply in the same frame while leftin is at most 75: a speed
                    // proportional to leftin + 480 plus a constant 2.5, so from -200 the first
                    // frame adds 8 + 2.5 to reach -189.5; above 75 only the 2.5 step remains,
                    // ending just past 150.
                    if (leftin <= 75f)
                    {
                        leftin = leftin + (((leftin + 480) / 350) * 10);
                    }
                    if (leftin <= 150f)
                    {
                        leftin = leftin + 2.5f;
                        rightin = 370 - leftin;
                    }
                }
                else
                {
                    //gameover
                    if (gameovercol.A < 252f)
                    {
                        // Adds 3 a frame while below 252, so from 0 it reaches 252 after 84
                        // frames; the next frame pins it to 255 and starts the slide in that same
                        // frame, slower than the normal one because its speed term uses leftin +
                        // 270 (2 per frame from -200).
                        gameovercol.A = (byte)((int)gameovercol.A + 3);
                    }
                    else
                    {
                        gameovercol.A = (byte)255;
                        if (leftin <= 75f)
                        {
                            leftin = leftin + (((leftin + 270) / 350) * 10);
                        }
                        if (leftin <= 150f)
                        {
                            leftin = leftin + 2.5f;
                            rightin = 370 - leftin;
                        }
                    }
                }
                showstats = true;

                
            }

            // Continuing is allowed only once the slide has ended; reset runs first so the screen
            // is ready to grow again next time, while nextplace keeps its value for the switch
            // below.
            if (leftin >= 150f)
            {
                if (controlp1.checkboth(controls.controlkey.enter, controls.controlpad.A))
                {
                    reset();
                    if (!retrotrue)
                    {
                        if (nextplace.what() != gamemode.GameMode.gamewin)
                        {
                            // Outside retro mode and unless the game was won, a level-up below
                            // blockylevel 40, or a new hat or retro unlock, sends the player to
                            // the shop instead of the stored next mode.
                            if (levelup && blockylevel < 40)
                            {
                                nextplace.change(gamemode.GameMode.shop);
                            }
                            else if (newHat || newretro)
                            {
                                nextplace.change(gamemode.GameMode.shop);
                            }
                        }

                    }

                    place.change(nextplace.what());
                }
            }
            else
            {
                // During the animation the same input jumps to the end state: full scale, opaque
                // Game Over text and leftin at 150, so a later press continues.
                if (controlp1.checkboth(controls.controlkey.enter, controls.controlpad.A))
                {
                    background.Scale = 1;
                    gameovercol.A = (byte)255;
                    leftin = 150f;
                    showstats = true;
                }
            }

            // Re-centred on (480, 270) every frame, after the scale change, using the sprite's
            // current Size.
            background.Position = new Vector2(480 - background.Size.Width / 2, 270 - background.Size.Height / 2);
            timer++;

        }

        /// <summary>
        /// Returns the animation to its start; the stats, nextplace and flags are left for the next
        /// setstatsdata call to replace.
        /// </summary>
        public void reset()
        {
            timer = 0;
            background.Scale = 0;
            leftin = -200;
            gameovercol.A = (byte)0;
        }

        /// <summary>
        /// Stores the wave results shown by draw and copies the unlock flags and blockylevel from
        /// statshop, which update uses to choose the shop. It also logs the wave to recording,
        /// marking it as passed only when next is levelscreen; totty is passed through unchanged.
        /// </summary>
        public void setstatsdata(int awave, int aworld, int awavescore, int atotalscore, int amonekygained, int aexpgained, int aexptotal, int amulti, int atotalmoneky, bool lev, gamemode.GameMode next, stats statshop, int totty)
        {
            wave = awave;
            world = aworld;
            wavescore = awavescore;
            totalscore = atotalscore;
            monekygained = amonekygained;
            expgained = aexpgained;
            exptotal = aexptotal;
            multi = amulti;
            totalmoneky = atotalmoneky;   
            levelup = lev;
            nextplace.change(next);
            newHat = statshop.newhat;
            newretro = statshop.newretro;
            blockylevel = statshop.blockylevel;


            bool nextbool = false;
            if (next == gamemode.GameMode.levelscreen)
                nextbool = true;

            recording.add(aworld, awave, awavescore, aexpgained, nextbool,totty);
        }

     

        public void draw(SpriteBatch batch)
        {
            background.Draw(batch);
            if (showstats)
            {
                // The header appears once leftin passes 35; only levelscreen and gameover get a
                // result line.
                if (leftin > 35)
                {
                    string header = "World : " + world.ToString() + " Wave : " + wave.ToString();

                    info.Draw(batch, new Vector2(info.centrestringX(header, 2f), 25), header, Color.DarkKhaki, 2f);

                    if (nextplace.what() == gamemode.GameMode.levelscreen)
                    {
                        info.Draw(batch, new Vector2(info.centrestringX("WAVE COMPLETE!", 1.8f), 70), "WAVE COMPLETE!", Color.DarkKhaki, 1.8f);

                    }
                    else if (nextplace.what() == gamemode.GameMode.gameover)
                    {
                        info.Draw(batch, new Vector2(info.centrestringX("WAVE FAILED!", 1.8f), 70), "WAVE FAILED!", Color.DarkKhaki, 1.8f);

                    }
                    
                }

                // The multiplier and level-up notices wait for the slide to finish; the unlock
                // lines show only together with a level-up.
                if (leftin >= 150)
                {
                    info.Draw(batch, new Vector2(520, 105), "Luck Multiplier : X" + multi, Color.LemonChiffon, 1.3f);

                    if (levelup)
                    {
                        info.Draw(batch, new Vector2(info.centrestringX("LEVELED UP!", 1.4f), 260), "LEVELED UP!", Color.Gold, 1.4f);
                        if (newHat)
                        {
                            info.Draw(batch, new Vector2(info.centrestringX("NEW HAT UNLOCKED!!", 1.4f), 280), "NEW HAT UNLOCKED!!", Color.Gold, 1.4f);
                        }
                        if(newretro)
                        {
                            info.Draw(batch, new Vector2(info.centrestringX("NEW RETRO ITEM UNLOCKED!!", 1.4f), 300), "NEW RETRO ITEM UNLOCKED!!", Color.Gold, 1.4f);
                        }
                    }
                }

                // The left column moves with leftin; the totals below are centred on screen and
                // then pushed right by rightin, so the two columns slide in from opposite sides.
                info.Draw(batch, new Vector2(leftin, 125), "Wave Score :    " + wavescore, Color.LemonChiffon, 1.6f);
                info.Draw(batch, new Vector2(leftin, 235), "Exp Gained :    " + expgained, Color.LemonChiffon, 1.6f);
                info.Draw(batch, new Vector2(leftin, 395), "Moneky Gained :    " + monekygained, Color.LemonChiffon, 1.6f);

                info.Draw(batch, new Vector2(info.centrestringX("Total Score :    " + totalscore, 1.6f) + rightin, 185), "Total Score :    " + totalscore, Color.LemonChiffon, 1.6f);
                info.Draw(batch, new Vector2(info.centrestringX("Total Exp :    " + exptotal, 1.6f) + rightin, 325), "Total Exp :    " + exptotal, Color.LemonChiffon, 1.6f);
                info.Draw(batch, new Vector2(info.centrestringX("Total Moneky :    " + totalmoneky, 1.6f) + rightin, 460), "Total Moneky :    " + totalmoneky, Color.LemonChiffon, 1.6f);
            }
        }

        /// <summary>
        /// Retro mode keeps only a total score and always continues to gameover.
        /// </summary>
        public void setretrodata(int atotalscore)
        {
            totalscore = atotalscore;

            nextplace.change(gamemode.GameMode.gameover);
        }

        public void drawretro(SpriteBatch batch)
        {
            background.Draw(batch);
            if (showstats)
            {
                info.Draw(batch, new Vector2(info.centrestringX("Game Over", 3.5f), 95f), "Game Over", gameovercol, 3.5f);

                if (gameovercol.A == 255)
                {
                    // Drawn only once the Game Over text is opaque; it is centred on screen and
                    // moved by rightin - 150, about 70 pixels right when the slide ends.
                    info.Draw(batch, info.centrestring("Total Score :    " + totalscore, 2.2f) + new Vector2(rightin - 150, 0), "Total Score :    " + totalscore, Color.LemonChiffon, 2.2f);
                }
            }
        }
    }
}
