// Stand-in for Android.Content and Android.Content.PM, as far as Activity1 and AndroidSpecific
// use them. Nothing here is Android itself.
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NewTask = 1
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public string Action { get; }
        public Android.Net.Uri Data { get; }
        public ActivityFlags Flags { get; private set; }

        public Intent(string action, Android.Net.Uri data)
        {
            Action = action;
            Data = data;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }
    }

    public class Context
    {
        /// <summary>
        /// There is no other app to hand the intent to, so the host's visible part is done here:
        /// the intent is written on standard output.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            Console.WriteLine($"StartActivity: action={intent.Action} data={intent.Data} flags={intent.Flags}");
        }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        SingleInstance
    }

    public enum ScreenOrientation
    {
        FullUser
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 1,
        Keyboard = 2,
        KeyboardHidden = 4,
        ScreenSize = 8
    }
}
