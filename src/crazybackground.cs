/*
 * Animates a background sprite that slowly pulses in scale while staying centred. LoadContent
 * loads a starting texture and a table of alternative textures, then centres the sprite in the
 * world. changepic swaps textures and picks a source rectangle, and Update steps the scale up and
 * down between zero and a ceiling. The fields origw and origh carry the last seen size between
 * calls, so Update can recentre by the size change; orig and Loadlist reset that baseline.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace blocky
{
    //Crazy backgrounds
    class crazybackground : Sprite
    {
        //Starting values
        public string asset = "mainscreen";

        //Scaling amounts     
        public float amount = .0025f;

        //used for scaling
        private int mscaleinc = 1;

        //Another scale carrier
        private int inc = 1;

        //How far it will wobble in percentage
        private float maxscale = 20f;

        //Used to move background around
        public int move = 1;

        //Used to store spritelist so it can be reffered to elsewhere
        public Texture2D[] spritelist = new Texture2D[10];

        //Position of sprite
        private float x, y;

        //Used to ensure proper centering of sprite
        private int origw, origh;

        public void LoadContent(ContentManager theContentManager, Vector2 worldMax)
        {
            LoadContent(theContentManager, asset);
            Loadlist(theContentManager);
            origw = Size.Width;
            origh = Size.Height;
            // Centres on the world size, so a 1000x800 image in an 800x600 world sits at
            // (-100,-100).
            Position = new Vector2((worldMax.X / 2) - (Size.Width / 2), (worldMax.Y / 2) - (Size.Height / 2));
        }
        //Sets the original size so that the stars stay still within the picture
        public void orig(Vector2 worldsize)
        {
            origw = (int)worldsize.X;
            origh = (int)worldsize.Y;
        }
        //Resizes depending on whether it is full screen
        public void sourcefullscreen(bool full)
        {
            if (full)
            {
                Source = new Rectangle(0, 0, 960, 540);
            }
            else
            {
                Source = new Rectangle(0, 0, 800, 600);
            }
        }
        //Loads an array full of the textures.
        public void Loadlist(ContentManager theContentManager)
        {
            // Only slots 1 to 9 are filled, so changepic expects an index in that range, and slot
            // 0 stays null.
            spritelist[1] = theContentManager.Load<Texture2D>("neb");
            spritelist[2] = theContentManager.Load<Texture2D>("sunny1");
            spritelist[3] = theContentManager.Load<Texture2D>("ice");
            spritelist[4] = theContentManager.Load<Texture2D>("darkschiz");
            spritelist[5] = theContentManager.Load<Texture2D>("bluesun");
            spritelist[6] = theContentManager.Load<Texture2D>("spacejiz");
            spritelist[7] = theContentManager.Load<Texture2D>("phoenix");
            spritelist[8] = theContentManager.Load<Texture2D>("neon");
            spritelist[9] = theContentManager.Load<Texture2D>("mainscreen");
            origw = Size.Width;
            origh = Size.Height;
        }
        //Changes texture
        public void changepic(int indexpic)
        {
            this.mSpriteTexture = spritelist[indexpic];
            // Slot 9 gets a 960x540 source rectangle and every other slot gets 800x600.
            if (indexpic == 9)
            {
                this.sourcefullscreen(true);
            }
            else
            {
                this.sourcefullscreen(false);
            }
        }
        public void Update(GameTime theGameTime, float nscale, int time, float skew)
        {
            maxscale = nscale;
            // Steps only on frames whose whole total milliseconds are a multiple of time, so time
            // must be nonzero and larger values step less often.
            if ((int)theGameTime.TotalGameTime.TotalMilliseconds % time == 0)
            {
                // With amount .0025, mscaleinc 20 and skew 1, this gives a scale of 1.05.
                Scale = ((((mscaleinc * amount) + 1) * skew));
                // When origh is zero there is no baseline, so x and y keep their previous values.
                if (origh!=0)
                {
                x= Size.Width-origw;
                y= Size.Height-origh;
                }
                origw=Size.Width;
                origh=Size.Height;
                // Moving back by half the size change keeps the centre fixed, so growing 20 pixels
                // wide shifts the sprite 10 pixels left.
                Position = Position + new Vector2((-x / 2), (-y / 2));
                mscaleinc = mscaleinc + inc;
                move = move + inc;
                // mscaleinc bounces between 0 and maxscale, and inc reverses at each end.
                if (mscaleinc >= maxscale)
                {
                    mscaleinc = (int)maxscale;
                    inc = -inc;
                }
                if (mscaleinc <= 0)
                {
                    mscaleinc = 0;
                    inc = -inc;
                }

            }
        }
        public void Updatewide(GameTime theGameTime,int speed,Vector2 screenmax, Vector2 imagemax, float topscale)
        {
            if ((int)theGameTime.TotalGameTime.TotalMilliseconds % speed == 0)
            {
                
            }
        }
    }
}
