/*
 * Platform hook for opening a web link; the Android version sends a view intent.
 */
namespace ForestFlyer.Core.Interfaces
{
    public interface IPlatformSpecific
    {
        void OpenWebLink(string link);
    }
}
