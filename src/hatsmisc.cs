/*
 * Draws one hat from a sprite sheet on top of the player and tracks the worn hat and the hat
 * picked in the shop. Call load first to fill the texture. Each frame, update copies the player's
 * scale, picks the worn hat's sheet rectangle, and places the hat at the player position minus an
 * offset scaled by that scale. draw then renders that rectangle at that spot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace blocky
{
    class hatsmisc
    {
        /// <summary>
        /// none is the first value, 0, so a default or reset field means no hat.
        /// </summary>
        public enum hattype {
            none,
            santa,
            flower,
            cap,
            yodel,
            mexican,
            uni,
            builder,
            japenese,
            fez,
            tophat,
            beret,
            party
        }
        Texture2D tex;
        public Rectangle source=new Rectangle();
        public float scale=.5f;
        Vector2 pos = Vector2.Zero;
        public hattype currenthat;
        public hattype shopselect;

        public void load(ContentManager content)
        {
            tex=content.Load<Texture2D>("hats");
        }
        /// <summary>
        /// update replaces pos for every hat except none, so this shift lasts only until the next
        /// update.
        /// </summary>
        public void move(Vector2 mov)
        {
            pos += mov;
        }

        public void update(Vector2 playerpos,float playerscale)
        {
            scale = playerscale;
            // For none, only the rectangle is cleared, to zero size; pos is left as it was.
            if (currenthat==hattype.none) {source=new Rectangle(); }
            // Offsets are subtracted and multiplied by playerscale. For example, santa at scale
            // 0.5 sits at playerpos minus (0, 32.5), which is 32.5 pixels above the player.
            if (currenthat == hattype.santa) {pos=playerpos-new Vector2(0,65*playerscale);source=new Rectangle(18,0,134,193);}
            // A negative X moves the hat right. At scale 0.5 the flower sits 15 right and 10 up.
            if (currenthat == hattype.flower) {pos=playerpos-new Vector2(-30*playerscale,20*playerscale);source=new Rectangle(229,10,100,143);}
            if (currenthat == hattype.cap) {pos=playerpos-new Vector2(6*playerscale,50*playerscale);source=new Rectangle(430,49,112,72);}
            if (currenthat == hattype.yodel) {pos=playerpos-new Vector2(10*playerscale,70*playerscale);source=new Rectangle(603,55,121,88);}
            if (currenthat == hattype.mexican) {pos=playerpos-new Vector2(12*playerscale,95*playerscale);source=new Rectangle(0,218,134,117);}
            if (currenthat == hattype.uni) {pos=playerpos-new Vector2(28*playerscale,45*playerscale);source=new Rectangle(194,194,158,116);}
            if (currenthat == hattype.builder) {pos=playerpos-new Vector2(0*playerscale,45*playerscale);source=new Rectangle(438,196,102,62);}
            if (currenthat == hattype.japenese) {pos=playerpos-new Vector2(25*playerscale,40*playerscale);source=new Rectangle(561,235,149,81);}
            if (currenthat == hattype.fez) {pos=playerpos-new Vector2(-20*playerscale,45*playerscale);source=new Rectangle(39,413,86,85);}
            if (currenthat == hattype.tophat) {pos=playerpos-new Vector2(-10*playerscale,89*playerscale);source=new Rectangle(219,342,82,100);}
            if (currenthat == hattype.beret) {pos=playerpos-new Vector2(0*playerscale,32*playerscale);source=new Rectangle(379,328,125,57);}
            if (currenthat == hattype.party) {pos=playerpos-new Vector2(-20*playerscale,65*playerscale);source=new Rectangle(583,388,57,77);}
        }
        public void resethat() {currenthat = hattype.none; shopselect = hattype.none; }

        public void draw(SpriteBatch batch)
        {
            // The origin is zero, so pos is the top-left corner of the scaled hat.
            batch.Draw(tex, pos, source, Color.White, 0, Vector2.Zero,scale,SpriteEffects.None,0);
        }

        /// <summary>
        /// Leaves currenthat alone but overwrites the source field, so draw shows this hat until
        /// the next update resets it. Any value outside the enum returns the previous source.
        /// </summary>
        public Rectangle getsource(hattype nuw)
        {

           if (nuw == hattype.santa) { source = new Rectangle(18, 0, 134, 193); }
           if (nuw == hattype.flower) { source = new Rectangle(229, 10, 100, 143); }
           if (nuw == hattype.cap) { source = new Rectangle(430, 49, 112, 72); }
           if (nuw == hattype.yodel) { source = new Rectangle(603, 55, 121, 88); }
           if (nuw == hattype.mexican) { source = new Rectangle(0, 218, 134, 117); }
           if (nuw == hattype.uni) { source = new Rectangle(194, 194, 158, 116); }
           if (nuw == hattype.builder) { source = new Rectangle(438, 196, 102, 62); }
           if (nuw == hattype.japenese) { source = new Rectangle(561, 235, 149, 81); }
           if (nuw == hattype.fez) { source = new Rectangle(39, 413, 86, 85); }
           if (nuw == hattype.tophat) { source = new Rectangle(219, 342, 82, 100); }
           if (nuw == hattype.beret) { source = new Rectangle(379, 328, 125, 57); }
           if (nuw == hattype.party) { source = new Rectangle(583, 388, 57, 77); }
           if (nuw==hattype.none) {source= new Rectangle(0,0,0,0); }

            return source;
        }
        /// <summary>
        /// Maps shop numbers 0 to 12 to hats, in an order unlike the enum's, and stores the result
        /// in shopselect. Any other number returns the last selection unchanged.
        /// </summary>
        public hattype getnexthat(int number) {

            
            if (number==0) { shopselect=hattype.none; }
            if (number==5){ shopselect= hattype.santa; }
            if (number==2) { shopselect = hattype.flower; }
            if (number==4) { shopselect = hattype.cap; }
            if (number==8) { shopselect = hattype.yodel; }
            if (number==11) { shopselect = hattype.mexican; }
            if (number==9) { shopselect = hattype.uni; }
            if (number==1) { shopselect = hattype.builder; }
            if (number==10) { shopselect = hattype.japenese; }
            if (number==12) { shopselect = hattype.fez; }
            if (number==3) { shopselect = hattype.tophat; }
            if (number==7) { shopselect = hattype.beret; }
            if (number==6) { shopselect = hattype.party; }
            return shopselect;
         }

    }
}
