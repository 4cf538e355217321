/*
 * Loads a fixed list of textures through the content manager and throws the results away. The
 * point is the load itself: a ContentManager caches what it loads, so later loads of the same
 * names through the same manager come from the cache instead of from storage. This pays off only
 * when the manager passed here is the same one later handed to the LoadContent calls that draw
 * these textures. Nothing is kept in the class, so it can be created, used once and dropped.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace blocky
{
    // preloads the game's texture maps
    class loadassets
    {
        /// <summary>
        /// Each name is an asset name from the content build, without an extension and with any
        /// spaces kept. A name that does not match a built asset makes Load throw
        /// ContentLoadException, and the textures after it in the list are then not loaded.
        /// </summary>
        public void load(ContentManager content)
        {
            #region loadTexturesFromList

            // No texture here depends on another, so the order only affects when each one is read;
            // entries can be added or moved without changing what the game draws.
            content.Load<Texture2D>("backoutline");
            content.Load<Texture2D>("ballchain");
            content.Load<Texture2D>("ballmagnet");
            content.Load<Texture2D>("barin");
            content.Load<Texture2D>("barout");
            content.Load<Texture2D>("blockylogo");
            content.Load<Texture2D>("blockynew");
            content.Load<Texture2D>("bluesun");
            content.Load<Texture2D>("chain middle");
            content.Load<Texture2D>("chainlinks");
            content.Load<Texture2D>("circle");
            content.Load<Texture2D>("darkschiz");
            content.Load<Texture2D>("explosion");
            content.Load<Texture2D>("extra life");
            content.Load<Texture2D>("goldenmode");
            content.Load<Texture2D>("hammeritem");
            content.Load<Texture2D>("hammers");
            content.Load<Texture2D>("hammerstat");
            content.Load<Texture2D>("hampow");
            content.Load<Texture2D>("hats");
            content.Load<Texture2D>("horders");
            content.Load<Texture2D>("ice");
            content.Load<Texture2D>("lefteye");
            content.Load<Texture2D>("levelbarin");
            content.Load<Texture2D>("leveltypes");
            content.Load<Texture2D>("levelupbar");
            content.Load<Texture2D>("lifeitem");
            content.Load<Texture2D>("magbar");
            content.Load<Texture2D>("magnet");
            content.Load<Texture2D>("magnetcard");
            content.Load<Texture2D>("mouth");
            content.Load<Texture2D>("neb");
            content.Load<Texture2D>("ninjas");
            content.Load<Texture2D>("noentry");
            content.Load<Texture2D>("phoenix");
            content.Load<Texture2D>("pointcard");
            content.Load<Texture2D>("power2");
            content.Load<Texture2D>("powerup");
            content.Load<Texture2D>("righteye");
            content.Load<Texture2D>("sheildpower");
            content.Load<Texture2D>("shield");
            content.Load<Texture2D>("shielditem");
            content.Load<Texture2D>("shopbackground");
            content.Load<Texture2D>("shopman");
            content.Load<Texture2D>("shopselector");
            content.Load<Texture2D>("shrink");
            content.Load<Texture2D>("shrinklevelup");
            content.Load<Texture2D>("sizeitem");
            content.Load<Texture2D>("slowitem");
            content.Load<Texture2D>("spacejiz");
            content.Load<Texture2D>("sparkstrip");
            content.Load<Texture2D>("speedupcard");
            content.Load<Texture2D>("spiral");
            content.Load<Texture2D>("sunny1");
            content.Load<Texture2D>("targetbar");
            content.Load<Texture2D>("xboxbuttons");
            content.Load<Texture2D>("yousuck");
            content.Load<Texture2D>("newmenu");
            content.Load<Texture2D>("newmenusel");
            content.Load<Texture2D>("arrow");
            content.Load<Texture2D>("arrowdown");
            content.Load<Texture2D>("worldselect2");
            content.Load<Texture2D>("boss");
            content.Load<Texture2D>("neon");
            // Loading a name the same manager has already loaded returns the cached texture, so a
            // repeated name costs no extra read.
            content.Load<Texture2D>("shield");
            content.Load<Texture2D>("hammer");
            content.Load<Texture2D>("spiralpow");
            content.Load<Texture2D>("endoflevel");
            content.Load<Texture2D>("controller");
            content.Load<Texture2D>("volbarin");
            content.Load<Texture2D>("volbarout");
            content.Load<Texture2D>("face of snake");
            // tail.load asks for this same name for each of its four segments, so with the same
            // manager those loads reuse this texture.
            content.Load<Texture2D>("snakebod");
            content.Load<Texture2D>("mainscreen");
            content.Load<Texture2D>("taltador logo");
            #endregion
        }
    }
}
