using System.Configuration;

namespace DelOrfIfNoJpg.Properties {
    /// <summary>
    /// user settings, kept between two starts of the program
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase {

        private static Settings m_oDefault = (Settings)Synchronized(new Settings());

        internal static Settings Default { get{ return(m_oDefault); } }

        /// <summary>
        /// the extention list as saved by Extentions.GetSaveString, e.g. "orf,1,xmp,0"
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Extentions {
            get{ return((string)this["Extentions"]); }
            set{ this["Extentions"] = value; }
        }

    }   //Class Settings
}   // namespace
