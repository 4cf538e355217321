/*
 * Plays waves through the driver: starting a new game, holding keys to move and swing, picking a
 * world, finishing waves with F1, and using the item cards. playwave is the shared step from a
 * level screen through one finished wave to the next level screen. writesave seeds the progress
 * file with chosen values before the menu loads it. One test checks the analysis table on its own,
 * with no game running.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace blocky.tests
{
    public class WaveTests
    {
        // From the level screen: Play, F1 completes the wave, Enter twice leaves the stats.
        internal static void playwave(driver d)
        {
            // Callers run this in loops, so it must end where it began, on a level screen; the
            // last frame matches the frame the tests wait before reading the level controller.
            d.press(Keys.Enter);
            Assert.Equal(gamemode.GameMode.game, d.place);
            d.press(Keys.F1);
            d.until(() => d.place == gamemode.GameMode.endlevelstats, 10, "stats screen");
            d.press(Keys.Enter);
            d.press(Keys.Enter);
            d.until(() => d.place == gamemode.GameMode.levelscreen, 10, "level screen");
            d.frames(1);
        }

        [Fact]
        public void new_game_goes_through_world_select_to_the_level_screen_and_a_wave()
        {
            using (driver d = new driver())
            {
                d.tomainmenu();
                d.newgame();
                levelcontroller lc = d.levels;
                // A new game starts on world 1, wave 1, the first wave of the world, with the
                // avoid goal.
                Assert.Equal(new[] { 1, 1, 1 }, new[] { lc.world, lc.wave, lc.wavecount });
                Assert.Equal(levelcontroller.leveltype.avoid, lc.gametype);
                Vector3 time = lc.timeleft;
                d.press(Keys.Enter);
                d.frames(30);
                Assert.Equal(gamemode.GameMode.game, d.place);
                // After 30 frames of play, the Y part of timeleft has dropped below its value on
                // the level screen.
                Assert.True(lc.timeleft.Y < time.Y, "the avoid timer runs");
                Assert.True(d.get<bPlayer>("player").totalscore > 0, "avoid waves score over time");
                // Two arrow keys move as far on each axis.
                bPlayer player = d.get<bPlayer>("player");
                // Positions are taken less screenoffset, so only movement inside the arena counts.
                Vector2 start = player.Position - d.get<Vector2>("screenoffset");
                d.press(10, Keys.Right, Keys.Down);
                Vector2 moved = player.Position - d.get<Vector2>("screenoffset") - start;
                // After 10 frames of Right and Down, X has passed 20 and the two axes differ by
                // under one pixel.
                Assert.True(moved.X > 20 && System.Math.Abs(moved.X - moved.Y) < 1, "moved by " + moved);
            }
        }

        [Fact]
        public void in_the_hammer_wave_a_held_space_swings_once()
        {
            using (driver d = new driver())
            {
                // The seventh wave of a world is the hammer wave, the seventh goal in the goal
                // test below.
                d.writesave(driver.wave, 7, driver.wavecount, 7);
                d.tomainmenu();
                d.playcontinue();
                d.until(() => d.place == gamemode.GameMode.levelscreen, 10, "level screen");
                d.frames(1);
                Assert.Equal(levelcontroller.leveltype.hammer, d.levels.gametype);
                d.press(Keys.Enter);
                bPlayer player = d.get<bPlayer>("player");
                // The first press ends the swing the wave starts in.
                d.press(Keys.Space);
                // The driver's private keys list is read by name, and Space added to it stays held
                // on every frame until it is removed.
                List<Keys> keys = driver.get<List<Keys>>(d, "keys");
                keys.Add(Keys.Space);
                int swinging = 0;
                for (int i = 0; i < 30; i++)
                {
                    d.frames(1);
                    swinging += player.hamhit ? 1 : 0;
                }
                keys.Remove(Keys.Space);
                // hamhit is true for 9 of the 30 held frames, one swing's worth, so holding the
                // key does not swing again.
                Assert.Equal(9, swinging);
            }
        }

        [Fact]
        public void the_session_table_set_from_a_full_or_a_shorter_table_counts_only_its_records()
        {
            analysis full = new analysis();
            full.resetall();
            for (int i = 0; i < 1000; i++)
            {
                full.add(1, i, 0, 0, true, 0);
            }
            analysis table = new analysis();
            table.set(full.what());
            // A table of 1000 records gives a count of 999, and one record gives 0, so the count
            // follows the last record of the table passed to set.
            Assert.Equal(999, table.curentcount);
            analysis shorter = new analysis();
            shorter.resetall();
            shorter.add(2, 1, 0, 0, false, 0);
            table.set(shorter.what());
            // Setting a one-record table over the 1000 leaves nothing of the longer table counted.
            Assert.Equal(0, table.curentcount);
            // A copy of it ends there too: the records from before are not read back.
            analysis copy = new analysis();
            copy.set(table.what());
            Assert.Equal(0, copy.curentcount);
        }

        [Fact]
        public void world_select_offers_worlds_one_to_the_highest_reached_and_starts_a_fresh_run()
        {
            using (driver d = new driver())
            {
                // The run sits on world 2, wave 20, with world 3 the highest reached.
                d.writesave(driver.wave, 20, driver.wavecount, 4, driver.world, 2, driver.maxworld, 3);
                d.tomainmenu();
                // Down stops at world 1, Up at the highest world reached (3), then back to 2.
                d.press(Keys.Enter);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                d.press(Keys.Down);
                Assert.Equal(1, driver.get<int>(d.menu, "levcount"));
                d.press(Keys.Up);
                d.press(Keys.Up);
                d.press(Keys.Up);
                // levcount stops at 1 going down and at 3, the maxworld, going up.
                Assert.Equal(3, driver.get<int>(d.menu, "levcount"));
                d.press(Keys.Down);
                d.press(Keys.Enter);
                d.until(() => d.place == gamemode.GameMode.levelscreen, 60, "level screen");
                d.frames(1);
                levelcontroller lc = d.levels;
                // The fresh run starts at wave 1 of world 2 but keeps maxworld at 3.
                Assert.Equal(new[] { 2, 1, 1, 3 }, new[] { lc.world, lc.wave, lc.wavecount, lc.maxworld });
                Assert.Equal(levelcontroller.leveltype.avoid, lc.gametype);
            }
        }

        [Fact]
        public void a_wave_completed_shows_its_stats_and_enter_twice_leads_to_the_next_wave()
        {
            using (driver d = new driver())
            {
                d.tomainmenu();
                d.newgame();
                d.press(Keys.Enter);
                d.press(Keys.F1);
                d.until(() => d.place == gamemode.GameMode.endlevelstats, 10, "stats screen");
                endoflevelstats stats = d.get<endoflevelstats>("endoflevel");
                // The stats screen already holds the level screen as its next place, and it
                // reports wave 1.
                Assert.Equal(gamemode.GameMode.levelscreen, stats.nextplace.what());
                Assert.Equal(1, driver.get<int>(stats, "wave"));
                // The first Enter skips the slide-in, the second leaves.
                d.press(Keys.Enter);
                Assert.Equal(gamemode.GameMode.endlevelstats, d.place);
                d.press(Keys.Enter);
                Assert.Equal(gamemode.GameMode.levelscreen, d.place);
                d.frames(1);
                levelcontroller lc = d.levels;
                // Leaving the stats moves on to wave 2, the second wave of world 1, whose goal is
                // eat.
                Assert.Equal(new[] { 1, 2, 2 }, new[] { lc.world, lc.wave, lc.wavecount });
                Assert.Equal(levelcontroller.leveltype.eat, lc.gametype);
            }
        }

        [Fact]
        public void goals_follow_the_wave_number_worlds_roll_over_and_bosses_come_from_world_six()
        {
            using (driver d = new driver())
            {
                // Wave 29 on world 5, with 5 as the highest world; continuing lands on world 5's
                // first wave.
                d.writesave(driver.wave, 29, driver.world, 5, driver.maxworld, 5);
                d.tomainmenu();
                // Continue onto world 5 wave 1.
                d.playcontinue();
                d.until(() => d.place == gamemode.GameMode.levelscreen, 10, "level screen");
                d.frames(1);
                levelcontroller lc = d.levels;
                // Goals are listed in wave order within a world; the eighth, boss, comes only in
                // worlds that hold eight waves.
                levelcontroller.leveltype[] goals =
                {
                    levelcontroller.leveltype.avoid, levelcontroller.leveltype.eat, levelcontroller.leveltype.time,
                    levelcontroller.leveltype.point, levelcontroller.leveltype.magnet, levelcontroller.leveltype.score,
                    levelcontroller.leveltype.hammer, levelcontroller.leveltype.boss
                };
                // Below world 6 a world holds seven waves: wave 8 rolls into world 6 wave 1.
                for (int wave = 1; wave <= 7; wave++)
                {
                    Assert.Equal(new[] { 5, wave }, new[] { lc.world, lc.wavecount });
                    Assert.Equal(goals[wave - 1], lc.gametype);
                    playwave(d);
                }
                // Rolling into world 6 raises maxworld to 6 and grows the arena to 1000 by 750.
                Assert.Equal(6, lc.maxworld);
                Assert.Equal(new Vector2(1000, 750), d.get<Vector2>("worldsize"));
                // Its two bosses start at the left corners of that arena.
                Vector2 offset = d.get<Vector2>("screenoffset");
                // The two visible bosses sit at the offset and at (0, 750) + offset, the two left
                // corners of the 1000 by 750 arena.
                Assert.Equal(new[] { offset, new Vector2(0, 750) + offset }, d.get<boss>("bosses").bosses.Where(b => b.visible).Select(b => b.Position));
                // From world 6 a world holds eight waves, the last a boss wave.
                for (int wave = 1; wave <= 8; wave++)
                {
                    Assert.Equal(new[] { 6, wave }, new[] { lc.world, lc.wavecount });
                    Assert.Equal(goals[wave - 1], lc.gametype);
                    playwave(d);
                }
                // Fifteen waves after wave 29 give wave 44 (29 + 7 + 8), now on world 7's first
                // wave with maxworld 7.
                Assert.Equal(new[] { 7, 1, 44, 7 }, new[] { lc.world, lc.wavecount, lc.wave, lc.maxworld });
                Assert.Equal(levelcontroller.leveltype.avoid, lc.gametype);
            }
        }

        [Fact]
        public void cards_need_items_and_the_teleport_circle_is_aimed_and_confirmed_with_enter()
        {
            using (driver d = new driver())
            {
                // Wave 2 with one teleport item and no shield bought.
                d.writesave(driver.wave, 2, driver.wavecount, 2, driver.teleport, 1);
                d.tomainmenu();
                d.playcontinue();
                d.until(() => d.place == gamemode.GameMode.levelscreen, 10, "level screen");
                d.frames(1);
                d.press(Keys.Enter);
                stats shop = d.get<stats>("statshop");
                bPlayer player = d.get<bPlayer>("player");
                // No shield was bought, so its card does nothing.
                d.press(Keys.LeftShift, Keys.W);
                // hat stays 0, so Shift+W left the player unchanged without a shield.
                Assert.Equal(0, player.hat);
                Vector2 start = player.Position - d.get<Vector2>("screenoffset");
                d.press(Keys.LeftShift, Keys.A);
                Assert.True(shop.teleport);
                // Shift+A uses the single teleport item, leaving 0, and opens the aiming circle.
                Assert.Equal(0, shop.teleportitem);
                // The circle moves with the arrows while play waits, and Enter sends the player.
                d.press(30, Keys.Right);
                Assert.True(shop.teleport);
                d.press(Keys.Enter);
                Assert.False(shop.teleport);
                Vector2 moved = player.Position - d.get<Vector2>("screenoffset") - start;
                // The player lands more than 150 pixels to the right with Y nearly unchanged, and
                // play resumes.
                Assert.True(moved.X > 150 && System.Math.Abs(moved.Y) < 5, "teleported by " + moved);
                Assert.Equal(gamemode.GameMode.game, d.place);
            }
        }
    }
}
