// Stand-in for the phone side: the game's Android activity. It answers through UnitySendMessage, as
// the phone would. Sign-in lets the game go on; billing answers unpaid (buyFail), and only a test's
// own call (PayForTests) makes it answer buySuccess; the device info is this machine's culture and
// OS; the app id is the setting UNITY_APP_ID; toExit ends the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Android
{
    public static class Activity
    {
        static bool s_paid;

        /// <summary>For tests only: the billing stand-in answers every later purchase as paid.</summary>
        public static void PayForTests(bool paid) { s_paid = paid; }

        public static void UnitySendMessage(string objectName, string method, string arg)
        {
            GameObject go = GameObject.Find(objectName);
            if (go) go.SendMessage(method, arg);
        }

        internal static object Call(string method, object[] args)
        {
            string arg = args.Length > 0 ? args[0]?.ToString() : "";
            Console.WriteLine("activity: " + method + (args.Length > 0 ? " " + arg : ""));
            switch (method)
            {
                case "login": UnitySendMessage("_data", "loginGame", ""); break;
                case "toBuy": UnitySendMessage("_data", s_paid ? "buySuccess" : "buyFail", arg); break;
                case "QueryDevInfo": UnitySendMessage("SDKMain", "ShowDevInfo", devInfo()); break;
                case "getAppid": return Environment.GetEnvironmentVariable("UNITY_APP_ID") ?? "test";
                case "toExit": Application.Quit(); break;
            }
            return null;
        }

        static string devInfo()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            string country = "";
            try { country = new RegionInfo(culture.Name).TwoLetterISORegionName; } catch (ArgumentException) { }
            var info = new Dictionary<string, string>
            {
                { "language", culture.TwoLetterISOLanguageName },
                { "country", country },
                { "dev", RuntimeInformation.OSDescription }
            };
            return LitJson.JsonMapper.ToJson(info);
        }
    }
}
