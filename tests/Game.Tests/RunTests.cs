using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace blocky.tests
{
    // Whole runs through the real game: death and lives, retro, pause and the win ending.
    public class RunTests
    {
        // Puts the first enemy ball on the player and waits for the death.
        static void die(driver d)
        {
            fire ball = d.get<fire>("ball");
            d.until(() => ball.mFireballs.Exists(f => f.visible), 50, "a ball");
            ball.mFireballs.Find(f => f.visible).Position = d.get<bPlayer>("player").Position;
            d.until(() => d.place == gamemode.GameMode.dying, 3, "dying");
            Assert.Equal(bPlayer.State.dying, d.get<bPlayer>("player").mCurrentState);
        }

        [Fact]
        public void a_death_with_lives_left_continues_and_the_last_ends_the_run()
        {
            using (driver d = new driver())
            {
                d.tomainmenu();
                d.newgame();
                bPlayer player = d.get<bPlayer>("player");
                for (int lives = 2; lives >= 0; lives--)
                {
                    d.press(Keys.Enter);
                    Assert.Equal(gamemode.GameMode.game, d.place);
                    die(d);
                    // Enter skips the fall; the last death falls off the screen by itself.
                    if (lives > 0)
                    {
                        d.press(Keys.Enter);
                    }
                    d.until(() => d.place == gamemode.GameMode.endlevelstats, 200, "stats");
                    Assert.Equal(lives, player.lives);
                    // Enter skips the stats slide, the next leaves.
                    d.press(Keys.Enter);
                    d.press(Keys.Enter);
                    if (lives > 0)
                    {
                        // The "lives left" screen waits for Enter, then saves and shows the
                        // level screen of the same wave (wave 1, the avoid goal).
                        d.frames(5);
                        Assert.Equal(gamemode.GameMode.gameover, d.place);
                        d.press(Keys.Enter);
                        Assert.Equal(gamemode.GameMode.levelscreen, d.place);
                        Assert.Equal(levelcontroller.leveltype.avoid, d.get<levelcontroller>("levelcontrol").gametype);
                    }
                }
                // No lives left: the run is over, money cleared, saved, back on the main menu.
                d.until(() => d.place == gamemode.GameMode.menu, 5, "menu");
                Assert.Equal(menu.submenu.main, d.menu.substate);
                Assert.Equal(3, player.lives);
                Assert.Equal(1, d.get<levelcontroller>("levelcontrol").wave);
                Assert.True(File.Exists(d.progress));
            }
        }

        [Fact]
        public void retro_plays_from_wave_0_records_its_own_table_and_reloads_progress()
        {
            using (driver d = new driver())
            {
                d.writesave(driver.wave, 5, driver.wavecount, 5, driver.level, 12, driver.world, 2, driver.maxworld, 2);
                d.tomainmenu();
                levelcontroller levelcontrol = d.get<levelcontroller>("levelcontrol");
                stats statshop = d.get<stats>("statshop");
                bPlayer player = d.get<bPlayer>("player");
                Assert.Equal(5, levelcontrol.wave);
                // Play, Retro.
                d.press(Keys.Enter);
                d.press(Keys.Down);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                Assert.Equal(gamemode.GameMode.game, d.place);
                Assert.Equal(0, levelcontrol.wave);
                Assert.Equal(levelcontroller.leveltype.normal, levelcontrol.gametype);
                d.frames(30);
                die(d);
                int score = player.totalscore;
                Assert.True(score > 0);
                // No life is lost; dying, stats and game over lead back to the menu.
                d.press(Keys.Enter);
                Assert.Equal(3, player.lives);
                d.press(Keys.Enter);
                d.press(Keys.Enter);
                d.until(() => d.place == gamemode.GameMode.menu, 5, "menu");
                highscore.highscoredat top = d.get<highscore>("highscoreretro").returnlist()[0];
                Assert.Equal(score, top.hscore);
                Assert.Equal("Anonymous Blocker", top.name);
                Assert.Equal(0, d.get<highscore>("highscorelvls").returnlist()[0].hscore);
                Assert.Contains("<hscore>" + score + "</hscore>", File.ReadAllText(d.shared));
                // The saved progress is loaded again.
                Assert.Equal(5, levelcontrol.wave);
                Assert.Equal(12, statshop.blockylevel);
                Assert.Equal(levelcontroller.leveltype.magnet, levelcontrol.gametype);
            }
        }

        [Fact]
        public void pause_holds_the_wave_resumes_and_quits_to_a_working_main_menu()
        {
            using (driver d = new driver())
            {
                d.tomainmenu();
                d.newgame();
                // Help from the level screen and back.
                d.press(Keys.Back);
                Assert.Equal(gamemode.GameMode.howtoplay, d.place);
                Assert.Equal(menu.submenu.howtoplay, d.menu.substate);
                d.press(Keys.Back);
                Assert.Equal(gamemode.GameMode.levelscreen, d.place);
                d.press(Keys.Enter);
                d.press(Keys.P);
                Assert.Equal(gamemode.GameMode.paused, d.place);
                int elapsed = d.get<int>("elapsed");
                d.frames(10);
                Assert.Equal(elapsed, d.get<int>("elapsed"));
                d.press(Keys.P);
                Assert.Equal(gamemode.GameMode.game, d.place);
                Assert.True(d.get<int>("elapsed") > elapsed);
                // Backspace while paused quits to the main menu, which takes keys again.
                d.press(Keys.P);
                d.press(Keys.Back);
                Assert.Equal(gamemode.GameMode.menu, d.place);
                Assert.Equal(menu.submenu.main, d.menu.substate);
                d.press(Keys.Up);
                Assert.Equal(4, d.menu.selcount);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                Assert.Equal(menu.submenu.gameselect, d.menu.substate);
            }
        }

        [Fact]
        public void clearing_world_12_wave_8_plays_the_ending_and_returns_to_press_start()
        {
            using (driver d = new driver())
            {
                d.writesave(driver.wave, 92, driver.wavecount, 8, driver.level, 12, driver.world, 12, driver.maxworld, 12);
                d.tomainmenu();
                // Play, Continue, Play: the boss wave of world 12; F1 completes it.
                d.playcontinue();
                Assert.Equal(gamemode.GameMode.levelscreen, d.place);
                d.press(Keys.Enter);
                d.press(Keys.F1);
                d.until(() => d.place == gamemode.GameMode.endlevelstats, 5, "stats");
                d.press(Keys.Enter);
                d.press(Keys.Enter);
                Assert.Equal(gamemode.GameMode.gamewin, d.place);
                int score = d.get<bPlayer>("player").totalscore;
                // The ending runs its scenes one after another (about 3900 frames) and then
                // saves and goes back to PRESS START.
                d.frames(200);
                Assert.Equal(gamemode.GameMode.gamewin, d.place);
                Assert.True(d.get<int>("endanimcount") > 2);
                d.until(() => d.place == gamemode.GameMode.menu, 4200, "PRESS START");
                Assert.Equal(menu.submenu.pregame, d.menu.substate);
                highscore.highscoredat top = d.get<highscore>("highscorelvls").returnlist()[0];
                Assert.Equal(score, top.hscore);
                Assert.Equal(93, top.wave);
                Assert.Contains("<hscore>" + score + "</hscore>", File.ReadAllText(d.shared));
                // The run is reset and saved: wave 1 of world 1 with three lives.
                string[] lines = File.ReadAllLines(d.progress);
                Assert.Equal("1", lines[1]);
                Assert.Equal("3", lines[26]);
            }
        }
    }
}
