/*
 * Tracks the player's progress between rounds and runs the shop screens that spend it. It holds
 * experience, level, upgrade blocks, the four stat levels, item stocks, prices, money and hat
 * unlocks. After a round, statsupdate turns the wave score into experience and runs the level-up
 * loop, which grants blocks and raises the next threshold. shopmenu runs once per frame and moves
 * between the normal, stats, market and misc pages using the menucontrols transitions, reading
 * button and key edges to raise stats, buy items or pick an unlocked hat. setlevelup, speedupdate
 * and usecard apply that state in play, and load must run before draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace blocky
{
    /// <summary>
    /// Most state is kept in public fields. The initial values here are replaced by resetstats,
    /// resetitems and resethat with zeros or their own defaults.
    /// </summary>
    class stats
    {
        /// <summary>
        /// Experience needed for the next level. levelupcheck subtracts it from exp on each level
        /// gained and then grows it by 27 to 39, depending on the level reached. From the starting
        /// 50, the first level-up raises it to 89.
        /// </summary>
        public int explevelup = 50;
        /// <summary>
        /// Divisor applied when turning wave score into experience. It rises by one per level
        /// gained, so each later level earns less experience from the same score.
        /// </summary>
        public int expup = 12;
        /// <summary>
        /// Current level. It starts at 100 here, but resetstats sets it to 0. statsupdate only runs
        /// the level-up check below 100, and the stats page shows the golden animation from 100 on.
        /// </summary>
        public int blockylevel = 100;

        /// <summary>
        /// Which shop page is active. shopmenu runs the logic for the matching value and draw
        /// renders the matching page.
        /// </summary>
        public enum shopselect
        {
            normal,
            stats,
            market,
            misc
        }
       
        
        /// <summary>
        /// Active page, switched in shopmenu when the menucontrols stretch animations finish or
        /// reverse.
        /// </summary>
        public shopselect currentshop;
        Vector2 selectpos = Vector2.Zero;
        /// <summary>
        /// Cursor origin on the stats and market pages. load sets it to levelupscreenpos minus
        /// (127,4), which is (90,96), and the selector sprite is placed at this plus selectchange.
        /// </summary>
        Vector2 playerstart = Vector2.Zero;
        /// <summary>
        /// Highest cursor index. The four rows are 0 to 3, and selectno wraps around past either
        /// end.
        /// </summary>
        int selectmax = 3;
        /// <summary>
        /// Offset of the selector from playerstart: 50 pixels down per row, plus 40 to the right on
        /// the market page.
        /// </summary>
        Vector2 selectchange=Vector2.Zero;
        /// <summary>
        /// Experience toward the next level, reduced by explevelup on each level-up. totalexp
        /// receives the same gains but is never reduced, and it is shown as the running total.
        /// </summary>
        public int exp;
        public int totalexp;
        /// <summary>
        /// Currency, raised by the points collected in statsupdate and spent in buy.
        /// </summary>
        public int moneky;
        /// <summary>
        /// Unspent upgrade points. One is gained per level up to level 40, and addpoints spends one
        /// per stat increase.
        /// </summary>
        public int blocks;
        /// <summary>
        /// Fraction of base speed added per speed level, so speed is 240 × (1 + 0.1 × speedlev):
        /// 240 at level 0 and 480 at level 10.
        /// </summary>
        public float levelupinc=0.1f;
        /// <summary>
        /// Marks a finished round that still has to be counted. statsupdate adds its experience and
        /// money once and then clears the flag, so repeated calls do not count the same round
        /// twice.
        /// </summary>
        public bool statsupdatetrue;
        /// <summary>
        /// Set by levelupcheck when at least one level is gained. It is cleared when experience is
        /// below the threshold, or when confirm is pressed on the stats page with no blocks left.
        /// </summary>
        public bool leveltrue;
        /// <summary>
        /// Set by levelupcheck when any level gained in the loop unlocks a hat (newhat) or hits a
        /// retro level (newretro). statsupdate clears both first, so they describe only the latest
        /// count.
        /// </summary>
        public bool newhat;
        public bool newretro;
        /// <summary>
        /// Cursor row, 0 to 3. The stats and market pages share it, so switching pages keeps the
        /// same row. It selects the stat in addpoints, the item in buy and the text in helpmantext.
        /// </summary>
        int selectno = 0;
        /// <summary>
        /// Frame counter for the golden animation on the stats page; it wraps to 0 after 99999.
        /// </summary>
        int goldtime;

        //upgrades
        public int speedlev=10;
        /// <summary>
        /// These and speedlev run from 0 to 10. addpoints will not raise one past 10, and each
        /// level widens the matching bar by 49 source pixels.
        /// </summary>
        public int hamlev=10;
        public int pmaglev=10;
        public int lucklev = 10;

        //items
        public int hammeritem = 3;
        /// <summary>
        /// Item stocks. The hat card in usecard draws from sheilditem, and buy restocks it at
        /// hatcost, so the hat and shield names refer to the same stock.
        /// </summary>
        public int sheilditem = 3;
        public int speedred = 3;
        public int teleportitem = 3;

        //costs
        public int currentcost = 0;
        /// <summary>
        /// Current prices. Each purchase in buy raises that item's price by one, and resetcosts
        /// puts them back to these starting values.
        /// </summary>
        public int hammercost = 25;
        public int speedredcost = 10;
        public int hatcost = 3;
        public int teleportcost = 5;

        //hats
        public int currenthatselected=0;
        /// <summary>
        /// Highest hat index unlocked, 0 to 12, derived from blockylevel in hatunlockcheck. A hat
        /// can be chosen when its index is at most this value, so hat 0 is open from the start.
        /// </summary>
        int unlockedhat = 0;
        /// <summary>
        /// Index of the hat confirmed on the misc page. It is compared with currenthatselected to
        /// decide which label infodrawmisc shows.
        /// </summary>
        public int hatchoice = 0;

        //items misc
        Sprite hats=new Sprite();
        public Sprite liveslogo=new Sprite();
        /// <summary>
        /// Anchor for the market page. The item icons sit 87 pixels left of it in 50-pixel steps,
        /// and the counts and price are drawn relative to it.
        /// </summary>
        Vector2 itemmenupos=new Vector2(267,76);
        /// <summary>
        /// Drives the page transitions. shopmenu reads its stretch states, end flags and helper
        /// sprite position to switch currentshop.
        /// </summary>
        public shopmenu menucontrols = new shopmenu();
        /// <summary>
        /// Outline of a stat bar. draw moves this one sprite and draws it four times, and resetbars
        /// copies its Scale to the fill bars.
        /// </summary>
        Sprite barout=new Sprite();
        /// <summary>
        /// Help lines filled in by helpmantext for the active page and row, then drawn by the
        /// infodraw methods.
        /// </summary>
        string helptext=" ";
        string helptext2 = " ";
        string helptext3 = " ";
        string helptext4 = "";
        /// <summary>
        /// Anchor for the stats page. The fill bars start here in 50-pixel rows, and the outlines,
        /// icons and labels sit at fixed offsets from it.
        /// </summary>
        Vector2 levelupscreenpos = new Vector2(217, 100);
        Sprite statsspeed = new Sprite();
        Sprite statsham = new Sprite();
        Sprite statspmag = new Sprite();
        Sprite statsluck = new Sprite();
        /// <summary>
        /// Scratch values that resetbars reuses for each bar in turn.
        /// </summary>
        Vector2 barinpos = new Vector2(0, 0);
        Sprite speedlogo = new Sprite();
        Sprite hamstatlogo = new Sprite();
        Sprite pmaglogo = new Sprite();
        Sprite timelogo = new Sprite();
        //itemss
        public Sprite hammerlogo = new Sprite();
        public Sprite hatlogo = new Sprite();
        public Sprite speedredlogo = new Sprite();
        public Sprite teleportlogo = new Sprite();
        Sprite goldenmode = new Sprite();
        /// <summary>
        /// Selector sprite that marks the current row on the stats and market pages. It is separate
        /// from the player objects passed into the other methods.
        /// </summary>
        bPlayer player1 = new bPlayer();
        /// <summary>
        /// Sign drawn over a locked hat on the misc page.
        /// </summary>
        Sprite noentry = new Sprite();
        /// <summary>
        /// Raised by usecard when a teleport item is spent.
        /// </summary>
        public bool teleport = false;
        public int typehat = 0;
        Rectangle barinsource = new Rectangle();

        /// <summary>
        /// Loads every sprite and fixes its position relative to levelupscreenpos or itemmenupos;
        /// shopmenu and draw use these sprites. resetbars is called last because it copies
        /// barout.Scale, set earlier in this method, into the fill bars and sizes them from the
        /// current stat levels.
        /// </summary>
        public void load(ContentManager content)
        {
            //player
            player1.LoadContent(content);
            // The selector uses the normal animation state at quarter scale.
            player1.mCurrentState = bPlayer.State.normal;
            player1.Scale = 0.25f;

            //hats
            hats.LoadContent(content, "hats");
            // Starting spot for the hat preview. shopmenu repositions it each frame on the misc
            // page.
            hats.Position = new Vector2(260, 340);
            //stats
            ///////support bar
            barout.LoadContent(content, "levelupbar");
            barout.Scale = 0.5f;
            statsspeed.LoadContent(content, "levelbarin");
            statsham.LoadContent(content, "levelbarin");
            statspmag.LoadContent(content, "levelbarin");
            statsluck.LoadContent(content, "levelbarin");
            liveslogo.LoadContent(content,"lifeitem");
            noentry.LoadContent(content, "noentry");
            noentry.Position = new Vector2(220,315);
            //help items
            goldenmode.LoadContent(content, "goldenmode");
            goldenmode.Position = new Vector2(275, 290);
            // First frame of the golden banner, 500 by 200 source pixels, drawn at half scale.
            goldenmode.Source = new Rectangle(0, 0, 500, 200);
            goldenmode.Scale = 0.5f;
            //stats
            speedlogo.LoadContent(content, "speedupcard");
            speedlogo.Scale = 0.225f;
            // The icons sit 87 pixels left of and 14 pixels above each bar row. With
            // levelupscreenpos at (217,100), the first lands at (130,86), and each later one is 50
            // pixels lower.
            speedlogo.Position = levelupscreenpos - new Vector2(87, 14);

            hamstatlogo.LoadContent(content, "hammerstat");
            hamstatlogo.Scale = 0.225f;
            hamstatlogo.Position = levelupscreenpos - new Vector2(87, -50 + 14);

            pmaglogo.LoadContent(content, "pointcard");
            pmaglogo.Scale = 0.225f;
            pmaglogo.Position = levelupscreenpos - new Vector2(87, -100 + 14);

            // This fourth icon sits in the luck row, beside statsluck.
            timelogo.LoadContent(content, "magnetcard");
            timelogo.Scale = 0.225f;
            timelogo.Position = levelupscreenpos - new Vector2(87, -150 + 14);


            //itemmarket
            hatlogo.LoadContent(content, "shielditem");
            hatlogo.Scale = 0.225f;
            // Market icons run in rows 50 pixels apart, starting 10 below itemmenupos, in the
            // order shield, slow, teleport, hammer. This matches selectno 0 to 3 in buy and
            // helpmantext.
            hatlogo.Position = itemmenupos - new Vector2(87, -10);

            speedredlogo.LoadContent(content, "slowitem");
            speedredlogo.Scale = 0.225f;
            speedredlogo.Position = itemmenupos - new Vector2(87, -60);

            teleportlogo.LoadContent(content, "sizeitem");
            teleportlogo.Scale = 0.225f;
            teleportlogo.Position = itemmenupos - new Vector2(87, -110);

            hammerlogo.LoadContent(content, "hammeritem");
            hammerlogo.Scale = 0.225f;
            hammerlogo.Position = itemmenupos - new Vector2(87, -160);
           ///////menu controls

            menucontrols.load(content);
            // (217,100) minus (127,4) gives the selector origin (90,96) for row 0.
            playerstart = levelupscreenpos - new Vector2(127, 4);

            resetbars();
            
        }

        /// <summary>
        /// Restores the four starting prices that buy raises by one on each purchase.
        /// </summary>
        public void resetcosts()
        {
            hammercost = 25;
            speedredcost = 10;
            hatcost = 3;
            teleportcost = 5;
        }

        /// <summary>
        /// Clears hats, then items with money and prices, then stats with their bars, as for a new
        /// game.
        /// </summary>
        public void resetall()
        {
            resethat();
            resetitems();
            resetstats();
        }

        /// <summary>
        /// Zeroes the level, blocks and stat levels, and restores the experience curve to threshold
        /// 50 and divisor 12. The final resetbars call shrinks the bars to match; without it they
        /// keep their old widths.
        /// </summary>
        public void resetstats()
        {
            blocks = 0;
            blockylevel = 0;
            speedlev = 0;
            lucklev = 0;
            pmaglev = 0;
            hamlev = 0;

            exp = 0;
            explevelup = 50;
            expup = 12;
            totalexp = 0;
            resetbars();
        }

        /// <summary>
        /// Empties the item stocks and money, then restores the starting prices.
        /// </summary>
        public void resetitems()
        {
            speedred = 0;
            hammeritem = 0;
            teleportitem = 0;
            sheilditem = 0;
            moneky = 0;
            resetcosts();
           
        }

        /// <summary>
        /// Returns to hat 0, which needs no level, with no higher hat unlocked.
        /// </summary>
        public void resethat()
        {
            currenthatselected = 0;

            unlockedhat = 0;
            hatchoice = 0;
        }

        /// <summary>
        /// Places the four fill bars one row apart and crops each to 49 source pixels per level at
        /// height 33, drawn at the outline's scale. At level 10 the crop is 490 wide; at 0 it is
        /// empty. Call this after levels are set from elsewhere so the bars match them.
        /// </summary>
        public void resetbars()
        {
            barinpos = levelupscreenpos;
            barinsource = new Rectangle(0, 0, speedlev * 49, 33);
            statsspeed.Position = barinpos;
            statsspeed.Scale = barout.Scale;
            statsspeed.Source = barinsource;

            barinpos = levelupscreenpos + new Vector2(0, 50);
            barinsource = new Rectangle(0, 0, hamlev * 49, 33);
            statsham.Scale = barout.Scale;
            statsham.Position = barinpos;
            statsham.Source = barinsource;

            barinpos = levelupscreenpos + new Vector2(0, 100);
            barinsource = new Rectangle(0, 0, pmaglev * 49, 33);
            statspmag.Scale = barout.Scale;
            statspmag.Position = barinpos;
            statspmag.Source = barinsource;

            barinpos = levelupscreenpos + new Vector2(0, 150);
            barinsource = new Rectangle(0, 0, lucklev * 49, 33);
            statsluck.Scale = barout.Scale;
            statsluck.Position = barinpos;
            statsluck.Source = barinsource;
        }

        /// <summary>
        /// Pushes the stat levels into the live game objects for a level. speedlev sets player
        /// speed, pmaglev sets the point power-up's magnet strength, lucklev sets each power-up's
        /// luck for the given world, and lucklev also sets the magnet's flash count.
        /// </summary>
        public void setlevelup(bPlayer player, fire ball, power ppower, power eatpower,power hampower, power magpower, power lifepower, power shrinkpower, power hatpower,magpow magnet,int world,bool retro)
        {
            // Example: speedlev 3 gives 240 × 1.3 = 312.
            player.speedchange(240 * (1+(levelupinc*speedlev)));
            // Half a unit per point-magnet level: pmaglev 4 gives 3, and pmaglev 0 leaves it at 1.
            ppower.pointmagness =  (1+(pmaglev*0.5f));

            
            // The retro flag chooses between setluck and setluckr for all seven power-ups. Both
            // receive the same luck level and world.
            if (retro == true)
            {
                ppower.setluck(lucklev, world);
                eatpower.setluck(lucklev, world);
                hampower.setluck(lucklev, world);
                magpower.setluck(lucklev, world);
                lifepower.setluck(lucklev, world);
                shrinkpower.setluck(lucklev, world);
                hatpower.setluck(lucklev, world);
            }
            else
            {

                ppower.setluckr(lucklev, world);
                eatpower.setluckr(lucklev, world);
                hampower.setluckr(lucklev, world);
                magpower.setluckr(lucklev, world);
                lifepower.setluckr(lucklev, world);
                shrinkpower.setluckr(lucklev, world);
                hatpower.setluckr(lucklev, world);
                
            }
            // Three plus one per luck level, so 3 to 13 across the stat's range.
            magnet.flash = 3 + lucklev;

        }

        /// <summary>
        /// Reapplies only the speed formula from setlevelup, for when just the speed level has
        /// changed.
        /// </summary>
        public void speedupdate(bPlayer player)
        {
            player.speedchange(240 * (1 + (levelupinc * speedlev)));
        }

        /// <summary>
        /// Counts a finished wave once, guarded by statsupdatetrue, then runs the level-up loop
        /// while below level 100. Experience gained is the wave score, raised by 10% per luck
        /// level, divided by expup and truncated to an int.
        /// </summary>
        public void statsupdate(int wavescore, int pointscollected)
        {
            newhat = false;
            newretro = false;

            if (statsupdatetrue == true)
            {
                   // Example: wavescore 600, lucklev 2 and expup 12 give 600 × 1.2 = 720, and 720
                   // / 12 = 60 experience. The same amount is added to totalexp on the next line.
                   exp += (int)((wavescore * (1 + (0.1f * lucklev))) / expup);
                    totalexp += (int)((wavescore * (1 + (0.1f * lucklev))) / expup);
                    moneky += pointscollected;
                    statsupdatetrue = false;
            }
            //level up bonus
            if (blockylevel < 100)
            {
                // This runs even when no new round was counted, so experience left over from
                // earlier is also spent here.
                levelupcheck();
            }
        }
        /// <summary>
        /// Spends experience on as many levels as it covers. Each pass removes one threshold, gains
        /// a level, and gains a block up to level 40. It also raises expup so future gains shrink,
        /// and grows the threshold by a step that depends on the new level.
        /// </summary>
        void levelupcheck()
        {
            if (exp < explevelup)
            {
                leveltrue = false;
            }
            while (exp >= explevelup)
            {
                // Example: exp 60 against threshold 50 leaves exp 10 at level 1. The threshold
                // then becomes 89, so the loop stops.
                exp -= explevelup;
                blockylevel++;
                if (blockylevel <= 40)
                {
                    blocks++;
                }
                expup++;
                // The threshold grows by a step chosen from the level just reached: 39 up to level
                // 5, 37 up to 10, 33 up to 15, 31 up to 20, 29 up to 30, 27 up to 40, and 31
                // beyond 40.
                if (blockylevel <= 5)
                {
                    explevelup = explevelup + 39;
                }
                else
                    if (blockylevel <= 10)
                    {
                        explevelup = explevelup + 37;
                    }
                    else
                        if (blockylevel <= 15)
                        {
                            explevelup = explevelup + 33;
                        }
                        else
                            if (blockylevel <= 20)
                            {
                                explevelup = explevelup + 31;
                            }
                            else
                                if (blockylevel <= 30)
                                {
                                    explevelup = explevelup + 29;
                                }
                                else
                                    if (blockylevel <= 40)
                                    {
                                        explevelup = explevelup + 27;
                                    }
                                    else
                                    {
                                        explevelup = explevelup + 31;
                                    }
                                    // Everything from here runs once per level gained, so each
                                    // level in a multi-level jump is checked for unlocks.
                                    leveltrue = true;




                                    //check hat
                                    hatunlockcheck();
                                    // Once any level in this call has unlocked a hat, the flag
                                    // stays set even if later levels in the loop do not unlock
                                    // one.
                                    if (newhat == false)
                                    {
                                        newhat = checkunlockhat(blockylevel);
                                    }
                                    if (newretro == false)
                                    {
                                        newretro = checkunlockretro(blockylevel);
                                    }

            }
           
        }

        /// <summary>
        /// True only at the exact levels where a new hat opens. This list must match the thresholds
        /// in hatunlockcheck and the level labels in infodrawmisc.
        /// </summary>
        public bool checkunlockhat(int level)
        {
            bool unlocked = false;
            switch(level)
            {
                case 3:
                    unlocked = true;
                    break;
                case 5:
                    unlocked = true;
                    break;
                case 10:
                    unlocked = true;
                    break;
                case 15:
                    unlocked = true;
                    break;
                case 20:
                    unlocked = true;
                    break;
                case 27:
                    unlocked = true;
                    break;
                case 35:
                    unlocked = true;
                    break;
                case 43:
                    unlocked = true;
                    break;
                case 52:
                    unlocked = true;
                    break;
                case 61:
                    unlocked = true;
                    break;
                case 70:
                    unlocked = true;
                    break;
                case 80:
                    unlocked = true;
                    break;
            }
            
            return unlocked;
        }
        /// <summary>
        /// True at every fifth level from 5 to 60.
        /// </summary>
        public bool checkunlockretro(int level)
        {
            bool unlocked = false;
            switch (level)
            {
                case 5:
                    unlocked = true;
                    break;
                case 10:
                    unlocked = true;
                    break;
                case 15:
                    unlocked = true;
                    break;
                case 20:
                    unlocked = true;
                    break;
                case 25:
                    unlocked = true;
                    break;
                case 30:
                    unlocked = true;
                    break;
                case 35:
                    unlocked = true;
                    break;
                case 40:
                    unlocked = true;
                    break;
                case 45:
                    unlocked = true;
                    break;
                case 50:
                    unlocked = true;
                    break;
                case 55:
                    unlocked = true;
                    break;
                case 60:
                    unlocked = true;
                    break;
            }

            return unlocked;
        }
        /// <summary>
        /// Sets unlockedhat to the number of hat thresholds reached. The checks run in rising
        /// order, so the last one that passes sets the value. Example: level 27 passes the first
        /// six checks and gives 6.
        /// </summary>
        public void hatunlockcheck()
        {
            if (blockylevel >= 3)
            {
                unlockedhat = 1;
            }
            if (blockylevel >= 5)
            {
                unlockedhat = 2;
            }
            if (blockylevel >= 10)
            {
                unlockedhat = 3;
            }
            if (blockylevel >= 15)
            {
                unlockedhat = 4;
            }
            if (blockylevel >= 20)
            {
                unlockedhat = 5;
            }
            if (blockylevel >= 27)
            {
                unlockedhat = 6;
            }
            if (blockylevel >= 35)
            {
                unlockedhat = 7;
            }
            if (blockylevel >= 43)
            {
                unlockedhat = 8;
            }
            if (blockylevel >= 52)
            {
                unlockedhat = 9;
            }
            if (blockylevel >= 61)
            {
                unlockedhat = 10;
            }
            if (blockylevel >= 70)
            {
                unlockedhat = 11;
            }
            if (blockylevel >= 80)
            {
                unlockedhat = 12;
            }
        }

        /// <summary>
        /// Spends one of the named item if any is left, and applies it. hammer puts the player in
        /// the hammer state; hat gives the player a shield and a floating label; speed slows all
        /// five enemy groups; teleport raises the teleport flag. An unknown name or an empty stock
        /// changes nothing.
        /// </summary>
        public void usecard(string card,fire ninja, fire magballs, fire horders, fire chain, fire snakes,bPlayer player,pointtxt bonus)
        {
            if (card == "hammer"&& hammeritem>0)
            {
                hammeritem--;
                player.changestate(bPlayer.State.hammer);
                
            }
            // The hat card draws from the shield stock.
            if (card == "hat"&& sheilditem>=1)
            {
                player.hat = 1;
                sheilditem--;
                bonus.add(player, player.Position, "SHEILD");
            }
            if (card == "speed"&& speedred>0)
            {
                speedred--;
                ninja.reducespeed();
                magballs.reducespeed();
                snakes.reducespeed();
                horders.reducespeed();
                bonus.add(player, player.Position, "SPEED DOWN");
                chain.reducespeed();
            }
            if (card == "teleport"&& teleportitem>0)
            {
                teleportitem--;
                teleport = true;
            }

        }

        /// <summary>
        /// Raises one stat by a level, spends one block, plays the cue and widens that bar by 49
        /// source pixels. The caller checks that blocks is above zero. A stat already at 10 is left
        /// alone and no block is spent.
        /// </summary>
        void addpoints(string type, SoundBank sounds)
        {
            if (type == "speed")
            {
                if ( speedlev<10)
                {
                    sounds.PlayCue("get stat and buy item");
                    speedlev++;
                    blocks--;
                    statsspeed.Source = new Rectangle(0, 0, speedlev * 49, 33);
                }
            }
            if (type == "hammer")
            {
                if (hamlev < 10)
                {
                    sounds.PlayCue("get stat and buy item");
                    hamlev++;
                    blocks--;
                    statsham.Source = new Rectangle(0, 0, hamlev * 49, 33);
                }
            }
            if (type == "pmag")
            {
                if (pmaglev < 10)
                {
                    sounds.PlayCue("get stat and buy item");
                    pmaglev++;
                    blocks--;
                    statspmag.Source = new Rectangle(0, 0, pmaglev * 49, 33);
                }
            }
            if (type == "luck")
            {
                if (lucklev < 10)
                {
                    sounds.PlayCue("get stat and buy item");
                    lucklev++;
                    blocks--;
                    statsluck.Source = new Rectangle(0, 0, lucklev * 49, 33);
                }
            }
        }

        /// <summary>
        /// Per-frame update of the shop. The page checks are separate ifs rather than else-ifs, so
        /// when the normal page switches currentshop, the new page's block runs in the same call.
        /// Each page calls menucontrols selection and update, then handles its own cursor and
        /// confirm input. Every input test fires only on the frame the button or key goes down, by
        /// comparing current and last states.
        /// </summary>
        public void shopmenu(int elapsed,
                     GamePadState currentpad, GamePadState lastpad,
                     KeyboardState currentkey, KeyboardState lastkey,
                     gamemode place,hatsmisc hatspics, PlayerIndex controllingPlayer,
                     gamemode nextplace,SoundBank sounds)
        {


            if (currentshop == shopselect.normal)
            {
                if (menucontrols.stretchstop() == true)
                {
                    // Leaving is possible only from the normal page, once menucontrols reports
                    // that its stretch has stopped. It queues the level screen, moves to the save
                    // mode and resets the menu highlight to stats.
                    if ((currentpad.Buttons.B == ButtonState.Pressed && lastpad.Buttons.B == ButtonState.Released) ||
         (currentkey.IsKeyDown(Keys.Back) && lastkey.IsKeyUp(Keys.Back)))
                    {
                        nextplace.change(gamemode.GameMode.levelscreen);
                        place.change(gamemode.GameMode.save);
                        menucontrols.currentlyselected = blocky.shopmenu.selectypes.stats;
                    }
                }
               
                menucontrols.update(currentshop);
                menucontrols.selection(currentpad,
                     lastpad, currentkey, lastkey,
                     currentshop, controllingPlayer,place, sounds);
                // A finished stats or items stretch opens that page. misc opens once its stretch
                // state is active and the helper sprite has slid down to y -5 or below.
                if (menucontrols.stretchstats.endtrue == true)
                {
                    currentshop=stats.shopselect.stats;
                }
                if (menucontrols.stretchitems.endtrue == true)
                {
                    currentshop = stats.shopselect.market;
                }
                if (menucontrols.miscstate == blocky.shopmenu.stretchtypes.stretch && menucontrols.helpman.Position.Y >= -5)
                {
                    currentshop = stats.shopselect.misc;
                }
            }

            // Stats page: cursor movement, the golden animation at level 100 and above, and
            // spending blocks on the row under the cursor.
            if (currentshop == shopselect.stats)
            {
                menucontrols.selection(currentpad,
      lastpad, currentkey, lastkey,
      currentshop,controllingPlayer, place, sounds);
                menucontrols.update(currentshop);
                //help
                helpmantext();

                if (blockylevel >= 100)
                {
                    // Animates the golden banner from its own frame counter. infodrawstats draws
                    // it only at level 100 and above.
                    goldenmode.anim(goldtime, 500, 0, 4, 12);
                    goldtime++;
                    if (goldtime > 99999)
                    {
                        goldtime = 0;
                    }
                }

                // Returns to the normal page as soon as the stats stretch is no longer at its end.
                if (menucontrols.stretchstats.endtrue == false)
                {
                    currentshop = shopselect.normal;
                }
                player1.Updateanim(elapsed);
                elapsed++;

                //select
                    if (currentpad.ThumbSticks.Left.Y >= 0.5f && lastpad.ThumbSticks.Left.Y < 0.5f
           || currentpad.DPad.Up == ButtonState.Pressed && lastpad.DPad.Up == ButtonState.Released
           || currentkey.IsKeyDown(Keys.Up) && lastkey.IsKeyUp(Keys.Up))
                    {
                        selectno--;
                         sounds.PlayCue("menumove");
                    }

                    if (currentpad.ThumbSticks.Left.Y <= -0.5f && lastpad.ThumbSticks.Left.Y > -0.5f
          || currentpad.DPad.Down == ButtonState.Pressed && lastpad.DPad.Down == ButtonState.Released
          || currentkey.IsKeyDown(Keys.Down) && lastkey.IsKeyUp(Keys.Down))
                    {
                        selectno++;
                         sounds.PlayCue("menumove");
                    }
                    //spins
                    if (currentpad.ThumbSticks.Left.X >= 0.5f && lastpad.ThumbSticks.Left.X < 0.5f
          || currentpad.DPad.Left == ButtonState.Pressed && lastpad.DPad.Left == ButtonState.Released
          || currentkey.IsKeyDown(Keys.Left) && lastkey.IsKeyUp(Keys.Left))
                    {
                        // Stick pushed right, d-pad left or the Left key step the cursor down a
                        // row. The next block does the opposite for stick left, d-pad right and
                        // the Right key.
                        selectno++;
                          sounds.PlayCue("menumove");
                    }

                    if (currentpad.ThumbSticks.Left.X <= -0.5f && lastpad.ThumbSticks.Left.X > -0.5f
          || currentpad.DPad.Right == ButtonState.Pressed && lastpad.DPad.Right == ButtonState.Released
          || currentkey.IsKeyDown(Keys.Right) && lastkey.IsKeyUp(Keys.Right))
                    {
                        selectno--;
                          sounds.PlayCue("menumove");
                    }

                //looper
                if (selectno > selectmax)
                {
                    // Wraps the cursor: stepping past row 3 returns to 0, and stepping above row 0
                    // goes to 3.
                    selectno = 0;
                }
                if (selectno < 0)
                {
                    selectno = selectmax;
                }

                // Each row is 50 pixels below the last, so row 2 puts the selector at (90,196).
                selectchange = new Vector2(0,(50 * selectno)); 
                player1.Position = playerstart + selectchange;    



                    if (currentpad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released
                       || currentkey.IsKeyDown(Keys.Enter) && lastkey.IsKeyUp(Keys.Enter))
                    {
                   
                        // With no blocks, nothing is raised and leveltrue is cleared.
                        if (blocks > 0)
                        {                          

                            // Rows 0 to 3 are speed, hammer, point magnet and luck, matching the
                            // bar rows in resetbars.
                            if (selectno == 0)
                            { addpoints("speed",sounds); }
                            if (selectno == 1)
                            { addpoints("hammer",sounds); }
                            if (selectno == 2)
                            { addpoints("pmag",sounds); }
                            if (selectno == 3)
                            { addpoints("luck",sounds); }
                        }
                        else
                        {
                            leveltrue = false;
                        }
                        lastkey = currentkey;
                        lastpad = currentpad;
                    }
                
            }

            // Market page: the same cursor handling as the stats page, with the current row's
            // price copied into currentcost for display, and confirm buying that row.
            if (currentshop == shopselect.market)
            {
                //menu transision
                menucontrols.selection(currentpad,
     lastpad, currentkey, lastkey,
     currentshop, controllingPlayer, place, sounds);
                menucontrols.update(currentshop);
                //help
                helpmantext();
                if (menucontrols.stretchitems.endtrue == false)
                {
                    currentshop = shopselect.normal;
                }

                // The market page also resets the selector to quarter scale each frame.
                player1.Updateanim(elapsed);
                player1.Scale = 0.25f;
                elapsed++;


                //select
                if (currentpad.ThumbSticks.Left.Y >= 0.5f && lastpad.ThumbSticks.Left.Y < 0.5f
       || currentpad.DPad.Up == ButtonState.Pressed && lastpad.DPad.Up == ButtonState.Released
       || currentkey.IsKeyDown(Keys.Up) && lastkey.IsKeyUp(Keys.Up))
                {
                    selectno--;
                    sounds.PlayCue("menumove");
                }
                //for dpad and analog works on indivual joysticks
                if (currentpad.ThumbSticks.Left.Y <= -0.5f && lastpad.ThumbSticks.Left.Y > -0.5f
      || currentpad.DPad.Down == ButtonState.Pressed && lastpad.DPad.Down == ButtonState.Released
      || currentkey.IsKeyDown(Keys.Down) && lastkey.IsKeyUp(Keys.Down))
                {
                    selectno++;
                    sounds.PlayCue("menumove");
                }
                //spins
                if (currentpad.ThumbSticks.Left.X >= 0.5f && lastpad.ThumbSticks.Left.X < 0.5f
      || currentpad.DPad.Left == ButtonState.Pressed && lastpad.DPad.Left == ButtonState.Released
      || currentkey.IsKeyDown(Keys.Left) && lastkey.IsKeyUp(Keys.Left))
                {
                    selectno++;
                    sounds.PlayCue("menumove");
                }

                if (currentpad.ThumbSticks.Left.X <= -0.5f && lastpad.ThumbSticks.Left.X > -0.5f
      || currentpad.DPad.Right == ButtonState.Pressed && lastpad.DPad.Right == ButtonState.Released
      || currentkey.IsKeyDown(Keys.Right) && lastkey.IsKeyUp(Keys.Right))
                {
                    selectno--;
                    sounds.PlayCue("menumove");
                }

                //looper
                if (selectno > selectmax)
                {
                    selectno = 0;
                }
                if (selectno < 0)
                {
                    selectno = selectmax;
                }
               
                // The selector sits 40 pixels right of its stats-page position.
                selectchange = new Vector2(40, (50 * selectno));
                player1.Position = playerstart + selectchange;
                // Row 0 is the shield at hatcost, 1 the slow card, 2 teleport and 3 hammer.
                if (selectno == 0)
                {
                    currentcost = hatcost;
                }
                if (selectno == 1)
                {
                    currentcost = speedredcost;
                }
                if (selectno == 2)
                {
                    currentcost = teleportcost;
                }
                if (selectno == 3)
                {
                    currentcost = hammercost;
                }
                //buy item
                if (currentpad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released
                   || currentkey.IsKeyDown(Keys.Enter) && lastkey.IsKeyUp(Keys.Enter))
                {
                    buy(sounds);
                    lastkey = currentkey;
                    lastpad = currentpad;
                }
            }
            // Misc page: left and right cycle through hats 0 to 12 with wraparound. Locked hats
            // are greyed out, and confirm on an unlocked hat makes it the chosen one.
            if (currentshop == shopselect.misc)
            {
                //menu transision
                menucontrols.selection(currentpad,
     lastpad, currentkey, lastkey,
     currentshop, controllingPlayer, place, sounds);
                menucontrols.update(currentshop);
                //help
                helpmantext();

                if (currentkey.IsKeyDown(Keys.Left) && lastkey.IsKeyUp(Keys.Left)
                 || currentpad.DPad.Left == ButtonState.Pressed && lastpad.DPad.Left == ButtonState.Released
                || currentpad.ThumbSticks.Left.X <= -0.5f && lastpad.ThumbSticks.Left.X>-0.5f)
                {
                    currenthatselected--;
                    sounds.PlayCue("menumove");
                }
                if (currentpad.ThumbSticks.Left.X >=0.5f  && lastpad.ThumbSticks.Left.X <0.5f
                    || currentpad.DPad.Right == ButtonState.Pressed && lastpad.DPad.Right == ButtonState.Released
                    || currentkey.IsKeyDown(Keys.Right) && lastkey.IsKeyUp(Keys.Right))
                {
                    currenthatselected++;
                    sounds.PlayCue("menumove");
                }

                if (currenthatselected < 0)
                {
                    // Wraps around: left from hat 0 goes to hat 12, and right from 12 goes back to
                    // 0.
                    currenthatselected = 12;
                }
                if (currenthatselected > 12)
                {
                    currenthatselected = 0;
                }

                // Hat 5 is drawn at its own spot, 50 pixels higher and 10 further left than the
                // others.
                if (currenthatselected == 5)
                {
                    hats.Position = new Vector2(230, 290);
                }
                else
                {
                    hats.Position = new Vector2(240, 340);
                }

                // The preview index is mapped through hatspics.getnexthat before its source
                // rectangle is looked up. On confirm, the same mapping is stored as the worn hat.
                hats.Source = hatspics.getsource(hatspics.getnexthat(currenthatselected));

                // A hat is open when its index is at most unlockedhat. Example: unlockedhat 6,
                // reached at level 27, lights hats 0 to 6, while 7 to 12 stay dark and ignore
                // confirm.
                if (unlockedhat >= currenthatselected)
                {
                    hats.change = Color.WhiteSmoke;

                    if (currentpad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released
                 || currentkey.IsKeyDown(Keys.Enter) && lastkey.IsKeyUp(Keys.Enter))
                    {
                        hatchoice = currenthatselected;
                        hatspics.currenthat = hatspics.getnexthat(currenthatselected);
                    }
                }
                else
                {
                    hats.change = Color.DarkSlateGray;
                }

                // Returns to the normal page once menucontrols reverses the misc stretch and the
                // helper sprite has moved up to y -20 or less.
                if (menucontrols.miscstate == blocky.shopmenu.stretchtypes.reduce && menucontrols.helpman.Position.Y <= -20)
                {
                    currentshop = stats.shopselect.normal;
                }

            }
        }
        /// <summary>
        /// Draws the menu frame and highlight, then the active page. On the stats page the fills
        /// are drawn before the outlines, so the outlines sit on top. The single outline sprite is
        /// moved to each of the four rows in turn.
        /// </summary>
        public void draw(SpriteBatch batch,bPlayer player, text info)
        {
            menucontrols.draw(batch);
            menucontrols.drawselect(batch,info,currentshop);
            switch (currentshop)
            {
                case shopselect.stats:
                    statsspeed.Draw(batch);
                    statsham.Draw(batch);
                    statspmag.Draw(batch);
                    statsluck.Draw(batch);
                    // Each outline is drawn 7 pixels left of and 8 pixels above its fill row.
                    barout.Position = levelupscreenpos - new Vector2(7, 8);
                    barout.Draw(batch);
                    barout.Position = levelupscreenpos - new Vector2(7, -50 + 8);
                    barout.Draw(batch);
                    barout.Position = levelupscreenpos - new Vector2(7, -100 + 8);
                    barout.Draw(batch);
                    barout.Position = levelupscreenpos - new Vector2(7, -150 + 8);
                    barout.Draw(batch);

                    infodrawstats(info,batch);
                    //selector
                    player1.Draw(batch);
                    break;
                case shopselect.market:

                    infodrawitems(info, batch);
                    //selector
                    player1.Draw(batch);
                    break;
                case shopselect.misc:

                    hats.Draw(batch);

                    // The misc help text waits until the helper sprite has slid into place, the
                    // same condition that opens the page.
                    if (menucontrols.helpman.Position.Y >= -5)
                    {
                        infodrawmisc(info,batch);
                    }
                    break;
            }
        }

        /// <summary>
        /// Each value is drawn twice: first in black, slightly offset and larger, then in white on
        /// top. Next Level shows the experience still needed, explevelup minus exp.
        /// </summary>
        void infodrawstats(text info, SpriteBatch batch)
        {
            info.Draw(batch, new Vector2(45, 380), helptext, new Color(25, 25, 40, 255), 1.3f);
            info.Draw(batch, new Vector2(45, 420), helptext2, new Color(25, 25, 40, 255), 1.3f);
            info.Draw(batch, new Vector2(45, 460), helptext3, Color.DarkBlue, 1.3f);
            info.Draw(batch, new Vector2(45, 500), helptext4, Color.DarkBlue, 1.3f);
            info.Draw(batch, levelupscreenpos - new Vector2(4, 44), "Blocks : " + blocks, Color.Black, 1.25f);// blocks
            info.Draw(batch, levelupscreenpos - new Vector2(-296, 2), "Exp : " + totalexp, Color.Black, 1.45f);// total exp
            // Example: threshold 89 with exp 10 shows Next Level : 79.
            info.Draw(batch, levelupscreenpos - new Vector2(-296, -50 + 2), "Next Level : " + (explevelup - exp), Color.Black, 1.45f);// total next level exp
            info.Draw(batch, levelupscreenpos - new Vector2(-296, -100 + 2), "Level : " + blockylevel, Color.Black, 1.45f);// lvl now

            info.Draw(batch, levelupscreenpos - new Vector2(0, 42), "Blocks : " + blocks, Color.White, 1.2f);// blocks
            info.Draw(batch, levelupscreenpos - new Vector2(-300, 0), "Exp : " + totalexp, Color.White, 1.4f);// total exp
            info.Draw(batch, levelupscreenpos - new Vector2(-300, -50), "Next Level : " + (explevelup - exp), Color.White, 1.4f);// total next level exp
            info.Draw(batch, levelupscreenpos - new Vector2(-300, -100), "Level : " + blockylevel, Color.White, 1.4f);// lvl now
            ///logos
            speedlogo.Draw(batch);
            hamstatlogo.Draw(batch);
            pmaglogo.Draw(batch);
            timelogo.Draw(batch);
            if (blockylevel >=100)
            {
                goldenmode.Draw(batch);
            }
        }
        /// <summary>
        /// Item counts are listed in the same order as the icons, with the current row's price at
        /// the bottom right. Each line is drawn in black first and then in white.
        /// </summary>
        void infodrawitems(text info, SpriteBatch batch)
        {
            info.Draw(batch, new Vector2(45, 380), helptext, new Color(25, 25, 40, 255), 1.29f);
            info.Draw(batch, new Vector2(45, 425), helptext2, new Color(25, 25, 40, 255), 1.29f);
            info.Draw(batch, new Vector2(45, 470), helptext3, Color.DarkBlue, 1.29f);

            info.Draw(batch, itemmenupos - new Vector2(-147, -35), "moneky : " + moneky, Color.Black, 1.45f);
            info.Draw(batch, itemmenupos + new Vector2(0, 14), ":   " + sheilditem, Color.Black, 1.45f);
            info.Draw(batch, itemmenupos + new Vector2(0, 64), ":   " + speedred, Color.Black, 1.45f);
            info.Draw(batch, itemmenupos + new Vector2(0, 114), ":   " + teleportitem, Color.Black, 1.45f);
            info.Draw(batch, itemmenupos + new Vector2(0, 164), ":   " + hammeritem, Color.Black, 1.45f);
            info.Draw(batch, itemmenupos + new Vector2(148, 164), "cost:   " + currentcost, Color.Black, 1.45f);

            info.Draw(batch, itemmenupos - new Vector2(-150, -36), "moneky : " + moneky, Color.White, 1.4f);
            info.Draw(batch, itemmenupos + new Vector2(0, 14), ":   " + sheilditem, Color.White, 1.4f);
            info.Draw(batch, itemmenupos + new Vector2(0, 64), ":   " + speedred, Color.White, 1.4f);
            info.Draw(batch, itemmenupos + new Vector2(0, 114), ":   " + teleportitem, Color.White, 1.4f);
            info.Draw(batch, itemmenupos + new Vector2(0, 164), ":   " + hammeritem, Color.White, 1.4f);
            info.Draw(batch, itemmenupos + new Vector2(150, 164), "cost:   " + currentcost, Color.White, 1.4f);

            hammerlogo.Draw(batch);
            hatlogo.Draw(batch);
            speedredlogo.Draw(batch);
            teleportlogo.Draw(batch);
        }

        /// <summary>
        /// Shows the locked sign and the no-hat or selected label. For hats 1 to 12 it also shows
        /// either the level needed or UNLOCKED. The required levels written here repeat the
        /// thresholds in hatunlockcheck, so the two must be changed together.
        /// </summary>
        void infodrawmisc(text info, SpriteBatch batch)
        {
            info.Draw(batch, new Vector2(40, 35), helptext, Color.Black, 1.55f);
            info.Draw(batch, new Vector2(40, 100), helptext2, Color.Black, 1.55f);
            if (unlockedhat < currenthatselected)
            {
                noentry.Draw(batch);
            }
            if (currenthatselected == 0)
            {
                // Hat 0 reads NO HAT SELECTED when it is the chosen hat, and NO HAT otherwise.
                if (hatchoice == currenthatselected)
                {
                    info.Draw(batch, new Vector2(270, (365)), "NO HAT SELECTED", Color.Yellow, 1.75f);
                }
                else
                {
                    info.Draw(batch, new Vector2(335, (365)), "NO HAT", Color.Red, 1.75f);
                }
            }
            else
            {
                if (hatchoice == currenthatselected)
                {
                    // SELECTED is drawn twice: yellow and slightly larger first, then red four
                    // pixels to the right on top.
                    info.Draw(batch, new Vector2(171, (365)), "SELECTED", Color.Yellow, 1.8f);
                    info.Draw(batch, new Vector2(175, (365)), "SELECTED", Color.Red, 1.75f);
                }
                if (currenthatselected == 1)
                {
                    if (unlockedhat < currenthatselected)
                    {
                        info.Draw(batch, new Vector2(500, (365)), "Required level : 3", Color.Red, 1.75f);

                    }
                    else
                    {
                        info.Draw(batch, new Vector2(500, (365)), "UNLOCKED", Color.Yellow, 1.75f);

                    }

                }
                if (currenthatselected == 2)
                {
                    if (unlockedhat < currenthatselected)
                    {
                        info.Draw(batch, new Vector2(500, (365)), "Required level : 5", Color.Red, 1.75f);

                    }
                    else
                    {
                        info.Draw(batch, new Vector2(500, (365)), "UNLOCKED", Color.Yellow, 1.75f);
                    }

                }
                if (currenthatselected == 3)
                {
                    if (unlockedhat < currenthatselected)
                    {
                        info.Draw(batch, new Vector2(500, (365)), "Required level : 10", Color.Red, 1.75f);

                    }
                    else
                    {
                        info.Draw(batch, new Vector2(500, (365)), "UNLOCKED", Color.Yellow, 1.75f);
                    }

                }
                if (currenthatselected == 4)
                {
                    if (unlockedhat < currenthatselected)
                    {
                        info.Draw(batch, new Vector2(500, (365)), "Required level : 15", Color.Red, 1.75f);

                    }
                    else
                    {
                        info.Draw(batch, new Vector2(500, (365)), "UNLOCKED", Color.Yellow, 1.75f);
                    }

                }
                if (currenthatselected == 5)
                {
                    if (unlockedhat < currenthatselected)
                    {
                        info.Draw(batch, new Vector2(500, (365)), "Required level : 20", Color.Red, 1.75f);

                    }
                    else
                    {
                        info.Draw(batch, new Vector2(500, (365)), "UNLOCKED", Color.Yellow, 1.75f);
                    }

                }
                if (currenthatselected == 6)
                {
                    if (unlockedhat < currenthatselected)
                    {
                        info.Draw(batch, new Vector2(500, (365)), "Required level : 27", Color.Red, 1.75f);

                    }
                    else
                    {
                        info.Draw(batch, new Vector2(500, (365)), "UNLOCKED", Color.Yellow, 1.75f);
                    }

                }
                if (currenthatselected == 7)
                {
                    if (unlockedhat < currenthatselected)
                    {
                        info.Draw(batch, new Vector2(500, (365)), "Required level : 35", Color.Red, 1.75f);

                    }
                    else
                    {
                        info.Draw(batch, new Vector2(500, (365)), "UNLOCKED", Color.Yellow, 1.75f);
                    }

                }
                if (currenthatselected == 8)
                {
                    if (unlockedhat < currenthatselected)
                    {
                        info.Draw(batch, new Vector2(500, (365)), "Required level : 43", Color.Red, 1.75f);

                    }
                    else
                    {
                        info.Draw(batch, new Vector2(500, (365)), "UNLOCKED", Color.Yellow, 1.75f);
                    }

                }
                if (currenthatselected == 9)
                {
                    if (unlockedhat < currenthatselected)
                    {
                        info.Draw(batch, new Vector2(500, (365)), "Required level : 52", Color.Red, 1.75f);

                    }
                    else
                    {
                        info.Draw(batch, new Vector2(500, (365)), "UNLOCKED", Color.Yellow, 1.75f);
                    }

                }
                if (currenthatselected == 10)
                {
                    if (unlockedhat < currenthatselected)
                    {
                        info.Draw(batch, new Vector2(500, (365)), "Required level : 61", Color.Red, 1.75f);

                    }
                    else
                    {
                        info.Draw(batch, new Vector2(500, (365)), "UNLOCKED", Color.Yellow, 1.75f);
                    }

                }
                if (currenthatselected == 11)
                {
                    if (unlockedhat < currenthatselected)
                    {
                        info.Draw(batch, new Vector2(500, (365)), "Required level : 70", Color.Red, 1.75f);

                    }
                    else
                    {
                        info.Draw(batch, new Vector2(500, (365)), "UNLOCKED", Color.Yellow, 1.75f);
                    }


                }
                if (currenthatselected == 12)
                {
                    if (unlockedhat < currenthatselected)
                    {
                        info.Draw(batch, new Vector2(500, (365)), "Required level : 80", Color.Red, 1.75f);

                    }
                    else
                    {
                        info.Draw(batch, new Vector2(500, (365)), "UNLOCKED", Color.Yellow, 1.75f);
                    }

                }
            }
        }

        /// <summary>
        /// Picks the help lines for the active page and the row under selectno. On the market page
        /// helptext4 is left unchanged, but infodrawitems does not draw it.
        /// </summary>
        void helpmantext()
        {
            if (currentshop == shopselect.stats)
            {
                helptext = "level up to earn blocks, to spend on blocky's stats";
                helptext2 = "increase this stat to increase :";
                if (selectno==0)
                {
                    helptext3 = "Blockys speed";
                    helptext4 = "";
                }
                if (selectno == 1)
                {
                    helptext3 = "the range of hammer time";
                    helptext4 = "";  
                }
                if (selectno == 2)
                {
                    helptext3 = "the range of Blocky's point magnet";
                    helptext4 = "helps collect moneky";
                }
                if (selectno == 3)
                {
                    helptext3 = "power up's spawning speed, every 3 ";
                    helptext4 = "levels increases points Moneky value";
                }
            }
            if (currentshop == shopselect.market)
            {
                helptext = "collect points to earn moneky, currency of Blocky";
                helptext2 = "buy items to use when finding a hard level";
                if (selectno == 0)
                {helptext3 = "add a protective sheild on Blocky";}
                if (selectno == 1)
                { helptext3 = "reduce the speed of all enemies"; }
                if (selectno == 2)
                { helptext3 = "creates a portal and teleports Blocky"; }
                if (selectno == 3)
                { helptext3 = "buy this to use the power of the hammer"; }
            }
            if (currentshop == shopselect.misc)
            {
                helptext = "As you level up, you can customise Blocky.";
                helptext2 = "Chose a hat for blocky to wear";
            }
        }

        /// <summary>
        /// Buys one of the item under the cursor when the money covers its current price and the
        /// stock is within its limit, then raises that price by one. Example: with 10 moneky and
        /// hatcost 3, a purchase leaves 7 moneky, one more shield and a price of 4.
        /// </summary>
        void buy(SoundBank sounds)
        {
            if (selectno == 0)
            {
                // Allowed while the shield count is 100 or less and the money covers hatcost.
                if (sheilditem <= 100 && moneky >= hatcost)
                {
                    sounds.PlayCue("get stat and buy item");
                    moneky -= hatcost;
                    sheilditem += 1;
                    hatcost += 1;
                }
            }
            if (selectno == 1)
            {
                if (speedred < 100 && moneky >= speedredcost)
                {
                    sounds.PlayCue("get stat and buy item");
                    moneky -= speedredcost;
                    speedred += 1;
                    speedredcost += 1;
                }
            }
            if (selectno == 2)
            {
                if (teleportitem < 100 && moneky >= teleportcost)
                {
                    sounds.PlayCue("get stat and buy item");
                    moneky -= teleportcost;
                    teleportitem += 1;
                    teleportcost += 1;
                }
            }
            if (selectno == 3)
            {
                // Allowed while the hammer count is below 99 and the money covers hammercost.
                if (hammeritem < 99 && moneky >= hammercost)
                {
                    sounds.PlayCue("get stat and buy item");
                    moneky -= hammercost;
                    hammercost += 1;
                    hammeritem += 1;
                }
            }
        }
    }
}
