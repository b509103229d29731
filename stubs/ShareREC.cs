// Stand-in for the ShareREC screen-recorder SDK: it keeps whether it records, and prints it.
using System;

namespace cn.sharerec
{
    public static class ShareREC
    {
        public static bool recording;

        public static void StartRecorder()
        {
            recording = true;
            Console.WriteLine("ShareREC: recording");
        }

        public static void StopRecorder()
        {
            recording = false;
            Console.WriteLine("ShareREC: stopped");
        }
    }
}
