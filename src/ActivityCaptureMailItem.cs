using System.Collections.Generic;

namespace OutlookCommon {
    /// <summary>
    /// The mail selected in Outlook, filled by the add-in before the capture form is shown.
    /// </summary>
    public class ActivityCaptureMailItem {
        public string Subject { get; set; }
        public string Body { get; set; }
        public string From { get; set; }
        public List<string> To { get; set; } = new List<string>();
        public List<string> CarbonCopy { get; set; } = new List<string>();
        public string CurrentUserMAPIName { get; set; }
    }
}
