/*
 * Checks the Continue entry of the Play menu through a driver that steps the game frame by frame
 * and feeds it keys. One run plays wave 1, saves from the level screen, and restores that progress
 * file into a second, fresh game. The other test shows Continue refusing a run that sits on wave 1
 * or on wave 0.
 */
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace blocky.tests
{
    public class ContinueTests
    {
        [Fact]
        public void a_run_saved_from_the_level_screen_continues_at_its_wave_after_a_restart()
        {
            // A fresh name under the temp folder for each run keeps this saved progress apart from
            // other runs; the "N" format gives 32 hex digits with no hyphens.
            string saved = Path.Combine(Path.GetTempPath(), "blocky-continue-" + System.Guid.NewGuid().ToString("N"));
            try
            {
                using (driver d = new driver())
                {
                    d.tomainmenu();
                    d.newgame();
                    WaveTests.playwave(d);
                    // Level screen: Right twice to Menu, Enter saves and returns to the main menu.
                    d.press(Keys.Right);
                    d.press(Keys.Right);
                    d.press(Keys.Enter);
                    d.until(() => d.place == gamemode.GameMode.menu, 10, "main menu");
                    Assert.Equal(menu.submenu.main, d.menu.substate);
                    // The copy outlives the first driver, so the second game starts from this
                    // exact file.
                    File.Copy(d.progress, saved);
                }
                using (driver d = new driver())
                {
                    // File.Copy does not create folders, so the save folder has to exist before
                    // the progress file goes back in.
                    Directory.CreateDirectory(Path.Combine(d.saveroot, "blocky"));
                    File.Copy(saved, d.progress);
                    d.tomainmenu();
                    d.playcontinue();
                    Assert.Equal(gamemode.GameMode.levelscreen, d.place);
                    d.frames(1);
                    levelcontroller lc = d.levels;
                    // Finishing wave 1 left the run on world 1, wave 2, the second wave of the
                    // world, whose goal is eat.
                    Assert.Equal(new[] { 1, 2, 2 }, new[] { lc.world, lc.wave, lc.wavecount });
                    Assert.Equal(levelcontroller.leveltype.eat, lc.gametype);
                    d.press(Keys.Enter);
                    Assert.Equal(gamemode.GameMode.game, d.place);
                }
            }
            finally
            {
                // File.Delete does not throw when the file is missing, so a failure before the
                // first copy adds no second exception here.
                File.Delete(saved);
            }
        }

        [Fact]
        public void continue_cannot_be_chosen_on_wave_one_nor_after_a_retro_run()
        {
            using (driver d = new driver())
            {
                d.tomainmenu();
                // A new player starts on wave 1, and Continue then leaves the game select open
                // instead of starting a run.
                Assert.Equal(1, d.levels.wave);
                d.playcontinue();
                Assert.Equal(gamemode.GameMode.menu, d.place);
                Assert.Equal(menu.submenu.gameselect, d.menu.substate);
                // Retro (third row) plays from wave 0; P then Backspace quits to the main menu.
                d.press(Keys.Down);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                d.until(() => d.place == gamemode.GameMode.game, 5, "retro");
                d.press(Keys.P);
                d.press(Keys.Back);
                Assert.Equal(gamemode.GameMode.menu, d.place);
                // Quitting the retro run leaves the wave at 0, which Continue refuses as well.
                Assert.Equal(0, d.levels.wave);
                d.playcontinue();
                Assert.Equal(gamemode.GameMode.menu, d.place);
                Assert.Equal(menu.submenu.gameselect, d.menu.substate);
            }
        }
    }
}
