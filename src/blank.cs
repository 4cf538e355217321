/*
 * Holds empty load, update and draw methods with the same signatures as the other game objects, so
 * calling any of them loads, changes or draws nothing.
 */
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace blocky
{
    class blank
    {
        public void load(ContentManager content)
        {
            
        }

        public void update(GameTime time, Vector2 speed, Vector2 direction)
        {
        }

        public void draw(SpriteBatch batch)
        {
        }
    }
}
