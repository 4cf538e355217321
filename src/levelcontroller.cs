/*
 * Drives the wave game and its retro alternative. setlevels picks a wave type from wavecount and
 * world, then sets the target, timer and flags that turn pickups and enemy groups on. updatelevels
 * advances those each frame; once aim is set and no explosions remain, it adds the wave bonus,
 * updates stats and switches place to save. drawlevels draws whatever the same flags enable. With
 * gametype normal, both calls go to updateretro and drawretro, which unlock content by
 * statshop.blockylevel instead. Between waves, moveselector must run before drawwave each frame,
 * because drawwave shifts the button sprite and moveselector puts it back at menustart.
 */
using System;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace blocky
{
    /// <summary>
    /// Holds one run's progression state. setlevels prepares what updatelevels and drawlevels read
    /// (check flags, target, timeleft, wavename), so it runs at each wave start, before those
    /// per-frame calls.
    /// </summary>
    class levelcontroller
    {
        /// <summary>
        /// Starts as avoid. setlevels rewrites it every wave, and the value normal sends update and
        /// draw to the retro methods.
        /// </summary>
        public levelcontroller.leveltype gametype = levelcontroller.leveltype.avoid;
        Sprite targetbar = new Sprite();
        public Sprite levelinfo = new Sprite();
        Microsoft.Xna.Framework.Vector2 selectchange = Vector2.Zero;
        public portal spiral = new portal();

        /// <summary>
        /// Eight 303x223 panels of the leveltypes sheet in a 4x2 grid, with columns at x 0, 307,
        /// 614 and 921 and rows at y 0 and 223. setlevels copies the current wave's panel into
        /// levelinfo.Source.
        /// </summary>
        Rectangle avoidp = new Rectangle(0, 0, 303, 223);
        Rectangle eatp = new Rectangle(307, 0, 303, 223);
        Rectangle timep = new Rectangle(614, 0, 303, 223);
        Rectangle pointp = new Rectangle(921, 0, 303, 223);
        Rectangle scorep = new Rectangle(0, 223, 303, 223);
        Rectangle magnetp = new Rectangle(307, 223, 303, 223);
        Rectangle hammerp = new Rectangle(614, 223, 303, 223);
        Rectangle bossp = new Rectangle(921, 223, 303, 223);
        public int monekygained = 0;
        public int expgained = 0;

        /// <summary>
        /// Index of the highlighted between-wave button, as drawwave lays them out: 0 Play, 1 Shop,
        /// 2 Menu. moveselector wraps it between 0 and selectmax.
        /// </summary>
        public int selectno = 0;
        int selectmax;
        GamePadState currentpad;
        /// <summary>
        /// Step counter shared by the hammer sequence (steps 0 to 21 and up) and the teleport
        /// sequence (steps 0 to 3). The ordinary frame branch sets it back to 0, so each sequence
        /// begins at step 0.
        /// </summary>
        public int count = 0;

        /// <summary>
        /// These flags gate both the update and the draw of each pickup kind during a wave, and
        /// setlevels assigns all of them for every wave type. lifecheck is true only in the hammer
        /// wave. sparkcheck is true only in the boss wave, where it stops drawlevels drawing
        /// sparks.
        /// </summary>
        bool eatcheck = true;
        bool pointscheck = true;
        bool shieldcheck = true;
        bool magcheck = true;
        bool shrinkcheck = true;
        bool hammercheck = true;
        bool lifecheck = false;
        /// <summary>
        /// Per-hold latches for the four cards. Each is set after its card is used and cleared only
        /// when the card trigger is released, so keeping a button down uses its card once per hold.
        /// usesize is the latch for the teleport card.
        /// </summary>
        bool usehat = false, usesize = false, usespeed = false, usehammer = false;
        bool sparkcheck = false;

        public bool gamewin = false;

        /// <summary>
        /// True while the selector sprite is growing back from 0.25 to 0.32 after a move.
        /// </summary>
        bool menustretch = false;
        /// <summary>
        /// Extra enemy groups active in this wave. setlevels sets them by world and clears them all
        /// for a boss wave.
        /// </summary>
        bool metal = false, sparkschk = false, homing = false, ballchain = false, snakes = false;
        /// <summary>
        /// timer means the wave ends by countdown rather than by a target count. aim means the wave
        /// goal is met, and updatelevels reads it to end the wave.
        /// </summary>
        public bool timer = false;
        public bool aim = false;
        /// <summary>
        /// Frame counter passed to hammertime.update. It rises each frame spent in hammer state and
        /// is not reset anywhere in this class.
        /// </summary>
        int hamelapsed = 0;
        /// <summary>
        /// wave counts every wave played and is shown as Wave Count. wavecount is the position
        /// inside the current world. world starts at 12 until reset sets it to 1. maxworld keeps
        /// the highest world reached.
        /// </summary>
        public int wave = 1, wavecount = 1, world = 12, maxworld=1;
        int targetamount = 0;
        public int currentamount = 0;
        public int beginingscore = 0;
        public int wavescore = 0;
        /// <summary>
        /// Difficulty multiplier, 1 + world/2.75 (plus 1 in world 12). It scales every timer and
        /// target that setlevels sets.
        /// </summary>
        public float targetinc = 1;
        /// <summary>
        /// Minutes in X, seconds in Y and frame ticks in Z. settimer fills X and Y, and countdown
        /// ticks Z down.
        /// </summary>
        public Microsoft.Xna.Framework.Vector3 timeleft = new Vector3(0, 0, 0);
        bool carddraw = false;
        public String target = "";
        /// <summary>
        /// Starts true and is only ever set to false, so the suck banner is left out on just the
        /// first hammer-state frame drawn by this instance.
        /// </summary>
        bool nodraw = true;
        /// <summary>
        /// Announcement cue for the current wave. setlevels fetches it from the sound bank, and
        /// updatelevels plays it once.
        /// </summary>
        public Cue wavename;
        /// <summary>
        /// Set by setlevels so that the next updatelevels call plays wavename exactly once.
        /// </summary>
        bool introlev = false;

        Sprite menubutton = new Sprite();
        Sprite menuselect = new Sprite();
        text menutxt = new text();
        /// <summary>
        /// Screen position of the first (Play) button. moveselector moves menubutton back here
        /// every call.
        /// </summary>
        Microsoft.Xna.Framework.Vector2 menustart = new Microsoft.Xna.Framework.Vector2(165, 450);

        /// <summary>
        /// Counts the points added by the per-frame score trickle in wave mode. It is passed to
        /// endstats and zeroed by reset.
        /// </summary>
        public int totty;

        /// <summary>
        /// normal selects retro mode; the others are wave types. The order in which waves are
        /// played comes from the wavecount mapping in setlevels, not from this enum order (for
        /// example, magnet is wave 5 and score is wave 6).
        /// </summary>
        public enum leveltype { normal, avoid, eat, time, point, score, magnet,hammer,boss}


        /// <summary>
        /// Loads every sprite the controller draws itself and places the fixed ones. worldMax is
        /// the screen size used for centring.
        /// </summary>
        public void LoadContent(ContentManager theContentManager, Vector2 worldMax)
        {

            levelinfo.LoadContent(theContentManager, @"leveltypes");
            // 151.5 is half of a panel's 303-pixel width, so the wave card is centred horizontally
            // on the middle of worldMax. It is raised 80.5 pixels from the vertical middle.
            levelinfo.Position = new Microsoft.Xna.Framework.Vector2((worldMax.X / 2) - 151.5f, (worldMax.Y / 2) - 80.5f);

            targetbar.LoadContent(theContentManager, @"targetbar");
            targetbar.Position = new Microsoft.Xna.Framework.Vector2(325, 25);
            spiral.load(theContentManager);

            menubutton.LoadContent(theContentManager, @"newmenu");
            // Buttons are drawn at quarter scale with a grey, partly transparent tint.
            menubutton.Scale = 0.25f;
            menubutton.change = new Microsoft.Xna.Framework.Color(200, 200, 200, 200);
            menuselect.LoadContent(theContentManager, @"newmenusel");
            // The selector starts at 0.32, the same scale moveselector grows it back to after each
            // move.
            menuselect.Scale = 0.32f;
            menuselect.change = Microsoft.Xna.Framework.Color.White;
            menutxt.LoadContent(theContentManager, worldMax);
        }



        /// <summary>
        /// Prepares the next wave from wavecount and world. When wavecount is 0, gametype becomes
        /// normal and all setup below is skipped. Otherwise it records the starting score, clears
        /// aim, rolls the world over when the world's last wave has passed, and picks the wave
        /// type. It then enables enemy groups by world, scales the difficulty, and sets the target
        /// or timer and the pickup flags for that type.
        /// </summary>
        public void setlevels(bPlayer player, fire ball, fire magballs, fire sparks, fire snakeball, fire ballandchain, fire homballs, Microsoft.Xna.Framework.Vector2 worldsize,boss bosses,SoundBank sounds)
        {
            if (wavecount == 0)
            {
                gametype = levelcontroller.leveltype.normal;
            }

            if (gametype != levelcontroller.leveltype.normal)
            {
                introlev = true;
            // Records the current total so that wavescore counts only the points earned in this
            // wave.
            setwavescore(player.totalscore, player);
            aim = false;
            // World rollover. Worlds 1 to 5 wrap when wavecount reaches 8, so a boss wave
            // (wavecount 8) only happens from world 6 on, where the wrap is at 9. Example: world 5
            // with wavecount 8 becomes world 6 with wavecount 1, an avoid wave; world 6 with
            // wavecount 8 stays and plays the boss.
            if (world < 6)
            {
                if (wavecount % 8 == 0)
                {
                    world++;
                    wavecount = 1;
                }
            }
            else
            {
                if (wavecount % 9 == 0)
                {
                    world++;
                    wavecount = 1;
                }
            }
           
            // maxworld only rises. reset does not touch it.
            if(world>maxworld)
            {
                maxworld = world;
            }
            // Maps wavecount to a wave type: 1 avoid, 2 eat, 3 time, 4 point, 5 magnet, 6 score, 7
            // hammer, 8 boss. Any other value leaves gametype as it was.
            if (wavecount == 1)
            {
                gametype = levelcontroller.leveltype.avoid;
            }
            if (wavecount == 2)
            {
                gametype = levelcontroller.leveltype.eat;
            }
            if (wavecount == 3)
            {
                gametype = levelcontroller.leveltype.time;
            }
            if (wavecount == 4)
            {
                gametype = levelcontroller.leveltype.point;
            }
            if (wavecount == 5)
            {
                gametype = levelcontroller.leveltype.magnet;
            }
            if (wavecount == 6)
            {
                gametype = levelcontroller.leveltype.score;
            }
            if (wavecount == 7)
            {
                gametype = levelcontroller.leveltype.hammer;
            }
            if (wavecount == 8)
            {
                gametype = levelcontroller.leveltype.boss;
            }


            // World 1 uses plain balls only. Worlds 2 to 5 add sparks and one other group (world 2
            // metal, 3 ball and chain, 4 snakes, 5 homing). Any other world value, including 6 and
            // above, turns every group on.
            switch (world)
            {
                case 1: metal = false; sparkschk = false; homing = false; ballchain = false; snakes = false; break;
                case 2: metal = true; sparkschk = true; homing = false; ballchain = false; snakes = false; break;
                case 3: metal = false; sparkschk = true; homing = false; ballchain = true; snakes = false; break;
                case 4: metal = false; sparkschk = true; homing = false; ballchain = false; snakes = true; break;
                case 5: metal = false; sparkschk = true; homing = true; ballchain = false; snakes = false; break;
                default: metal = true; sparkschk = true; homing = true; ballchain = true; snakes = true; break;
            }
            // Every fire group is given the world number through worldsix.
            ball.worldsix(world);
            magballs.worldsix(world);
            sparks.worldsix(world);
            snakeball.worldsix(world);
            ballandchain.worldsix(world);
            homballs.worldsix(world);
            // Worked values: world 1 gives 1 + 1/2.75, about 1.364; world 6 about 3.182; world 12
            // gives 5.364, then 6.364 after the increment below.
            targetinc = 1 + (world / 2.75f);
            if (world == 12)
            {
                targetinc++;
            }
            // Raises ballmaker to at least 100; larger values are left alone.
            if (ball.ballmaker < 100)
            {
                ball.ballmaker = 100;
            }
            // Avoid wave: survive the timer with every pickup off. Seconds are (int)(8 + 9 ×
            // targetinc). World 1 gives (int)20.27 = 20, which settimer keeps as 0 min 20 s. World
            // 12 gives (int)65.27 = 65, which becomes 1 min 5 s.
            if (gametype == levelcontroller.leveltype.avoid)
            {
                wavename = sounds.GetCue("avoid");
                levelinfo.Source = avoidp;
                target = "Time Left";
                timeleft = settimer(new Vector3(0, (int)(8 + 9 * targetinc), 0));
                eatcheck = false;
                pointscheck = false;
                shieldcheck = false;
                magcheck = false;
                shrinkcheck = false;
                hammercheck = false;
                timer = true;
                lifecheck = false;
                sparkcheck = false;

            }
            if (gametype == levelcontroller.leveltype.eat)
            {

                wavename = sounds.GetCue("eatlev");
                target = "Enemies";
                // Eat target is (int)(4.5 × targetinc): 6 in world 1. From world 6 on, 5 more are
                // added, so world 6 gives (int)14.32 + 5 = 19.
                targetamount = (int)(4.5f * targetinc);
                if (world >= 6)
                {
                    targetamount = targetamount + 5;
                }
                levelinfo.Source = eatp;
                eatcheck = true;
                pointscheck = false;
                shieldcheck = false;
                magcheck = false;
                shrinkcheck = false;
                hammercheck = false;
                timer = false;
                lifecheck = false;
                sparkcheck = false;
            }
            // Hammer bonus wave. The timer is (int)(2.5 + 7.5 × targetinc), 12 s in world 1.
            // player.hammerlevel is called here, and player.resethamlevel is called when the wave
            // ends in updatelevels. Point and life pickups are on, and only ball runs as an enemy
            // group.
            if (gametype == levelcontroller.leveltype.hammer)
            {

                wavename = sounds.GetCue("bonus");
                target = "Time Left";
                timeleft = settimer(new Vector3(0, (int)(2.5f + 7.5f * targetinc), 0));
                player.hammerlevel();
                player.hamhit = false;
                levelinfo.Source = hammerp;
                eatcheck = false;
                pointscheck = true;
                shieldcheck = false;
                magcheck = false;
                shrinkcheck = false;
                hammercheck = false;
                timer = true;
                lifecheck = true;
                sparkcheck = false;
            }
            if (gametype == levelcontroller.leveltype.magnet)
            {
                wavename = sounds.GetCue("maglev");
                target = "Enemies";
                // spiral.reset runs at the start of every magnet wave. updatelevels then measures
                // progress against the target with spiral.spiralkills.
                spiral.reset();
                // Magnet target is (int)(5 × targetinc): 6 in world 1, and (int)15.9 + 5 = 20 in
                // world 6.
                targetamount = (int)(5.0f * targetinc);
                if (world >= 6)
                {
                    targetamount = targetamount + 5;
                }
                levelinfo.Source = magnetp;
                eatcheck = false;
                pointscheck = false;
                shieldcheck = false;
                magcheck = true;
                shrinkcheck = false;
                hammercheck = false;
                timer = false;
                lifecheck = false;
                sparkcheck = false;
            }
            if (gametype == levelcontroller.leveltype.point)
            {
                wavename = sounds.GetCue("pointslev");
                target = "Points";
                // Point target is (int)(4 + 4.5 × targetinc), which is 10 in world 1. Progress is
                // counted as ppower.pointcount divided by ppower.monekyvalue.
                targetamount = (int)(4 + 4.5f * targetinc);
                if (world >= 6)
                {
                    targetamount = targetamount + 5;
                }
                levelinfo.Source = pointp;
                eatcheck = false;
                pointscheck = true;
                shieldcheck = true;
                magcheck = false;
                shrinkcheck = false;
                timer = false;
                hammercheck = false;
                lifecheck = false;
                sparkcheck = false;
            }
            if (gametype == levelcontroller.leveltype.score)
            {
                wavename = sounds.GetCue("score");
                target = "Score";
                // Score target is (int)(750 × targetinc) points of wavescore, 1022 in world 1,
                // with no extra amount from world 6 on. Every pickup kind except life is enabled.
                targetamount = (int)(750 * targetinc);
                levelinfo.Source = scorep;
                eatcheck = true;
                pointscheck = true;
                shieldcheck = true;
                magcheck = true;
                shrinkcheck = true;
                hammercheck = true;
                timer = false;
                lifecheck = false;
                sparkcheck = false;
            }
            if (gametype == levelcontroller.leveltype.time)
            {
                wavename = sounds.GetCue("time");
                target = "Time Left";
                // Time wave: every pickup kind except life is on against a timer of (int)(20 ×
                // targetinc) seconds. That is 27 s in world 1, and in world 12 (int)127.27 = 127
                // s, which settimer turns into 2 min 7 s.
                timeleft = settimer(new Vector3(0, (int)(20 * targetinc), 0));
                levelinfo.Source = timep;
                eatcheck = true;
                pointscheck = true;
                shieldcheck = true;
                magcheck = true;
                shrinkcheck = true;
                hammercheck = true;
                timer = true;
                lifecheck = false;
                sparkcheck = false;
            }
            if (gametype == levelcontroller.leveltype.boss)
            {
                wavename = sounds.GetCue("boss level");
                target = "Bosses";
                // Boss target comes from bosses.bossamount. The enemy group flags set by the world
                // switch are cleared again below, so no fire group is updated or drawn in this
                // wave. sparkcheck keeps sparks from being drawn.
                targetamount = bosses.bossamount();
                player.hamhit = false;
                levelinfo.Source = bossp;
                eatcheck = true;
                pointscheck = false;
                shieldcheck = true;
                magcheck = true;
                shrinkcheck = false;
                hammercheck = true;
                timer = false;
                lifecheck = false;
                sparkcheck = true;
                metal = false;
                sparkschk = false;
                homing = false;
                ballchain = false;
                snakes = false;
            }
            }
        }



        /// <summary>
        /// Per-frame update. It reads the pad and keyboard itself, so the currentkey passed in is
        /// replaced. In a wave, a running hammer or teleport sequence takes the whole frame.
        /// Otherwise it handles card input, ends the wave when due, updates the timer or target,
        /// then runs the player, pickups, enemies and score. In normal mode it hands everything to
        /// updateretro.
        /// </summary>
        public void updatelevels(GameTime gameTime, int elapsed, bPlayer player, fire ball, power eatpower, power ppower, power hatpower, power magpower, power shrinkpower, powerbar powerbar, explode splode, pointtxt bonus, Random randgen, SoundBank soundbank, gamemode place, Sprite sheild, magpow magnet, power hampower, crazybackground suck, hammer hammertime, GamePadState lastpad, stats statshop, hatsmisc boughthats, fire ballmags, PlayerIndex controllingPlayer, gamemode nextplace, KeyboardState currentkey, highscore highlvl, vibrationcontroller vibrates, power lifepower, fire sparks, Microsoft.Xna.Framework.Vector2 offset, Microsoft.Xna.Framework.Vector2 camspeed, fire homball, fire chaball, fire snakeball, Microsoft.Xna.Framework.Vector2 worldsize,boss bosses,power spiralpower,endoflevelstats endstats)
        {
            currentpad=GamePad.GetState(controllingPlayer);
            currentkey = Keyboard.GetState();
            vibrates.update(controllingPlayer);
            if (gametype != leveltype.normal)
            {
                // Plays the wave announcement on the first update after setlevels.
                if (introlev)
                {
                    wavename.Play();
                    introlev = false;
                }

                // Holding F1 sets aim, which the end-of-wave check treats the same as a met
                // target.
                if (currentkey.IsKeyDown(Keys.F1))
                {
                    aim = true;
                }
                // Hammer sequence outside the hammer wave, stepped by count. Steps 0 to 18 hold
                // the suck banner centred on (480,270), and step 18 places the hammer circle sized
                // by statshop.hamlev. Step 19 calls updatecircle with key and pad state until the
                // circle turns invisible. Step 20 runs hammertime.update while suck moves until
                // its X is below 800. From step 21 the banner source changes, hammertime keeps
                // updating and the powerbar is reset, with count rising once
                // hammertime.resetbackground is set. The rest of the frame (player, pickups,
                // enemies, score) is skipped.
                if (player.mCurrentState == bPlayer.State.hammer && gametype!=levelcontroller.leveltype.hammer)
                {
                    if (count == 18)
                    {
                        // count enters this branch at 0, so this runs on the 19th frame of hammer
                        // state. Because count then moves to 19 at once, the circle starts
                        // updating in the same frame.
                        hammertime.setcircle(player.Position, statshop.hamlev, new Vector2(player.Size.Width / 2, player.Size.Height / 2));
                    }
                    if (count < 19)
                    {
                        suck.Source = new Rectangle(0, 50, 172, 65);
                        suck.Position = new Vector2(480 - (suck.Size.Width / 2), 270 - (suck.Size.Height / 2));
                        count++;
                    }
                    if (count == 19)
                    {
                        if (hammertime.circle.visible == true)
                        {
                            hammertime.updatecircle(gameTime, currentkey, currentpad, offset, camspeed, worldsize);

                        }
                        else
                        {
                            suck.Source = new Rectangle(0, 50, 172, 65);
                            suck.Position = new Vector2(350, 275);
                            count++;
                        }
                    }
                    if (count == 20)
                    {
                        suck.Update(gameTime, new Vector2(1000, 0), new Vector2(1, 0));
                        hammertime.update(gameTime, hamelapsed, player, ball, splode, bonus, vibrates, homball, chaball, snakeball, bosses,soundbank);


                        if (suck.Position.X < 800)
                        {
                            count++;
                        }

                    }
                    if (count >= 21)
                    {
                        suck.Source = new Rectangle(0, 112, 438, 70);
                        suck.Update(gameTime, new Vector2(700, 0), new Vector2(-1, 0));
                        hammertime.update(gameTime, hamelapsed, player, ball, splode, bonus, vibrates,homball,chaball,snakeball,bosses,soundbank);
                        powerbar.reset();
                        // count keeps climbing after resetbackground, but any value of 21 or more
                        // stays in this step until the player leaves hammer state and the other
                        // branch zeroes count.
                        if (hammertime.resetbackground)
                        {
                            count++;
                        }
                    }
                    hamelapsed++;
                    elapsed = elapsed - 1;
                }
                else
                {
                    // Teleport sequence, stepped by count in the same way. Step 0 places the
                    // circle (level -2), with circle2 at half scale and shifted by half the
                    // circle's size. Step 1 updates the circle until it is invisible. Step 2 moves
                    // the player. Step 3 clears statshop.teleport and resets the powerbar. The
                    // rest of the frame is skipped meanwhile.
                    if (statshop.teleport == true)
                    {
                        if (count == 0)
                        {
                            hammertime.setcircle(player.Position, -2, new Vector2(player.Size.Width / 2, player.Size.Height / 2));
                            hammertime.circle2.Scale = 0.5f;
                            hammertime.circle2.Position = hammertime.circle2.Position + new Vector2(hammertime.circle.Size.Width / 2, hammertime.circle.Size.Height / 2);
                        }
                        if (count < 1)
                        {
                            count++;
                        }
                        if (count == 1)
                        {
                            if (hammertime.circle.visible == true)
                            {
                                hammertime.updatecircle(gameTime, currentkey, currentpad, offset, camspeed, worldsize);

                            }
                            else
                            {
                                count++;
                            }
                        }
                        if (count == 2)
                        {
                            // Records the old position with spiral.add before the player is moved.
                            spiral.add(player.Position);
                            // Puts the player's centre on circle2's centre: circle2's top-left,
                            // plus half circle2's size, minus half the player's size.
                            player.Position = hammertime.circle2.Position + new Vector2(hammertime.circle2.Size.Width / 2, hammertime.circle2.Size.Height / 2) - new Vector2(player.Size.Width / 2, player.Size.Height / 2);
                            hammertime.circle.Position = Vector2.Zero;
                            hammertime.circle2.Position = Vector2.Zero;
                            // Restores full opacity on the player after the move.
                            player.change.A=(byte)255;
                            count++;
                        }
                        if (count == 3)
                        {
                            statshop.teleport = false;
                            powerbar.reset();
                        }
                        elapsed=elapsed-1;
                    }
                    else
                    {
                // Card abilities: holding the right trigger at 0.5 or more, or LeftShift, outside
                // the hammer wave, shows the cards (carddraw). Y/W uses hat, X/A teleport, B/D
                // speed and A/X hammer, each through statshop.usecard and at most once per hold.
                if ((currentpad.Triggers.Right >= 0.5f || currentkey.IsKeyDown(Keys.LeftShift)) && gametype != leveltype.hammer)
                {
                        //ablilites
                        carddraw = true;
                        if (currentpad.Buttons.Y == ButtonState.Pressed || currentkey.IsKeyDown(Keys.W))
                        {
                            if (usehat == false)
                            {
                                statshop.usecard("hat", ball, ballmags, homball, chaball, snakeball, player, bonus);
                                usehat = true;
                            }
                        }
                        if (currentpad.Buttons.X == ButtonState.Pressed || currentkey.IsKeyDown(Keys.A))
                        {
                            if (usesize == false)
                            {
                                statshop.usecard("teleport", ball, ballmags, homball, chaball, snakeball, player, bonus);
                                usesize = true;
                            }
                        }
                        if (currentpad.Buttons.B == ButtonState.Pressed || currentkey.IsKeyDown(Keys.D))
                        {
                            if (usespeed == false)
                            {
                                statshop.usecard("speed", ball, ballmags, homball, chaball, snakeball, player, bonus);
                                usespeed = true;
                            }
                        }
                        if ((currentpad.Buttons.A == ButtonState.Pressed || currentkey.IsKeyDown(Keys.X)) && usehammer == false)
                        {
                            statshop.usecard("hammer", ball, ballmags, homball, chaball, snakeball, player, bonus);
                            usehammer = true;
                        }
                        //end abilities
                }
                else
                {
                    // Releasing the trigger hides the cards and clears every latch, so each card
                    // can be used again on the next hold.
                    usehat = false;
                    usesize = false;
                    usespeed = false;
                    carddraw = false;
                    usehammer = false;                
                    
                }
                // Zeroed on every ordinary frame so the next hammer or teleport sequence starts at
                // step 0.
                count = 0;
                // The wave ends only when aim is set and explodes has no active explosions, so
                // final explosions finish before the screen changes.
                if (explodesdone(splode) == true)
                {
                    if (aim == true)
                    {
                        // Finishing world 12's wave 8, the boss wave, sets gamewin.
                        if (world == 12 && wavecount == 8)
                        {
                            gamewin = true;
                        }
                        if (aim == true)
                        {
                            // Completion bonus of (world − 1) × 100, so world 4 adds 300. It goes
                            // into totalscore but not into the wavescore passed on. The experience
                            // figure given to endstats is (int)(wavescore × (1 + 0.1 × lucklev) /
                            // expup). For example, wavescore 500 with lucklev 3 and expup 2 gives
                            // 500 × 1.3 / 2 = 325.
                            player.totalscore = player.totalscore + ((world - 1) * 100);
                            statshop.statsupdatetrue = true;
                            statshop.statsupdate(wavescore, ppower.pointcount);
                            endstats.setstatsdata(wavecount, world, wavescore, player.totalscore, ppower.pointcount, (int)((wavescore * (1+(0.1f * statshop.lucklev))) / statshop.expup), statshop.totalexp, ppower.monekyvalue, statshop.moneky, statshop.leveltrue, gamemode.GameMode.levelscreen,statshop,totty);
                            // Advancing wavecount here is what the next setlevels reads to pick
                            // the wave type and to roll the world over.
                            wave++;
                            wavecount++;
                            aim = false;
                            // After a hammer wave, ball and the player's hammer level are reset;
                            // hammerlevel was called for it in setlevels.
                            if (gametype == leveltype.hammer)
                            {
                                ball.reset();
                            player.resethamlevel();
                            }
                        // place becomes save, and nextplace is set to endlevelstats.
                        nextplace.change(gamemode.GameMode.endlevelstats);
                        place.change(gamemode.GameMode.save);
                    }
                    }
                }

                // Timed waves (avoid, time, hammer) end when countdown sets aim. The others feed
                // targetcount a wave-specific progress value, which sets aim when it reaches the
                // target.
                if (timer == true)
                {
                    countdown();
                }
                else
                {
                    if (gametype == leveltype.eat)
                    {
                        // Eat progress is the sum of enemycount over the five fire groups.
                        targetcount(ball.enemycount + snakeball.enemycount + chaball.enemycount + homball.enemycount + ballmags.enemycount);
                    }
                    if (gametype == leveltype.point)
                    {

                        // Integer division: for example, a pointcount of 250 with monekyvalue 25
                        // counts as 10 toward the target.
                        targetcount(ppower.pointcount / ppower.monekyvalue);
                    }
                    if (gametype == leveltype.score)
                    {
                        targetcount(wavescore);
                    }
                    if (gametype == leveltype.magnet)
                    {
                        targetcount(spiral.spiralkills);
                    }
                    if (gametype == leveltype.boss)
                    {
                        targetcount(bosses.bosscount);
                    }
                }
                player.Update(gameTime, elapsed, lastpad, controllingPlayer, vibrates, offset, camspeed, worldsize);
                // The spiral and its pickup update only in magnet waves, while spiral.updateother
                // runs in every wave and can add to totalscore through the ref.
                if (gametype == levelcontroller.leveltype.magnet)
                {
                    spiral.update(elapsed, ballmags, player.totalscore, camspeed,soundbank);
                    spiralpower.Update(gameTime, elapsed, player, soundbank, 7, 8, bonus, randgen, vibrates,offset,camspeed,worldsize,spiral,wavecount,powerbar);
                }
                spiral.updateother(elapsed, ballmags, ref player.totalscore, camspeed, soundbank);
                if (eatcheck == true)
                {
                    eatpower.Update(gameTime, elapsed, player, soundbank, 6, 2, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);
                    powerbar.Update(gameTime, elapsed, player);
                }
                if (pointscheck == true)
                {
                    ppower.Update(gameTime, elapsed, player, soundbank, 12, 1, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);
                }
                if (shieldcheck == true)
                {

                    hatpower.Update(gameTime, elapsed, player, soundbank, 5, 4, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);
                    // Shield overlay at 0.66 of the player's scale, shifted up and left by 16.5 ×
                    // scale so it sits around the player.
                    if (player.hat == 1)
                    {
                        sheild.Scale = 0.66f * player.Scale;
                        sheild.Position = player.Position - new Vector2(16.5f * player.Scale, 16.5f * player.Scale);
                        sheild.visible = true;
                    }
                    else
                    {
                        sheild.visible = false;
                    }

                }
                // Runs in every wave type, so a shield already held (hat 1) stays shown and
                // animated even in waves where shield pickups are off.
                if (player.hat == 1)
                {
                    sheild.Scale = 0.66f * player.Scale;
                    sheild.Position = player.Position - new Vector2(16.5f * player.Scale, 16.5f * player.Scale);
                    sheild.animlr(elapsed, 208, 0, 6, 20);
                    sheild.visible = true;
                }
                else
                {
                    sheild.visible = false;
                }
                if (magcheck == true)
                {

                    magnet.Update(gameTime, elapsed, player,powerbar);
                    magpower.Update(gameTime, elapsed, player, soundbank, 5, 5, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);
                    magpower.checkpowmag(magnet);

                }

                // Shrink pickups run only while the player's scale is above 0.25; at or below it,
                // shrinkpower is reset. drawlevels uses the same test.
                if (shrinkcheck == true)
                {
                    if (player.Scale > 0.25f)
                    {

                        shrinkpower.Update(gameTime, elapsed, player, soundbank, 7, 6, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);

                    }
                    else
                    {
                        shrinkpower.reset();
                    }

                }
                if (hammercheck == true)
                {

                    hampower.Update(gameTime, elapsed, player, soundbank, 5, 3, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);
                }
                if (gametype == levelcontroller.leveltype.boss)
                {
                    spiralpower.Update(gameTime, elapsed, player, soundbank, 7, 8, bonus, randgen, vibrates,offset,camspeed,worldsize,spiral,wavecount,powerbar);
                    bosses.update(elapsed,player,player.totalscore,offset,camspeed,gameTime,worldsize,soundbank,randgen,vibrates,controllingPlayer,spiral,place,splode,bonus);
                }
                // Enemy groups: the hammer wave runs only life pickups and ball in mode 1. The
                // magnet wave runs metal balls in mode 3, plus homing balls from world 3. Every
                // other wave runs ball (except in boss waves) and whichever groups the world flags
                // enabled.
                if (gametype != leveltype.hammer)
                {
                    if (gametype == levelcontroller.leveltype.magnet)
                    {
                        ballmags.Update(gameTime, elapsed, player, soundbank, 3, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                        if(world>=3)
                            homball.Update(gameTime, elapsed, player, soundbank, 8, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                    }
                    else
                    {
                        if(gametype!=levelcontroller.leveltype.boss)
                        ball.Update(gameTime, elapsed, player, soundbank, 0, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);

                        if (metal == true)
                        {

                            ballmags.Update(gameTime, elapsed, player, soundbank, 2, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                        }
                        if (homing == true)
                        {

                            homball.Update(gameTime, elapsed, player, soundbank, 6, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                        }
                        if (ballchain == true)
                        {

                            chaball.Update(gameTime, elapsed, player, soundbank, 7, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                        }
                        if (snakes == true)
                        {

                            snakeball.Update(gameTime, elapsed, player, soundbank, 5, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                        }
                    }
                }
                else
                {
                    lifepower.Update(gameTime, elapsed, player, soundbank, 4, 7, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);
                    ball.Update(gameTime, elapsed, player, soundbank, 1, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                }
                bonus.update(camspeed);
                splode.update(gameTime, elapsed, camspeed);

                // Sparks update only when sparkschk is set; it is false in world 1 and in boss
                // waves.
                if (sparkschk == true)
                {
                    sparks.Update(gameTime, elapsed, player, soundbank, 4, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                }
                // Passive score trickle in eat, point, magnet and avoid waves. Avoid adds 1 when
                // elapsed is a multiple of 3; the others add 1 when it is a multiple of 20. totty
                // counts the same points.
                if (!(gametype == levelcontroller.leveltype.boss||gametype==levelcontroller.leveltype.score || gametype==levelcontroller.leveltype.hammer || gametype==levelcontroller.leveltype.time))
                {
                    if (gametype == levelcontroller.leveltype.avoid)
                    {
                        if (elapsed % 3 == 0)
                        {
                            player.totalscore++;
                            totty++;
                        }
                    }
                    else
                    {
                        if (elapsed % 20 == 0)
                        {
                            player.totalscore++;
                            totty++;
                        }
                    }
                }
                // Bought hats follow the player's position and scale, except in the hammer wave.
                if (gametype != leveltype.hammer)
                {
                    boughthats.update(player.Position, player.Scale);
                }
                // Recomputed at the end of every frame, so the score target and the end-of-wave
                // stats see this wave's points only.
                wavescore = player.totalscore - beginingscore;

                
            }
            }
            }
            else
            {

                updateretro(gameTime, ref elapsed, player, ball, eatpower, ppower, hatpower, magpower, shrinkpower, powerbar, splode, bonus, randgen, soundbank, place, sheild, magnet, hampower, suck, hammertime, ref lastpad, statshop, boughthats, ballmags, controllingPlayer, nextplace, ref currentkey, vibrates,sparks,ref offset,ref camspeed,homball,chaball,snakeball,ref worldsize,bosses,spiralpower,endstats);
            }
        }

        /// <summary>
        /// Maps player level to a speed step: 0 up to 10, 1 for 11–20, 2 for 21–30, 3 for 31–40, 4
        /// for 41–50. Above 50 it is 5 + (level/5 − 10) with integer division, so 51 gives 5, 55
        /// gives 6 and 63 gives 7. The same step goes to every fire group through retro.
        /// </summary>
        public void setretrospeeds(int playerlevel,fire ball,fire magballs, fire sparks,fire snakeball, fire ballandchain,fire homballs)
        {
            int spd = 0;
            if (playerlevel > 10)
                spd = 1;
            if (playerlevel > 20)
                spd = 2;
            if (playerlevel > 30)
                spd = 3;
            if (playerlevel > 40)
                spd = 4;
            if (playerlevel > 50)
                spd = 5+((playerlevel/5) - 10);

            ball.retro(spd);
            magballs.retro(spd);
            sparks.retro(spd);
            snakeball.retro(spd);
            ballandchain.retro(spd);
            homballs.retro(spd);
        }
        
        /// <summary>
        /// Retro frame update, with no waves. Hammer state runs the same step machine as wave mode.
        /// Otherwise content is unlocked by statshop.blockylevel and the score rises on a timer.
        /// This method never sets aim or ends a wave.
        /// </summary>
        void updateretro(GameTime gameTime, ref int elapsed, bPlayer player, fire ball, power eatpower, power ppower, power shieldpower, power magpower, power shrinkpower, powerbar powerbar, explode splode, pointtxt bonus, Random randgen, SoundBank soundbank, gamemode place, Sprite sheild, magpow magnet, power hampower, crazybackground suck, hammer hammertime, ref GamePadState lastpad, stats statshop, hatsmisc boughthats, fire ballmags, PlayerIndex controllingPlayer, gamemode nextplace, ref KeyboardState currentkey, vibrationcontroller vibrates,fire sparks,ref Microsoft.Xna.Framework.Vector2 offset,ref Microsoft.Xna.Framework.Vector2 camspeed,fire homball, fire chaball, fire snakeball, ref Microsoft.Xna.Framework.Vector2 worldsize,boss bosses,power spiralpower,endoflevelstats endstats)
        {
            if (player.mCurrentState == bPlayer.State.hammer)
            {
                if (count == 18)
                {
                    hammertime.setcircle(player.Position, statshop.hamlev, new Vector2(player.Size.Width / 2, player.Size.Height / 2));
                }
                if (count < 19)
                {
                    suck.Source = new Rectangle(0, 50, 172, 65);
                    suck.Position = new Vector2(480 - (suck.Size.Width / 2), 270 - (suck.Size.Height / 2));
                    count++;
                }
                if (count == 19)
                {
                    if (hammertime.circle.visible == true)
                    {
                        hammertime.updatecircle(gameTime, currentkey, currentpad, offset, camspeed, worldsize);

                    }
                    else
                    {
                        suck.Source = new Rectangle(0, 50, 172, 65);
                        suck.Position = new Vector2(350, 275);
                        count++;
                    }
                }
                if (count == 20)
                {
                    suck.Update(gameTime, new Vector2(1000, 0), new Vector2(1, 0));
                    hammertime.update(gameTime, hamelapsed, player, ball, splode, bonus, vibrates, homball, chaball, snakeball, bosses, soundbank);
                    
                    if (suck.Position.X < 800)
                    {
                        count++;
                    }

                }
                // Unlike wave mode, this step never advances count. It stays at 21 until the
                // player leaves hammer state and the other branch zeroes it.
                if (count >= 21)
                {
                    suck.Source = new Rectangle(0, 112, 438, 70);
                    suck.Update(gameTime, new Vector2(700, 0), new Vector2(-1, 0));
                    hammertime.update(gameTime, hamelapsed, player, ball, splode, bonus, vibrates, homball, chaball, snakeball, bosses, soundbank);
                    powerbar.reset();
                }
                hamelapsed++;
                elapsed = elapsed - 1;
            }
            else
            {
                count = 0;
                // Unlocks by blockylevel: 5 point pickups, 10 eat pickups with powerbar and metal
                // balls, 15 shrink, 20 sparks, 25 magnet, 30 ball and chain, 35 spiral, 40 snakes,
                // 45 shield, 50 homing, 60 hammer pickups. Plain balls always run.
                if (statshop.blockylevel >= 35)
                {
                    spiralpower.Update(gameTime, elapsed, player, soundbank, 7, 8, bonus, randgen, vibrates, offset, camspeed, worldsize, spiral, wavecount, powerbar);
                    spiral.updateother(elapsed, ballmags, ref player.totalscore, camspeed, soundbank);
                }
                player.Update(gameTime, elapsed, lastpad, controllingPlayer, vibrates, offset, camspeed, worldsize);
                bonus.update(camspeed);
                splode.update(gameTime, elapsed, camspeed);

                if (statshop.blockylevel >= 5)
                {
                    ppower.Update(gameTime, elapsed, player, soundbank, 5, 1, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);
                }
                if (statshop.blockylevel >= 45)
                {
                    
                    shieldpower.Update(gameTime, elapsed, player, soundbank, 5, 4, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);
                    if (player.hat == 1)
                    {
                        sheild.Scale = 0.66f * player.Scale;
                        sheild.Position = player.Position - new Vector2(16.5f * player.Scale, 16.5f * player.Scale);
                        sheild.visible = true;
                    }
                    else
                    {
                        sheild.visible = false;
                    }
                    // Sets the shield's scale, position and visibility again like the block above,
                    // and also animates it; both run only from blockylevel 45.
                    if (player.hat == 1)
                    {
                        sheild.Scale = 0.66f * player.Scale;
                        sheild.Position = player.Position - new Vector2(16.5f * player.Scale, 16.5f * player.Scale);
                        sheild.animlr(elapsed, 208, 0, 6, 20);
                        sheild.visible = true;
                    }
                    else
                    {
                        sheild.visible = false;
                    }

                }
                if (statshop.blockylevel >= 25)
                {
                    
                    magnet.Update(gameTime, elapsed, player,powerbar);
                    magpower.Update(gameTime, elapsed, player, soundbank, 5, 5, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);
                    magpower.checkpowmag(magnet);
                }
                if (statshop.blockylevel >= 15)
                {
                    if (player.Scale > 0.25f)
                    {
                        shrinkpower.Update(gameTime, elapsed, player, soundbank, 7, 6, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);

                    }
                    else
                    {
                        shrinkpower.reset();
                    }

                }
                if (statshop.blockylevel >= 60)
                {
                        hampower.Update(gameTime, elapsed, player, soundbank, 5, 3, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);
                }
                if (statshop.blockylevel >= 20)
                {
                    sparks.Update(gameTime, elapsed, player, soundbank, 4, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                }
                ball.Update(gameTime, elapsed, player, soundbank, 0, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                if (statshop.blockylevel >= 10)
                {
                    eatpower.Update(gameTime, elapsed, player, soundbank, 5, 2, bonus, randgen, vibrates, offset, camspeed, worldsize,spiral,wavecount,powerbar);
                    powerbar.Update(gameTime, elapsed, player);
                    ballmags.Update(gameTime, elapsed, player, soundbank, 2, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                }
                if (statshop.blockylevel >= 50)
                {
                    homball.Update(gameTime, elapsed, player, soundbank, 6, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                }
                if (statshop.blockylevel >= 30)
                {
                    chaball.Update(gameTime, elapsed, player, soundbank, 7, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                }
                if (statshop.blockylevel >= 40)
                {
                    snakeball.Update(gameTime, elapsed, player, soundbank, 5, place, bonus, powerbar, splode, wave, randgen, nextplace, controllingPlayer, vibrates, offset, camspeed, worldsize, wavename);
                }
                // Retro score trickle: 1 point when elapsed is a multiple of 10. totty is not
                // counted here.
                if (elapsed % 10 == 0)
                {
                    player.totalscore++;
                }
                if (gametype != leveltype.hammer)
                {
                    boughthats.update(player.Position, player.Scale);
                }
            }
        }
        

        /// <summary>
        /// Draws a wave frame, or hands over to drawretro in normal mode. Spiral and boss parts,
        /// the player and hats come first, then the card overlay, enemy groups, explosions, bonus
        /// text, target bar, pickups, shield and hammer visuals, using the same flags updatelevels
        /// reads.
        /// </summary>
        public void drawlevels(SpriteBatch batch, bPlayer player, fire ball, power eatpower, power ppower, power hatpower, power magpower, power shrinkpower, power hampower, explode splode, pointtxt bonus, powerbar powerbar, Sprite sheild, magpow magnet, hammer hammertime,int count,crazybackground suck,stats stat,hatsmisc boughthats,fire ballmags,Sprite button,power lifepower,fire sparks,fire homball, fire chaball, fire snakeball,boss bosses,power spiralpow)
        {
            
            if (gametype == levelcontroller.leveltype.normal)
            {
                drawretro(batch, player, ball, eatpower, ppower, hatpower, magpower, shrinkpower, hampower, splode, bonus, powerbar, sheild, magnet, hammertime, count, suck, boughthats, ballmags,sparks,homball,chaball,snakeball,bosses,spiralpow,stat);
            }
            else
            {
                
                if (gametype == levelcontroller.leveltype.magnet)
                {
                    spiral.draw(batch);
                    spiralpow.Drawall(batch);
                    if (world >= 3)
                        homball.Draw(batch);
                }
                spiral.drawtel(batch);
                if (gametype == levelcontroller.leveltype.boss)
                {
                   
                    spiralpow.Drawall(batch);
                    bosses.draw(batch);
                }
                player.Draw(batch);
            if(gametype!=leveltype.hammer)
                boughthats.draw(batch);
            // While the card trigger is held, each owned item (count 1 or more) shows a
            // player-sized logo beside the player: hat above, teleport left, speed right, hammer
            // below. Each logo gets a 45x36 button glyph from the button sheet, placed 10 right
            // and 30 down inside the logo box.
            if (carddraw == true)
            {
                if (stat.sheilditem >= 1)
                {
                    batch.Draw(stat.hatlogo.mSpriteTexture, new Rectangle((int)player.Position.X, (int)player.Position.Y - player.Size.Height, player.Size.Width, player.Size.Height), Microsoft.Xna.Framework.Color.WhiteSmoke);
                    button.Position = new Vector2((int)player.Position.X + 10, (int)player.Position.Y + 30 - player.Size.Height);
                    button.Source = new Rectangle(95, 3, 45, 36);
                    button.Draw(batch);
                }
                if (stat.teleportitem >= 1)
                {
                    batch.Draw(stat.teleportlogo.mSpriteTexture, new Rectangle((int)player.Position.X - player.Size.Width, (int)player.Position.Y, player.Size.Width, player.Size.Height), Microsoft.Xna.Framework.Color.WhiteSmoke);
                    button.Position = new Vector2((int)player.Position.X + 10 - player.Size.Width, (int)player.Position.Y + 30);
                    button.Source = new Rectangle(145, 3, 45, 36);
                    button.Draw(batch);
                }
                if (stat.speedred >= 1)
                {
                    batch.Draw(stat.speedredlogo.mSpriteTexture, new Rectangle((int)player.Position.X + player.Size.Width, (int)player.Position.Y, player.Size.Width, player.Size.Height), Microsoft.Xna.Framework.Color.WhiteSmoke);
                    button.Position = new Vector2((int)player.Position.X + player.Size.Width + 10, (int)player.Position.Y + 30);
                    button.Source = new Rectangle(48, 3, 45, 36);
                    button.Draw(batch);
                }
                if (stat.hammeritem >= 1)
                {
                    batch.Draw(stat.hammerlogo.mSpriteTexture, new Rectangle((int)player.Position.X, (int)player.Position.Y + player.Size.Height, player.Size.Width, player.Size.Height), Microsoft.Xna.Framework.Color.WhiteSmoke);
                    button.Position = new Vector2((int)player.Position.X + 10, (int)player.Position.Y + 30 + player.Size.Height);
                    button.Source = new Rectangle(3, 3, 45, 36);
                    button.Draw(batch);
                }
            }
            ball.Draw(batch);
            if (metal == true)
            {
                ballmags.Draw(batch);
            }
            // In magnet waves metal balls are drawn even when metal is off.
            if (gametype == leveltype.magnet)
            {
                ballmags.Draw(batch);
            }
            if (homing == true)
            {

                homball.Draw(batch);
            }
                if (ballchain == true)
                {

                    chaball.Draw(batch);
                }
                if (snakes == true)
                {

                    snakeball.Draw(batch);
                }
                splode.draw(batch);
                bonus.draw(batch);
                targetbar.Draw(batch);

                if (lifecheck == true)
                {
                    lifepower.Drawall(batch);
                }
                // Sparks are drawn in every wave except the boss wave.
                if (sparkcheck == false)
                {
                    sparks.Draw(batch);
                }
            if (eatcheck == true)
            {
                eatpower.Drawall(batch);
                powerbar.Draw(batch);
            }
            if (pointscheck == true)
            {

                ppower.Drawall(batch);
            }
            if (shieldcheck == true)
            {
                hatpower.Drawall(batch);
                
            }
            if (sheild.visible == true)
            {
                sheild.Draw(batch);
            }
            if (magcheck == true)
            {
                magnet.draw(batch);
                magpower.Drawall(batch);
            }
            if (shrinkcheck == true)
            {
                if (player.Scale > 0.25f)
                {
                    shrinkpower.Drawall(batch);
                }
            }
            if (hammercheck == true)
            {
                hampower.Drawall(batch);
            }
            // Hammer visuals appear only in hammer state outside the hammer wave, matching the
            // sequence in updatelevels.
            if (player.mCurrentState == bPlayer.State.hammer && gametype != levelcontroller.leveltype.hammer)
            {
                hammertime.draw(batch);
                hammertime.drawcircle(batch);
                if (nodraw == true)
                {
                    nodraw = false;
                }
                else
                {
                    suck.Draw(batch);
                }
            }
            // While statshop.teleport is set, the teleport circle is drawn.
            if(stat.teleport == true)
            {
                hammertime.drawcircle(batch);
            }
            }
        }

        /// <summary>
        /// Retro draw by blockylevel: spiral from 35, metal balls from 10, ball and chain from 30,
        /// snakes from 40, homing from 50, sparks and shrink from 15, eat and point pickups with
        /// powerbar from 5, shield from 45, magnet from 25, hammer pickups from 60.
        /// </summary>
        void drawretro(SpriteBatch batch, bPlayer player, fire ball, power eatpower, power ppower, power hatpower, power magpower, power shrinkpower, power hampower, explode splode, pointtxt bonus, powerbar powerbar, Sprite sheild, magpow magnet, hammer hammertime, int count, crazybackground suck, hatsmisc boughthats, fire ballmags, fire sparks, fire homball, fire chaball, fire snakeball,boss bosses,power spiralpow,stats statshop)
        {
            if (statshop.blockylevel >= 35)
            {
                spiralpow.Drawall(batch);
                spiral.drawtel(batch);
            }

            player.Draw(batch);
            boughthats.draw(batch);
            ball.Draw(batch);
            if (statshop.blockylevel >= 10)
            {
                ballmags.Draw(batch);
            }
            if (statshop.blockylevel >= 50)
            {

                homball.Draw(batch);
            }
            if (statshop.blockylevel >= 30)
            {

                chaball.Draw(batch);
            }
            if (statshop.blockylevel >= 40)
            {

                snakeball.Draw(batch);
            }
            splode.draw(batch);
            bonus.draw(batch);
            if (statshop.blockylevel >= 15)
            {
                sparks.Draw(batch);
            }
            if (statshop.blockylevel >= 5)
            {
                eatpower.Drawall(batch);
                powerbar.Draw(batch);
                ppower.Drawall(batch);
            }
            if (statshop.blockylevel >= 45)
            {
                hatpower.Drawall(batch);
            }
            if (sheild.visible == true)
            {
                sheild.Draw(batch);
            }
            if (statshop.blockylevel >= 25)
            {
                magnet.draw(batch);
                magpower.Drawall(batch);
            }
            if (statshop.blockylevel >= 15)
            {
                if (player.Scale > 0.25f)
                {
                    shrinkpower.Drawall(batch);
                }
            }
            if (statshop.blockylevel >= 60)
            {
                hampower.Drawall(batch);
            }

            if (player.mCurrentState == bPlayer.State.hammer)
            {
                hammertime.draw(batch);
                hammertime.drawcircle(batch);
                if (nodraw == true)
                {
                    nodraw = false;
                }
                else
                {
                    suck.Draw(batch);
                }
            }
        }
        /// <summary>
        /// True when explodes reports no active explosions.
        /// </summary>
        bool explodesdone(explode explodes)
        {
            bool check = false;
            if (explodes.amount() == 0)
            {
                check = true;
            }
            return check;
        }
        
        /// <summary>
        /// Between-wave screen: the world and wave header, centred at y 70 and scale 2.3, the wave
        /// type card, the total Wave Count at upper left, then the three buttons and the selector.
        /// </summary>
        public void drawwave(SpriteBatch batch, text score, Microsoft.Xna.Framework.Vector2 worldMax)
        {
            String Stringworld = "World : " + world.ToString() + " Wave : " + wavecount.ToString();
            score.Draw(batch, new Microsoft.Xna.Framework.Vector2(score.centrestringX(Stringworld, 2.3f), 70), Stringworld, Microsoft.Xna.Framework.Color.DarkKhaki, 2.3f);
            levelinfo.Draw(batch);

            score.Draw(batch, new Microsoft.Xna.Framework.Vector2(score.centrestringX("Wave Count : ",1f) - (worldMax.X/2.8f), worldMax.Y/12), "Wave Count : " + wave.ToString());

         

            menubutton.Draw(batch);
            Rectangle rect = new Rectangle((int)menubutton.Position.X, (int)menubutton.Position.Y, menubutton.Size.Width, menubutton.Size.Height);
            menutxt.Draw(batch, rect, "Play", Microsoft.Xna.Framework.Color.Black, 1);
            // Each button moves right by its width plus 35 pixels. menubutton is left at the last
            // slot, and moveselector moves it back to menustart before the next draw.
            menubutton.Position += new Vector2(menubutton.Size.Width + 35, 0);
            rect.X = (int)(menubutton.Position.X);
            menubutton.Draw(batch);
            menutxt.Draw(batch, rect, "Shop", Microsoft.Xna.Framework.Color.Black, 1);
            menubutton.Position += new Vector2(menubutton.Size.Width + 35, 0);
            rect.X = (int)(menubutton.Position.X);
            menubutton.Draw(batch);
            menutxt.Draw(batch, rect, "Menu", Microsoft.Xna.Framework.Color.Black, 1);

            menuselect.Draw(batch);
            rect = new Rectangle((int)menuselect.Position.X, (int)menuselect.Position.Y, menuselect.Size.Width, menuselect.Size.Height);
            // The selected label grows with the selector: text scale 1 + (scale − 0.25) × 7, from
            // 1 at 0.25 up to 1.49 at 0.32.
            switch (selectno)
            {
                case 0: menutxt.Draw(batch, rect, "Play", Microsoft.Xna.Framework.Color.Black, 1 + ((menuselect.Scale-0.25f) * 7)); break;
                case 1: menutxt.Draw(batch, rect, "Shop", Microsoft.Xna.Framework.Color.Black, 1+((menuselect.Scale-0.25f)*7)); break;
                case 2: menutxt.Draw(batch, rect, "Menu", Microsoft.Xna.Framework.Color.Black, 1 + ((menuselect.Scale - 0.25f) * 7)); break;
            }
        }


        
        /// <summary>
        /// Starts a new run at world 1, wave 1 and wavecount 1 with aim, count, wavescore and totty
        /// cleared. gametype, maxworld, timeleft and the check flags are left as they are.
        /// </summary>
        public void reset()
        {
            totty = 0;
            wavecount = 1;
            wave = 1;
            world = 1;
            targetinc = 1;
            wavescore = 0;
            aim = false;
            count = 0;
        }

        /// <summary>
        /// One tick per call. Z counts down and borrows a second when it drops below 0; Y borrows a
        /// minute when below 0. The Y test comes before Z's borrow, so a minute change lands a call
        /// later: (1,0,0) becomes (1,−1,59), then (0,59,58). aim is set once X and Y are both 0, so
        /// (0,1,0) becomes (0,0,59) and the next call sets aim with frames still left in Z.
        /// </summary>
        public  void countdown()
        {
            if (!(timeleft.X <= 0 && timeleft.Y <= 0 && timeleft.Z <= 0))
            {
                timeleft.Z = timeleft.Z - 1;
            }
            if (timeleft.X == 0 && timeleft.Y == 0)
            {
                aim = true;
            }
            if (timeleft.Y < 0)
            {
                timeleft.X = timeleft.X - 1;
                timeleft.Y = 59;
            }
            if (timeleft.Z < 0)
            {
                timeleft.Y = timeleft.Y - 1;
                timeleft.Z = 59;
            }
        }

        /// <summary>
        /// Normalises a seconds count into minutes in X and seconds in Y, 60 seconds a minute.
        /// Example: Y=75 becomes X=1, Y=15. Z (frames) is left as given.
        /// </summary>
        Microsoft.Xna.Framework.Vector3 settimer(Microsoft.Xna.Framework.Vector3 timee)
        {
            while (timee.Y > 59)
            {
                timee.X = timee.X + 1;
                timee.Y = timee.Y - 60;
            }
            return timee;
        }

        
        /// <summary>
        /// Remaining amount is target minus progress, floored at 0, and reaching 0 sets aim.
        /// Example: target 6 with progress 4 leaves 2; progress 8 leaves 0 and sets aim.
        /// </summary>
        public void targetcount(int sofar)
        {
            currentamount = targetamount - sofar;
            if (currentamount < 0)
            {
                currentamount = 0;
            }
            if (currentamount <= 0)
            {
                aim = true;
            }
        }
        
        /// <summary>
        /// Stores the wave's starting score both here and on the player.
        /// </summary>
        public void setwavescore(int score, bPlayer player)
        {
            beginingscore = score;
            player.beginingscore = score;
        }

        /// <summary>
        /// true switches to retro mode (gametype normal, wave 0); false returns to wave mode
        /// starting at an avoid wave with wave 1.
        /// </summary>
        public void setretro(bool ret)
        {
            if (ret == true)
            {
                wave = 0;
                gametype = levelcontroller.leveltype.normal;
            }
            else
            {
                wave = 1;
                gametype = levelcontroller.leveltype.avoid;
            }
        }

        //start menu selections
        public void moveselector(int x, int y, int max, GamePadState currentpad, GamePadState lastpad, KeyboardState currentkey, KeyboardState lastkey, SoundBank soundbank)
        {
            // Acts only on a fresh press, where the current state passes the 0.5 stick threshold
            // or is pressed while the last was not, so holding does not repeat. Up and Left
            // decrement, Down and Right increment.
            selectmax = max;
            if (currentpad.ThumbSticks.Left.Y >= 0.5f && lastpad.ThumbSticks.Left.Y < 0.5f || currentpad.DPad.Up == ButtonState.Pressed && lastpad.DPad.Up == ButtonState.Released || currentkey.IsKeyDown(Keys.Up) && lastkey.IsKeyUp(Keys.Up))
            {
                soundbank.PlayCue("menumove");
                selectno--;
                menustretch = true;
                menuselect.Scale = 0.25f;
            }
            if (currentpad.ThumbSticks.Left.Y <= -0.5f && lastpad.ThumbSticks.Left.Y > -0.5f || currentpad.DPad.Down == ButtonState.Pressed && lastpad.DPad.Down == ButtonState.Released || currentkey.IsKeyDown(Keys.Down) && lastkey.IsKeyUp(Keys.Down))
            {
                soundbank.PlayCue("menumove");
                selectno++;
                menustretch = true;
                menuselect.Scale = 0.25f;
            }
            if (currentpad.ThumbSticks.Left.X >= 0.5f && lastpad.ThumbSticks.Left.X < 0.5f || currentpad.DPad.Right == ButtonState.Pressed && lastpad.DPad.Right == ButtonState.Released || currentkey.IsKeyDown(Keys.Right) && lastkey.IsKeyUp(Keys.Right))
            {
                soundbank.PlayCue("menumove");
                selectno++;
                menustretch = true;
                menuselect.Scale = 0.25f;
            }
            if (currentpad.ThumbSticks.Left.X <= -0.5f && lastpad.ThumbSticks.Left.X > -0.5f || currentpad.DPad.Left == ButtonState.Pressed && lastpad.DPad.Left == ButtonState.Released || currentkey.IsKeyDown(Keys.Left) && lastkey.IsKeyUp(Keys.Left))
            {
                soundbank.PlayCue("menumove");
                selectno--;
                menustretch = true;
                menuselect.Scale = 0.25f;
            }
            // Wraps around: with max 2, moving past 2 goes to 0, and moving below 0 goes to 2.
            if (selectno > selectmax)
            {
                selectno = 0;
                menustretch = true;
                menuselect.Scale = 0.25f;
            }
            if (selectno < 0)
            {
                selectno = selectmax;
                menustretch = true;
                menuselect.Scale = 0.25f;
            }
            // After a move the scale is 0.25 and grows 0.006 per call until it reaches 0.32, about
            // 12 calls.
            if (menustretch == true)
            {
                if (menuselect.Scale < 0.32f)
                {
                    menuselect.Scale = menuselect.Scale + 0.006f;
                }
                else
                {
                    menustretch = false;
                }
            }

            // Centres the larger selector on a button slot (menustart offset by half the size
            // difference), then shifts it by selectno slots of button width plus 35.
            menuselect.Position = menustart;
            menuselect.Position = menuselect.Position - new Vector2((menuselect.Size.Width - menubutton.Size.Width)/2, (menuselect.Size.Height - menubutton.Size.Height)/2);
            menuselect.Position.X = menuselect.Position.X + selectno * (menubutton.Size.Width + 35);

            // Moves the button sprite back to the first slot so that drawwave lays out the row
            // from menustart again.
            menubutton.Position = menustart;
            
        }
        
    }
}
