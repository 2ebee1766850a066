/*
 * Holds the user's options as named, user-scoped values that ApplicationSettingsBase stores and
 * reads back through its string indexer, and each property only casts the stored object to its
 * declared type. One shared instance is made when the class is first used and reached through
 * Default, so every form reads the same values, and one Save or Reload acts on all of them.
 */
using System.Collections;
using System.Configuration;

namespace zunplex.Properties
{
    /// <summary>
    /// The user's settings. The main window binds its boxes to them and saves them when it closes.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized makes the shared instance usable from more than one thread; the cast back
        /// to Settings holds because that call hands back a Settings.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string playlistFilename
        {
            get { return (string)this["playlistFilename"]; }
            set { this["playlistFilename"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string targetPathname
        {
            get { return (string)this["targetPathname"]; }
            set { this["targetPathname"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int SubDirTypeListboxIndex
        {
            // The default "0" is converted to an int by the settings machinery, so the unboxing
            // cast matches; this holds the folder-mode selector's index.
            get { return (int)this["SubDirTypeListboxIndex"]; }
            set { this["SubDirTypeListboxIndex"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public decimal subdirsLevel
        {
            // Kept as decimal to match the Value of a NumericUpDown, as the tests' 5m shows; the
            // default "1" becomes 1m.
            get { return (decimal)this["subdirsLevel"]; }
            set { this["subdirsLevel"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool forceOverwrite
        {
            get { return (bool)this["forceOverwrite"]; }
            set { this["forceOverwrite"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool CreateM3U
        {
            get { return (bool)this["CreateM3U"]; }
            set { this["CreateM3U"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool KeepTrackOfDels
        {
            get { return (bool)this["KeepTrackOfDels"]; }
            set { this["KeepTrackOfDels"] = value; }
        }

        /// <summary>
        /// Unlike the other settings it has no default value, so code reading it has to cope with a
        /// null list before anything has been stored.
        /// </summary>
        [UserScopedSetting]
        public ArrayList remlist
        {
            get { return (ArrayList)this["remlist"]; }
            set { this["remlist"] = value; }
        }
    }
}
