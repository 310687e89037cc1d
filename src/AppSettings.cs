/*
 * Keeps the capture form's settings as one XML object. GetSettings deserializes the per-user file,
 * or returns empty defaults when no file exists. Save writes the whole object back, replacing the
 * file.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace OutlookCommon {
    /// <summary>
    /// The capture form's settings, kept per user in one file under the application-data folder,
    /// so the next start is prefilled.
    /// </summary>
    public class AppSettings {
        public string PsaSiteUrl { get; set; }
        public string CompanyName { get; set; }
        public string MemberID { get; set; }
        public string MemberHash { get; set; }
        public ActivityTypes ActivityType { get; set; }

        private static string SettingsPath {
            get {
                var folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return Path.Combine(folder, "VelriRen", "Outlook Add-in", "settings.xml");
            }
        }

        public static AppSettings GetSettings() {
            // On a first run there is no file yet, so every string starts null and ActivityType
            // starts at SalesActivity, its first value.
            if (!File.Exists(SettingsPath)) {
                return new AppSettings();
            }
            using (var stream = File.OpenRead(SettingsPath)) {
                return (AppSettings)new XmlSerializer(typeof(AppSettings)).Deserialize(stream);
            }
        }

        public void Save() {
            // The folder is created first because File.Create fails when its directory is missing.
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath));
            using (var stream = File.Create(SettingsPath)) {
                new XmlSerializer(typeof(AppSettings)).Serialize(stream, this);
            }
        }
    }
}
