using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace blocky
{
    //This class centres an object and can change screen size if necessary
    public class centre
    {
        //Size of the screen
        private Vector2 screensize = new Vector2(800, 600);

        //Centres an item
        //Input size of the item
        //Output position to centre the item
        public Vector2 centreit(Rectangle size)
        {
            // Width/2 and Height/2 are integer divisions, so odd sizes round down. For example, a
            // width of 101 gives 400 - 50 = 350.
            return new Vector2((screensize.X / 2 - size.Width / 2), (screensize.Y / 2 - size.Height / 2));
        }
        //Centres an item on the x axis only
        public float centreitX(Rectangle size)
        {
            // Odd widths lose half a pixel to integer division, the same as in centreit.
            return (screensize.X / 2 - size.Width / 2);
        }
        //Centres an item on the y axis only
        public float centreitY(Rectangle size)
        {
            return (screensize.Y / 2 - size.Height / 2);
        }
        //Centres an item so that a certain amount of a current item can be fit on the screen
        public float centremultiX(Rectangle size, int total, int current)
        {
            // Splits the width into total equal parts and centres the item on mark number current.
            // For example, total 4, current 1 and width 50 give 800/4*1 - 25 = 175. A total of
            // zero gives infinity, not an exception.
            return (screensize.X / total * (current) - size.Width / 2);
        }

        //Centres an item so that a certain amount of a current item can be fit on the screen
        public float centremultiY(Rectangle size, int total, int current)
        {
            // Same split as centremultiX, using the screen height.
            return (screensize.Y / total * (current) - size.Height / 2);
        }
    }

}
