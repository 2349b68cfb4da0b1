namespace FendeVel.Unity.Jobs.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator" +
        "", "9.0.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TrucateStatistics {
            get {
                return ((bool)(this["TrucateStatistics"]));
            }
            set {
                this["TrucateStatistics"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NodeNotes {
            get {
                return ((bool)(this["NodeNotes"]));
            }
            set {
                this["NodeNotes"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool JobValidation {
            get {
                return ((bool)(this["JobValidation"]));
            }
            set {
                this["JobValidation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool JobEditorViewDetailsShown {
            get {
                return ((bool)(this["JobEditorViewDetailsShown"]));
            }
            set {
                this["JobEditorViewDetailsShown"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WorkFlowTabViewLayout {
            get {
                return ((string)(this["WorkFlowTabViewLayout"]));
            }
            set {
                this["WorkFlowTabViewLayout"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DataFlowTabViewLayout {
            get {
                return ((string)(this["DataFlowTabViewLayout"]));
            }
            set {
                this["DataFlowTabViewLayout"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowGrid {
            get {
                return ((bool)(this["ShowGrid"]));
            }
            set {
                this["ShowGrid"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SnapToGrid
        {
            get
            {
                return ((bool)(this["SnapToGrid"]));
            }
            set
            {
                this["SnapToGrid"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LEFT_TO_RIGHT")]
        public global::FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions.LayoutDirections LayoutDirection {
            get {
                return ((global::FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions.LayoutDirections)(this["LayoutDirection"]));
            }
            set {
                this["LayoutDirection"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("YELLOW")]
        public global::FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions.NoteColors NoteColor {
            get {
                return ((global::FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions.NoteColors)(this["NoteColor"]));
            }
            set {
                this["NoteColor"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("JOB_SETTING")]
        public global::FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions.NodeErrors NodeError {
            get {
                return ((global::FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions.NodeErrors)(this["NodeError"]));
            }
            set {
                this["NodeError"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("JOB_SETTING")]
        public global::FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions.BindingErrors BindingError {
            get {
                return ((global::FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions.BindingErrors)(this["BindingError"]));
            }
            set {
                this["BindingError"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GENERATE")]
        public global::FendeVel.Unity.Jobs.Views.JobOptions.ExternalDataProviderOptions.ProviderTypes ProviderType {
            get {
                return ((global::FendeVel.Unity.Jobs.Views.JobOptions.ExternalDataProviderOptions.ProviderTypes)(this["ProviderType"]));
            }
            set {
                this["ProviderType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int RowsData {
            get {
                return ((int)(this["RowsData"]));
            }
            set {
                this["RowsData"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GeneratedText {
            get {
                return ((string)(this["GeneratedText"]));
            }
            set {
                this["GeneratedText"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FromFileText {
            get {
                return ((string)(this["FromFileText"]));
            }
            set {
                this["FromFileText"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LaunchISManager {
            get {
                return ((bool)(this["LaunchISManager"]));
            }
            set {
                this["LaunchISManager"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseDefault {
            get {
                return ((bool)(this["UseDefault"]));
            }
            set {
                this["UseDefault"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SASWorkspaceHostName {
            get {
                return ((string)(this["SASWorkspaceHostName"]));
            }
            set {
                this["SASWorkspaceHostName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8591")]
        public string SASWorkspaceHostPort {
            get {
                return ((string)(this["SASWorkspaceHostPort"]));
            }
            set {
                this["SASWorkspaceHostPort"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RunPostCode {
            get {
                return ((bool)(this["RunPostCode"]));
            }
            set {
                this["RunPostCode"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LogViewLayout {
            get {
                return ((string)(this["LogViewLayout"]));
            }
            set {
                this["LogViewLayout"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InputsViewLayout {
            get {
                return ((string)(this["InputsViewLayout"]));
            }
            set {
                this["InputsViewLayout"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OutputsViewLayout {
            get {
                return ((string)(this["OutputsViewLayout"]));
            }
            set {
                this["OutputsViewLayout"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::FendeVel.Unity.Common.Controls.Tree.TreeLayout NavTreeLayout {
            get {
                return ((global::FendeVel.Unity.Common.Controls.Tree.TreeLayout)(this["NavTreeLayout"]));
            }
            set {
                this["NavTreeLayout"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NavTreeGroupItemsByType {
            get {
                return ((bool)(this["NavTreeGroupItemsByType"]));
            }
            set {
                this["NavTreeGroupItemsByType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::FendeVel.Unity.Common.Controls.Tree.TreeLayout DataFlowTreeLayout {
            get {
                return ((global::FendeVel.Unity.Common.Controls.Tree.TreeLayout)(this["DataFlowTreeLayout"]));
            }
            set {
                this["DataFlowTreeLayout"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::FendeVel.Unity.Common.Controls.Tree.TreeLayout WorkFlowTreeLayout {
            get {
                return ((global::FendeVel.Unity.Common.Controls.Tree.TreeLayout)(this["WorkFlowTreeLayout"]));
            }
            set {
                this["WorkFlowTreeLayout"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SASWorkspaceHostUser {
            get {
                return ((string)(this["SASWorkspaceHostUser"]));
            }
            set {
                this["SASWorkspaceHostUser"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SASWorkspaceHostPassword {
            get {
                return ((string)(this["SASWorkspaceHostPassword"]));
            }
            set {
                this["SASWorkspaceHostPassword"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public string MouseWheelZoom {
            get {
                return ((string)(this["MouseWheelZoom"]));
            }
            set {
                this["MouseWheelZoom"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public string MouseDragPan {
            get {
                return ((string)(this["MouseDragPan"]));
            }
            set {
                this["MouseDragPan"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int ParallelIteratorIterations {
            get {
                return ((int)(this["ParallelIteratorIterations"]));
            }
            set {
                this["ParallelIteratorIterations"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string JobEditorGridLayout
        {
            get
            {
                return ((string)(this["JobEditorGridLayout"]));
            }
            set
            {
                this["JobEditorGridLayout"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public double LogDialogPresenterHeight {
            get {
                return ((double)(this["LogDialogPresenterHeight"]));
            }
            set {
                this["LogDialogPresenterHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("900")]
        public double LogDialogPresenterWidth {
            get {
                return ((double)(this["LogDialogPresenterWidth"]));
            }
            set {
                this["LogDialogPresenterWidth"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string JobsRunningViewGridLayout
        {
            get
            {
                return ((string)(this["JobsRunningViewGridLayout"]));
            }
            set
            {
                this["JobsRunningViewGridLayout"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public double JobsRunningDialogHeight {
            get {
                return ((double)(this["JobsRunningDialogHeight"]));
            }
            set {
                this["JobsRunningDialogHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double JobsRunningDialogWidth {
            get {
                return ((double)(this["JobsRunningDialogWidth"]));
            }
            set {
                this["JobsRunningDialogWidth"] = value;
            }
        }
    }
}
