using System;

namespace WorkdayTimeline
{
    /// <summary>
    /// What the views are told of the current window: a snapshot, made anew for each change.
    /// </summary>
    internal class WdtModelValue
    {
        internal string work = "";
        internal string appPath = "";
        /// <summary>null where none.</summary>
        internal string url;
        internal bool active = true;
        /// <summary>true the first time this window is seen in this run.</summary>
        internal bool newHandle;
        /// <summary>This window's own idle time in seconds, -1 where it has none.</summary>
        internal int timeDeactive = -1;

        // What the handler needs to know the window again.
        internal IntPtr handle;
        internal string title = "";

        internal WdtModelValue Copy()
        {
            return (WdtModelValue)MemberwiseClone();
        }
    }
}
