/*
 * Holds fixed display and input settings: a 60 frame rate, an 800 by 600 back buffer, a resolution
 * vector that starts at zero, and the input scheme.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace blocky
{
    public class resolution
    {
        private
            const int frameRate = 60;
        private
            const int BackBufferWidth = 800;
        private
            const int BackBufferHeight = 600;

        public
            Vector2 currentResolution = Vector2.Zero;


        public enum controlType
        {
            controller,
            keyboard,
            both,
            mobile
        }
        ;
        /// <summary>
        /// Because this is const, the mobile scheme is fixed at compile time and cannot be switched
        /// at run time.
        /// </summary>
        public
            const controlType currentSystem = controlType.mobile;
    }
}
