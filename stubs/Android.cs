// Stand-ins for the host Android app's classes that AndroidJavaClass reaches by name: its activity, its pages
// (printed, where the phone would open them) and its sign-in.
using System;
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayer");
    }
}

namespace com.Fensabex.CardPlay
{
    public static class CardPlayUtil
    {
        // The signed-in user, -1 while no one is signed in.
        public static int userId = -1;

        public static int getUserId()
        {
            return userId;
        }

        public static void gotoMain()
        {
            Console.WriteLine("host app: main page");
        }

        public static void gotoHelp()
        {
            Console.WriteLine("host app: help page");
        }

        public static void gotoShare()
        {
            Console.WriteLine("host app: share page");
        }
    }
}
