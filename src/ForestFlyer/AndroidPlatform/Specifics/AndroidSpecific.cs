/*
 * Opens a link by sending a view intent for the parsed URI. The NewTask flag is needed because the
 * intent is started from the application context rather than from an activity.
 */
using Android.App;
using Android.Content;
using Android.Net;
using ForestFlyer.Core.Enums;
using ForestFlyer.Core.Interfaces;
using Microsoft.Xna.Framework;
using System;

namespace ForestFlyer.AndroidPlatform.Specifics
{
    public class AndroidSpecific : IPlatformSpecific
    {
        public void OpenWebLink(string link)
        {
            Intent i = new Intent(Intent.ActionView, Android.Net.Uri.Parse(link));
            i.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(i);
        }
    }
}
