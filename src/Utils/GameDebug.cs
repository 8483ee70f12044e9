/*
 * Accepts log messages with the caller's name; the body discards them.
 */
using System.Runtime.CompilerServices;

namespace ForestFlyer.Core.Utils
{
	public static class GameDebug
	{
		public static void Log(string message, [CallerMemberName] string caller = null)
		{
		}
	}
}
