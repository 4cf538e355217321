/*
 * Runs one timed, fading gamepad vibration. setvibe starts an effect at the given left and right
 * motor strengths, and each update sends the current strengths and lowers them by a fixed step, so
 * they are near zero when the time runs out. When the count reaches maxtime the effect stops and
 * the motors are set to zero; while no effect is running, every update keeps them at zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace blocky
{
    class vibrationcontroller
    {
        public bool vibetrue = false;
        float lowvibe;
        float highvibe;
        int vibrationcounter;
        int maxtime;
        float maxleft;
        float maxright;
        float incleft;
        float incright;
        public void update(PlayerIndex controllingplayer)
        {
            if (vibetrue)
            {
                // Strengths are sent before the end check, so an effect with maxtime 100 sends 101
                // values, the last after 100 decreases, which is about zero.
                GamePad.SetVibration(controllingplayer, lowvibe, highvibe);

                // Count how long the vibration effect has been active for.
                if (vibrationcounter >= maxtime)
                {

                    // If we are past the cutoff point, turn the vibration off.
                    vibetrue = false;
                    GamePad.SetVibration(controllingplayer, 0, 0);
                    vibrationcounter = 0;
                }
                vibrationcounter++;
                lowvibe -= incleft;
                highvibe -= incright;
            }
            else
                GamePad.SetVibration(controllingplayer, 0, 0);
        }
        public void setvibe(int Maxtime, float Maxleft, float Maxright)
        {
            maxtime = Maxtime;
            maxleft = Maxleft;
            maxright = Maxright;
            // Per-call decrease: a strength of 0.9 over 100 calls drops by 0.009 each time. A
            // Maxtime of zero makes the step infinite, and the effect ends on the first update
            // after one send at full strength.
            incleft = maxleft / maxtime;
            incright = maxright / maxtime;
            vibrationcounter = 0;
            lowvibe = maxleft;
            highvibe = maxright;
            vibetrue = true;
        }
    }
}
