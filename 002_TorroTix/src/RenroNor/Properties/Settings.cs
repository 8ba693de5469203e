/*
 * Holds the beam clear-height form's user-scoped settings. One shared Default instance reads and
 * writes each value by its key through the ApplicationSettingsBase indexer, which returns the
 * attribute's default until a value is set. Set values live in memory and are written to the
 * user's settings store only when Save is called on the instance. That is how they outlast a run.
 * Each property's key string equals its name, so renaming only one of the two breaks the lookup.
 */
namespace RenroNor.Properties {
    
    
    /// <summary>
    /// The beam clear-height form's user settings, kept between runs.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once and wrapped by Synchronized, so the settings object locks around its reads
        /// and writes and can be shared across threads.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Every caller gets this same instance, so a value set through Default is seen by all of
        /// them.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// All settings below follow this shape. With user scope, each Windows user keeps a
        /// separate value, and the attribute's text is converted to the property's type when
        /// nothing has been set yet.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PlantStatisticalLogPathDir {
            get {
                // The indexer returns object, and the cast turns it back into the string that the
                // setting's declared type stores.
                return ((string)(this["PlantStatisticalLogPathDir"]));
            }
            set {
                this["PlantStatisticalLogPathDir"] = value;
            }
        }
        
        /// <summary>
        /// Like the other string settings, it stores whatever text is assigned, with no check of
        /// format or content here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BeamClearHeightLevelText {
            get {
                return ((string)(this["BeamClearHeightLevelText"]));
            }
            set {
                this["BeamClearHeightLevelText"] = value;
            }
        }
        
        /// <summary>
        /// The setter takes any string; nothing here checks that it is a valid path or that the
        /// file exists.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BeamClearHeightExcelPath {
            get {
                return ((string)(this["BeamClearHeightExcelPath"]));
            }
            set {
                this["BeamClearHeightExcelPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClearHeightUpText {
            get {
                return ((string)(this["ClearHeightUpText"]));
            }
            set {
                this["ClearHeightUpText"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClearHeightDownText {
            get {
                return ((string)(this["ClearHeightDownText"]));
            }
            set {
                this["ClearHeightDownText"] = value;
            }
        }
        
        /// <summary>
        /// The default text "False" becomes the bool false on first read, and the getter unboxes
        /// the stored bool.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BeamClearHeightType {
            get {
                return ((bool)(this["BeamClearHeightType"]));
            }
            set {
                this["BeamClearHeightType"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to true, while BeamClearHeightDown defaults to false. The two are stored as
        /// separate values, and nothing in this class ties one to the other.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool BeamClearHeightUp {
            get {
                return ((bool)(this["BeamClearHeightUp"]));
            }
            set {
                this["BeamClearHeightUp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BeamClearHeightDown {
            get {
                return ((bool)(this["BeamClearHeightDown"]));
            }
            set {
                this["BeamClearHeightDown"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to true, unlike the other flags, which default to false except
        /// BeamClearHeightUp.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool BeamClearHeightInsideSize {
            get {
                return ((bool)(this["BeamClearHeightInsideSize"]));
            }
            set {
                this["BeamClearHeightInsideSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsShowAllBeam {
            get {
                return ((bool)(this["IsShowAllBeam"]));
            }
            set {
                this["IsShowAllBeam"] = value;
            }
        }
        
        /// <summary>
        /// The only double setting: its default text "-1" is converted to -1.0 on first read, and
        /// the getter unboxes the stored double.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public double LimitHeight {
            get {
                return ((double)(this["LimitHeight"]));
            }
            set {
                this["LimitHeight"] = value;
            }
        }
        
        /// <summary>
        /// Kept as text, unlike the double LimitHeight, so it comes back exactly as stored, with no
        /// numeric parsing here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LimitMaxH {
            get {
                return ((string)(this["LimitMaxH"]));
            }
            set {
                this["LimitMaxH"] = value;
            }
        }
    }
}
