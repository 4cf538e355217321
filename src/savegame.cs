/*
 * Declares plain records for a saved game and for saved high score lists. Their public fields suit
 * XmlSerializer, which writes public fields.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using IndependentResolutionRendering;

namespace blocky
{
    /// <summary>
    /// This is a struct, so copies are independent, and every number and Vector2 starts at zero.
    /// </summary>
    public struct SaveGameData
    {       
        public string PlayerName;
        public int Level;
        public int exp;
        public int moneky;
        public int blocks;

        public int expup;
        public int expnext;
        public int exptotal;

        public int currenthat;
        public Vector2 shopsize;
       public Vector2 shopspeed;
       public Vector2 shopsheild;
        public Vector2 shopham;

        public int speed;
        public int size;
        public int mag;

        public int points;
        public int wave;
        public int wavecount;
        public int Score;
        public int Highscore;
        
        public int maxworld;
        public int world;
        public int lives;
        
        
    }
    /// <summary>
    /// Both arrays are null in a default value and must be allocated before entries are stored.
    /// </summary>
    public struct highscoresave {
        public highscore.highscoredat[] highlvl;
        public highscore.highscoredat[] highret;
   }
}
