/*
 * Lazily creates one shared FontManager holding three Roboto typefaces loaded from app assets.
 * Headline and BodyBold both load the bold file. The first access needs MFApplication.AppInstance
 * to exist.
 */
using Android.App;
using Android.Content;
using Android.Graphics;

namespace Basic.Droid.ApplicationLayer.Managers
{
    public class FontManager
    {
        public static FontManager Instance
        {
            get
            {
                // Built on first access, which is when the font files are read from assets.
                if (instance == null)
                {
                    instance = new FontManager();
                }
                return instance;
            }
        }

        public Typeface Headline { get; private set; }
        public Typeface Body { get; private set; }
        public Typeface BodyBold { get; private set; }

        private FontManager()
        {
            CreateFonts();
        }

        private void CreateFonts()
        {
            var context = MFApplication.AppInstance.ApplicationContext;

            Headline = Typeface.CreateFromAsset(context.Assets, "Fonts/Roboto-Bold.ttf");
            Body = Typeface.CreateFromAsset(context.Assets, "Fonts/Roboto-Regular.ttf");
            BodyBold = Typeface.CreateFromAsset(context.Assets, "Fonts/Roboto-Bold.ttf");
        }

        private static FontManager instance = null;
    }
}
