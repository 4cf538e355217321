/*
 * Follows the game from its logo through the PRESS START screen to the main menu. The logo holds
 * for at least 100 frames and gives way within 300 more, and Enter then loads the default player.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace blocky.tests
{
    public class StartTests
    {
        [Fact]
        public void logo_fades_to_press_start_and_enter_reaches_the_main_menu()
        {
            using (driver d = new driver())
            {
                Assert.Equal(gamemode.GameMode.logo, d.place);
                d.frames(100);
                // The game is still on the logo after 100 frames, so the fade lasts longer than
                // that.
                Assert.Equal(gamemode.GameMode.logo, d.place);
                d.until(() => d.place == gamemode.GameMode.menu, 300, "menu after the logo");
                Assert.Equal(menu.submenu.pregame, d.menu.substate);
                // The first frame of Enter asks for the save device, the next binds the keyboard
                // and loads.
                d.press(2, Keys.Enter);
                d.frames(2);
                Assert.Equal(gamemode.GameMode.menu, d.place);
                Assert.Equal(menu.submenu.main, d.menu.substate);
                Assert.Equal("Anonymous Blocker", d.get<string>("playername"));
            }
        }
    }
}
