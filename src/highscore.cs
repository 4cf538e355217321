/*
 * Keeps a ten-entry high score table ordered from best to worst by score, and by wave when scores
 * are equal. rankcheck finds where a new result would go, and add shifts the lower entries down
 * one place, dropping the last, then writes the new entry there. rank keeps that position for
 * callers to read. The table comes either from empty, which fills it with placeholder rows, or
 * from loadlist, and returnlist hands back the array the class holds.
 */
using System.Xml.Serialization;

namespace blocky
{
    public class highscore
    {
        public int rank = -1;
        bool newtrue = false;
        public void empty()
        {
            // One object fills all ten slots, so every slot refers to the same row until add
            // replaces it, and editing one slot's fields would change them all.
            highscore.highscoredat firstnew = new highscore.highscoredat();
            firstnew.name = "Get Playing And Fill This Space";
            firstnew.hscore = 0;
            firstnew.wave = 0;
            for (int loop = 0; loop < 10; loop++)
                highscores[loop] = firstnew;

        }
        highscore.highscoredat[] highscores = new highscoredat[10];
        public void loadlist(highscore.highscoredat[] newhighscores)
        {
            highscores = newhighscores;
        }
        public highscoredat[] returnlist()
        {
            return highscores;
        }
        /// <summary>
        /// Walks from the top and returns the first slot the result beats: a higher score, or an
        /// equal score with a higher wave. An equal score and equal wave place it below the
        /// existing entry. With 500 in slot 0 and 300 at wave 2 in slot 1, a result of 300 at wave
        /// 3 returns 1. All ten slots must be filled, since a null slot throws.
        /// </summary>
        public int rankcheck(int score, int wave)
        {
            for (int loop = 0; loop < 10; loop++)
            {
                if (highscores[loop].hscore < score)
                {
                    return loop;
                }
                else if (highscores[loop].wave < wave && highscores[loop].hscore == score)
                {
                    return loop;
                }
                else if (highscores[loop].wave > wave && highscores[loop].hscore == score)
                {
                    // Equal score but lower wave places below every such entry; past the last slot
                    // it does not qualify.
                    continue;
                }
            }
            return -1;
        }
        public void add(int score, string playername, int wave)
        {
            rank = rankcheck(score, wave);
            if (rank != -1)
                newtrue = true;
            if (newtrue)
            {
                newtrue = false;
                // Copies from the bottom up so each row is moved before it is overwritten; the row
                // in slot 9 falls off, and for rank 9 nothing moves.
                for (int loop = 9; loop > rank; loop--)
                {
                    highscores[loop] = highscores[loop - 1];
                }
                setsingle(score, playername, wave);
            }
        }
        private void setsingle(int score, string playername, int wave)
        {
            highscore.highscoredat newscore = new highscore.highscoredat();
            newscore.name = playername;
            newscore.hscore = score;
            newscore.wave = wave;
            // Writes to the slot that add has just put in rank, so this is only valid right after
            // rank has been set to a value other than -1.
            highscores[rank] = newscore;
        }
        public class highscoredat
        {
            public int hscore;
            public string name;
            public int wave;
        }
    }
}
