using System;

namespace WorkdayTimeline
{
    internal class WatchUtil
    {
        internal static string CreateKey(string appName, IntPtr handle)
        {
            return appName + "@" + handle;
        }

        /// <summary>
        /// An empty window title yields an empty key.
        /// </summary>
        internal static string CreateKey(string appName, string windowTitle)
        {
            if (windowTitle.Length == 0)
            {
                return "";
            }

            string s = appName + "@" + windowTitle;

            // The key is cut to 1200 characters and then lowercased, so keys are compared without
            // regard to case. A 1500-character key keeps its first 1200 characters.
            if (1200 < s.Length)
            {
                s = s.Remove(1200);
            }

            return s.ToLower();
        }

        /// <summary>
        /// Same 1200-character limit and lowercasing as the window-title key.
        /// </summary>
        internal static string CreateKey(string url)
        {
            if (1200 < url.Length)
            {
                url = url.Remove(1200);
            }

            return url.ToLower();
        }
    }
}
