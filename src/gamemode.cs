namespace blocky
{
    //This class controls what part of the game you are in.
    class gamemode
    {
        //All the different sort of modes there are
        public enum GameMode {logo, menu, menuhigh, game, levelscreen, shop, paused, save, load, delete, gameover, howtoplay, endlevelstats, gamewin, preretro, dying };

        //Stores its current state
        public GameMode gameplace;

        //Changes the mode
        public void change(GameMode newmode)
        {
            // Any value is accepted, and nothing checks which mode came before.
            gameplace = newmode;
        }

        //Tells you what mode it is currently in.
        public GameMode what()
        {
            // Until change is called, this returns logo, the first and default enum member.
            return gameplace;
        }
    }
}
