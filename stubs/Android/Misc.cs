// Stand-in for the rest of the Android and MonoGame Android API that the AndroidPlatform files
// use. Nothing here is Android itself.
namespace Android.OS
{
    /// <summary>
    /// Saved instance state; the stand-in host never saves any.
    /// </summary>
    public class Bundle
    {
    }
}

namespace Android.Views
{
    public class View
    {
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// MonoGame's Android activity; on this host the game runs in a DesktopGL window instead.
    /// </summary>
    public class AndroidGameActivity : Android.App.Activity
    {
    }
}

namespace _Microsoft.Android.Resource.Designer
{
    /// <summary>
    /// Base of the generated resource class; the app's code reads no resource ids.
    /// </summary>
    public class ResourceConstant
    {
    }
}
