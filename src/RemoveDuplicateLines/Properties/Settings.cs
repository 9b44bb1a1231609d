using System.Configuration;

namespace RemoveDuplicateLines.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// A single synchronized instance is shared by the whole process, so a value set by one
        /// caller applies to every later run.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// 0 keeps file order, 1 sorts ascending and 2 sorts descending. Any other value also keeps
        /// file order.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int SortMode
        {
            get { return (int)this["SortMode"]; }
            set { this["SortMode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CaseSensitiveStringComparison
        {
            get { return (bool)this["CaseSensitiveStringComparison"]; }
            set { this["CaseSensitiveStringComparison"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FindWords
        {
            get { return (bool)this["FindWords"]; }
            set { this["FindWords"] = value; }
        }
    }
}
