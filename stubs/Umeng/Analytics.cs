// Stand-in for the Umeng analytics plug-in: prints each call.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Console.WriteLine("umeng: start " + appKey + " " + channelId); }
        public static void Event(string eventId, string label) { Console.WriteLine("umeng: event " + eventId + " " + label); }
    }
}
