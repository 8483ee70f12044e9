// Stand-in for Android.App: the activity base and its attribute, as far as Activity1 and
// AndroidSpecific use them. Nothing here is Android itself.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// Read by the Android build to write the manifest entry; here it only keeps its values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity
    {
        /// <summary>
        /// Called by the system once the activity is created.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// There is no Android window to fill; the game draws into its own DesktopGL window.
        /// </summary>
        public void SetContentView(View view)
        {
        }
    }

    public class Application
    {
        public static Context Context { get; } = new Context();
    }
}
