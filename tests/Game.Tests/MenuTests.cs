using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace blocky.tests
{
    public class MenuTests
    {
        [Fact]
        public void main_menu_rows_wrap_and_enter_opens_each_row()
        {
            using (driver d = new driver())
            {
                d.tomainmenu();
                // Five rows, 0..4: Up from Play wraps to Exit and Down from Exit back to Play.
                d.press(Keys.Up);
                Assert.Equal(4, d.menu.selcount);
                d.press(Keys.Down);
                Assert.Equal(0, d.menu.selcount);
                // Play opens the game select menu; Backspace comes back.
                d.press(Keys.Enter);
                Assert.Equal(menu.submenu.gameselect, d.menu.substate);
                d.press(Keys.Back);
                Assert.Equal(menu.submenu.main, d.menu.substate);
                // Buy Game in trial stays on the menu with the sign-in message.
                d.press(Keys.Down);
                d.press(Keys.Enter);
                Assert.Equal(gamemode.GameMode.menu, d.place);
                Assert.True(driver.get<bool>(d.menu, "cantbuy"));
                // Out of trial the same row is HighScore.
                Guide.SimulateTrialMode = false;
                try
                {
                    d.press(Keys.Enter);
                    Assert.Equal(gamemode.GameMode.menuhigh, d.place);
                    d.press(Keys.Back);
                    Assert.Equal(gamemode.GameMode.menu, d.place);
                }
                finally
                {
                    Guide.SimulateTrialMode = true;
                }
                // How To Play, then Options, then Exit.
                d.press(Keys.Down);
                d.press(Keys.Enter);
                Assert.Equal(gamemode.GameMode.howtoplay, d.place);
                d.press(Keys.Back);
                Assert.Equal(gamemode.GameMode.menu, d.place);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                Assert.Equal(menu.submenu.options, d.menu.substate);
                d.press(Keys.Back);
                Assert.Equal(menu.submenu.main, d.menu.substate);
                Assert.Equal(3, d.menu.selcount);
                d.press(Keys.Down);
                d.press(Keys.Enter);
                Assert.True(d.menu.exit);
            }
        }
    }
}
