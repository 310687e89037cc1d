namespace OutlookCommon {
    public static class Utils {
        // Null becomes "", so callers can call Trim and Length on the result.
        public static string TrimString(string value) {
            return value == null ? string.Empty : value.Trim();
        }
    }
}
