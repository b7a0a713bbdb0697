/*
 * Lazily creates one shared set of Roboto typefaces, loaded from the app's assets through the
 * context held in AppData.Context. The first read of Instance loads all three fonts, so
 * AppData.Context must already hold a context with an Assets property.
 */
using Android.Content;
using Android.Graphics;
using MobileFitting.Core.BusinessLayer.Configuration;

namespace MobileFitting.Droid.ApplicationLayer.Managers
{
    public class FontManager
    {
        private static FontManager instance;

        private FontManager()
        {
            CreateFonts();
        }

        public static FontManager Instance
        {
            get
            {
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

        private void CreateFonts()
        {
            // dynamic defers the Assets lookup to run time because AppData.Context is typed as
            // object.
            dynamic context = AppData.Context;
            Headline = Typeface.CreateFromAsset(context.Assets, "Fonts/Roboto-Bold.ttf");
            Body = Typeface.CreateFromAsset(context.Assets, "Fonts/Roboto-Regular.ttf");
            BodyBold = Typeface.CreateFromAsset(context.Assets, "Fonts/Roboto-Bold.ttf");
        }
    }
}
