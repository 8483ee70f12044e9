// Stand-in for the Android system's part in starting the app: it creates the main launcher
// activity and calls its OnCreate, which builds and runs the game. Nothing here is Android itself.
using System.Reflection;
using ForestFlyer.AndroidPlatform;

var activity = new Activity1();
// OnCreate is protected; Android calls it from inside the framework, so the stand-in does too.
typeof(Activity1).GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(activity, new object[] { null });
