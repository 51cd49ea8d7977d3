namespace Pos_Move.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        public Settings()
        {
        }

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));

        public static Settings GetInstance()
        {
            return defaultInstance;
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int s_acc_id_belneer {
            get {
                return ((int)(this[StringLookup.bz(-69648943)]));
            }
            set {
                this[StringLookup.bz(-69648943)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int s_acc_id_kartaar {
            get {
                return ((int)(this[StringLookup.bz(-69648902)]));
            }
            set {
                this[StringLookup.bz(-69648902)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int s_acc_id_shiljuulgeer {
            get {
                return ((int)(this[StringLookup.bz(-69649149)]));
            }
            set {
                this[StringLookup.bz(-69649149)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int s_acc_id_zeeleer {
            get {
                return ((int)(this[StringLookup.bz(-69649105)]));
            }
            set {
                this[StringLookup.bz(-69649105)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int s_acc_id_advance {
            get {
                return ((int)(this[StringLookup.bz(-69649104)]));
            }
            set {
                this[StringLookup.bz(-69649104)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int s_acc_id_pback {
            get {
                return ((int)(this[StringLookup.bz(-69649063)]));
            }
            set {
                this[StringLookup.bz(-69649063)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int s_journal_id {
            get {
                return ((int)(this[StringLookup.bz(-69649044)]));
            }
            set {
                this[StringLookup.bz(-69649044)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int s_acc_id_hyamdral {
            get {
                return ((int)(this[StringLookup.bz(-69649039)]));
            }
            set {
                this[StringLookup.bz(-69649039)] = value;
            }
        }
    }
}
