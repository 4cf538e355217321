// Small replacement for the outside IndependentResolutionRendering helper: the game draws into a
// fixed virtual screen, which is scaled to the window and letterboxed to keep its aspect ratio.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IndependentResolutionRendering
{
    public static class Resolution
    {
        private static GraphicsDeviceManager device;
        private static int width = 800, height = 600;
        private static int virtualWidth = 800, virtualHeight = 600;
        private static bool fullScreen;

        public static void Init(ref GraphicsDeviceManager graphics)
        {
            device = graphics;
            ApplyResolutionSettings();
        }

        public static void SetVirtualResolution(int newWidth, int newHeight)
        {
            virtualWidth = newWidth;
            virtualHeight = newHeight;
        }

        public static void SetResolution(int newWidth, int newHeight, bool newFullScreen)
        {
            width = newWidth;
            height = newHeight;
            fullScreen = newFullScreen;
            ApplyResolutionSettings();
        }

        // Clears the whole window, then sets a viewport of the virtual aspect ratio in its middle.
        public static void BeginDraw()
        {
            GraphicsDevice graphicsDevice = device.GraphicsDevice;
            graphicsDevice.Viewport = new Viewport(0, 0, width, height);
            graphicsDevice.Clear(Color.Black);
            graphicsDevice.Viewport = ViewportFor(width, height);
        }

        // Scales the virtual screen to the viewport that BeginDraw sets.
        public static Matrix getTransformationMatrix()
        {
            Viewport viewport = ViewportFor(width, height);
            return Matrix.CreateScale((float)viewport.Width / virtualWidth, (float)viewport.Height / virtualHeight, 1f);
        }

        private static void ApplyResolutionSettings()
        {
            device.PreferredBackBufferWidth = width;
            device.PreferredBackBufferHeight = height;
            device.IsFullScreen = fullScreen;
            device.ApplyChanges();
        }

        private static Viewport ViewportFor(int windowWidth, int windowHeight)
        {
            float aspect = (float)virtualWidth / virtualHeight;
            int viewWidth = windowWidth;
            int viewHeight = (int)(viewWidth / aspect + 0.5f);
            if (viewHeight > windowHeight)
            {
                viewHeight = windowHeight;
                viewWidth = (int)(viewHeight * aspect + 0.5f);
            }
            return new Viewport((windowWidth - viewWidth) / 2, (windowHeight - viewHeight) / 2, viewWidth, viewHeight);
        }
    }
}
