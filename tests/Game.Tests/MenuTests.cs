using Microsoft.Xna.Framework.Input;
using Xunit;

namespace blocky.tests
{
    public class MenuTests
    {
        [Fact]
        public void main_menu_rows_wrap_and_play_opens_the_game_select_menu()
        {
            using (driver d = new driver())
            {
                d.tomainmenu();
                // Five rows, 0..4: Up from Play wraps to Exit and Down from Exit back to Play.
                d.press(Keys.Up);
                Assert.Equal(4, d.menu.selcount);
                d.press(Keys.Down);
                Assert.Equal(0, d.menu.selcount);
                // Play opens the game select menu; Backspace comes back. The other rows have their
                // own tests (high scores, Buy Game, how to play, options, exit).
                d.press(Keys.Enter);
                Assert.Equal(menu.submenu.gameselect, d.menu.substate);
                d.press(Keys.Back);
                Assert.Equal(menu.submenu.main, d.menu.substate);
            }
        }
    }
}
