/*
 * Lists the two activity kinds; AppSettings stores the chosen one.
 */
namespace OutlookCommon {
    public enum ActivityTypes {
        SalesActivity,
        ServiceTicket
    }
}
