/*
 * Android launcher activity that creates the game with Android platform hooks, takes the view the
 * game registers as a service, shows it and starts the game. The listed configuration changes are
 * handled without recreating the activity, so a rotation or keyboard change does not restart the
 * game.
 */
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Views;
using Microsoft.Xna.Framework;
using ForestFlyer.Core.Enums;
using ForestFlyer.AndroidPlatform.Specifics;

namespace ForestFlyer.AndroidPlatform
{
    [Activity(
        Label = "@string/app_name",
        MainLauncher = true,
        Icon = "@drawable/icon",
        AlwaysRetainTaskState = true,
        LaunchMode = LaunchMode.SingleInstance,
        ScreenOrientation = ScreenOrientation.FullUser,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class Activity1 : AndroidGameActivity
    {
        private Core.ForestFlyerGame _game;
        private View _view;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _game = new Core.ForestFlyerGame(new AndroidSpecific());
            // The view is read from the game's services, and the as cast yields null if the
            // service is not a View.
            _view = _game.Services.GetService(typeof(View)) as View;
            SetContentView(_view);
            _game.Run();
        }
    }
}
