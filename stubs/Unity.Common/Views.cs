// Stand-in for the host studio's view framework (FendeVel.Framework.Views.*, FendeVel.Unity.Common.Views.*,
// settings and utilities): only the members Unity.Jobs calls. Dialogs do not open a window here;
// Show returns the result that Close set.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Undo;
using Microsoft.Practices.Unity;

namespace FendeVel.Framework.Views.Help
{
    public enum HelpBooks { None, Unity, DMStudio, DataJobs }

    public interface IHelpPresenter
    {
        HelpBooks Book { get; set; }
        string File { get; set; }
        void Show();
    }

    /// <summary>Remembers the help pages asked for.</summary>
    public class HelpPresenter : IHelpPresenter
    {
        public static readonly List<string> Shown = new List<string>();
        public HelpBooks Book { get; set; }
        public string File { get; set; }
        public void Show() { Shown.Add(Book + "/" + File); }
    }
}

namespace FendeVel.Framework.Views.AbstractDialog
{
    using FendeVel.Framework.Views.Help;

    public class DialogButton
    {
        private object visibility;

        public System.Windows.Visibility Visibility
        {
            get { return visibility == null ? System.Windows.Visibility.Visible : (System.Windows.Visibility)visibility; }
            set { visibility = value; }
        }
    }

    public abstract class AbstractDialogPresenter : NotifyPropertyChangedBase
    {
        protected AbstractDialogPresenter(IUnityContainer container)
        {
            Container = container;
            OK = new DialogButton();
            Cancel = new DialogButton();
            Help = new DialogButton();
        }

        protected IUnityContainer Container { get; private set; }
        public DialogButton OK { get; private set; }
        public DialogButton Cancel { get; private set; }
        public DialogButton Help { get; private set; }
        public object Content { get; set; }
        public string Title { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double MinWidth { get; set; }
        public double MinHeight { get; set; }
        public double MaxWidth { get; set; }
        public double MaxHeight { get; set; }
        public HelpBooks HelpBook { get; set; }
        public string HelpFile { get; set; }
        public bool? DialogResult { get; private set; }
        public bool IsOpen { get; private set; }

        /// <summary>The owning window (a WPF Window), kept as object so the class loads without WPF.</summary>
        public object Owner { get; set; }

        public virtual bool Show()
        {
            IsOpen = DialogResult == null;
            return DialogResult == true;
        }

        public void ExecuteOKCommand() { ExecuteOK(); }

        public void ExecuteCancelCommand() { ExecuteCancel(); }

        protected virtual void ExecuteOK() { Close(true); }

        protected virtual void ExecuteCancel() { Close(false); }

        protected void Close(bool result)
        {
            DialogResult = result;
            IsOpen = false;
            Dispose();
        }

        protected virtual void Dispose() { }
    }
}

namespace FendeVel.Framework.Views.AbstractWizard
{
    public abstract class AbstractWizardPagePresenter
    {
        public object View { get; set; }
        public virtual bool CanFinish { get { return false; } }
        public virtual void OnNextTo() { }
        public virtual bool OnBackFrom() { return true; }
        public virtual bool OnFinish() { return false; }
        public virtual void OnHelp() { }
        public virtual void Dispose() { }
    }
}

namespace FendeVel.Unity.Common.Views
{
    public interface IView
    {
        object Model { get; set; }
    }

    /// <summary>The job's diagram (the studio's flow renderer).</summary>
    public interface IJobEditorView : IView, FendeVel.Unity.PFDDiagram.IDiagramView
    {
    }

    public class ActivationChangedEventArgs : EventArgs
    {
        public ActivationChangedEventArgs(bool isActive) { IsActive = isActive; }
        public bool IsActive { get; private set; }
    }
}

namespace FendeVel.Unity.Common.Views.Message
{
    using FendeVel.Framework.Views.AbstractDialog;

    public interface IMessagePresenter
    {
        object Icon { get; set; }
        string Text { get; set; }
        string Title { get; set; }
        IList<object> ButtonsContents { get; set; }
        int DefaultButton { get; set; }
        int Show();
    }

    public interface IMessagePromptPresenter : FendeVel.Unity.Common.Views.IView
    {
        string Text { get; set; }
    }

    public class MessagePromptPresenter : IMessagePromptPresenter
    {
        public object Model { get; set; }
        public string Text { get; set; }
    }

    /// <summary>A dialog asking for one line of text, held by its prompt presenter.</summary>
    public class MessagePromptDialogPresenter : AbstractDialogPresenter
    {
        private readonly IMessagePromptPresenter prompt;

        public MessagePromptDialogPresenter(IUnityContainer container, IMessagePromptPresenter prompt) : base(container)
        {
            this.prompt = prompt;
            Content = prompt;
        }

        public string Text
        {
            get { return prompt.Text; }
            set { prompt.Text = value; }
        }
    }
}

namespace FendeVel.Unity.Common.Views.Options
{
    public enum MappingTypes { TARGET, SOURCEANDTARGET, ALL, NONE }

    public abstract class AbstractOptionsPresenter : NotifyPropertyChangedBase
    {
        public string Name { get; protected set; }
        public string ParentName { get; protected set; }
        public object View { get; protected set; }
        public abstract void Save();
    }
}

namespace FendeVel.Unity.Common.Views.InputsOutputs
{
    using FendeVel.Unity.WorkFlowModel.Objects;

    public interface INodeParameterPM : FendeVel.Unity.DotNetWorkFlowEngine.INodeParameterPM
    {
        string Name { get; }
        INode Owner { get; }
        INodeParameter Parameter { get; }
        void DisplayRunTimeValue();
    }

    public interface ITableNodeParameterPM : INodeParameterPM
    {
    }

    public interface IInputsPresenter : IDisposable
    {
        object View { get; }
        IUndoManager UndoManager { get; set; }
        bool IsEditable { get; set; }
        void SetupPresenter(INodeActionEventArgs args);
    }

    public interface ISourceBindingPresenter : IDisposable
    {
        event DefaultActionEventHandler DefaultAction;
        event SelectionEventHandler SelectionChanged;
        object View { get; }
        int NodeCount { get; }
        IJobService JobService { get; set; }
        INodeParameterPM InputParameter { get; set; }
        object SourceParameter { get; }
        object SourceVariable { get; }
    }

    /// <summary>A row of the inputs grid: what the grid shows of one parameter.</summary>
    public class NodeParameterPM : NotifyPropertyChangedBase, INodeParameterPM
    {
        private readonly FendeVel.Unity.Common.Services.IMessageBoxService messages;

        public NodeParameterPM(INodeParameter parameter, FendeVel.Unity.Common.Services.IMessageBoxService messages)
        {
            Parameter = parameter;
            this.messages = messages;
            NullMacros = new List<string>();
            RunTimeValues = new List<string>();
            parameter.NodeParameterChange += (s, e) =>
            {
                OnPropertyChanged("DefaultValue");
                OnPropertyChanged("SourceBinding");
            };
        }

        public INodeParameter Parameter { get; private set; }
        public string Name { get { return Parameter.Name; } }
        public INode Owner { get { return Parameter.Owner; } }
        public string Description { get { return Parameter.Description; } }
        public IList<string> NullMacros { get; private set; }
        public string NullMacro { get { return Parameter.NullMacro; } }
        public IList<string> RunTimeValues { get; set; }
        public string RunTimeValue { get { return string.Join("; ", RunTimeValues); } }
        public virtual string SourceBinding { get { return null; } }

        public bool IsPassword
        {
            get { var text = Parameter as IStringNodeParameter; return text != null && text.IsPassword; }
        }

        /// <summary>A text parameter's value (masked for a password), else its values joined.</summary>
        public string DefaultValue
        {
            get
            {
                var text = Parameter as IStringNodeParameter;
                if (text == null) return string.Join("; ", Parameter.Values);
                return IsPassword ? new string('*', (text.DefaultValue ?? "").Length) : text.DefaultValue;
            }
        }

        public void DisplayRunTimeValue() { messages.Show(RunTimeValue, Name); }
    }

    public class TableNodeParameterPM : NodeParameterPM, ITableNodeParameterPM
    {
        public TableNodeParameterPM(INodeParameter parameter, FendeVel.Unity.Common.Services.IMessageBoxService messages)
            : base(parameter, messages) { }

        /// <summary>The source the table is filled from: a variable's name, or "node.parameter".</summary>
        public override string SourceBinding
        {
            get
            {
                var table = (ITableNodeParameter)Parameter;
                if (table.SourceVariable != null) return table.SourceVariable.Name;
                return table.SourceParameter == null ? null : table.SourceParameter.Owner.Name + "." + table.SourceParameter.Name;
            }
        }
    }

    /// <summary>
    /// Offers the table sources of the job for an input table: the table outputs of the job's other
    /// nodes and the job's table variables. Select makes one the chosen source.
    /// </summary>
    public class SourceBindingPresenter : ISourceBindingPresenter
    {
        private readonly IUnityContainer container;

        public SourceBindingPresenter(IUnityContainer container) { this.container = container; }

        public event DefaultActionEventHandler DefaultAction;
        public event SelectionEventHandler SelectionChanged;
        public object View { get { return null; } }
        public IJobService JobService { get; set; }
        public INodeParameterPM InputParameter { get; set; }
        public object SourceParameter { get; private set; }
        public object SourceVariable { get; private set; }
        public int NodeCount { get { return JobService.GetAllNodes().Count(); } }

        public IList<object> Sources
        {
            get
            {
                var sources = new List<object>();
                foreach (INode node in JobService.GetAllNodes().Where(n => n != InputParameter.Owner))
                    foreach (ITableNodeParameter output in node.OutputParameters.OfType<ITableNodeParameter>())
                        sources.Add(container.Resolve<ITableNodeParameterPM>(new ParameterOverride("parameter", output)));
                sources.AddRange(JobService.WorkFlowContainer.TableVariables);
                return sources;
            }
        }

        public void Select(object source)
        {
            SourceParameter = source as ITableNodeParameterPM;
            SourceVariable = source as ITableJobVariable;
            SelectionChanged?.Invoke(this, new SelectionEventArgs(new List<object> { source }));
        }

        /// <summary>A double-click on a source: it is chosen and taken at once.</summary>
        public void Open(object source)
        {
            Select(source);
            DefaultAction?.Invoke(this, new DefaultActionEventArgs(source));
        }

        public void Dispose() { }
    }

    public class DefaultValueShowEditorArgs : EventArgs
    {
        public DefaultValueShowEditorArgs(object source) { Source = source; }
        public object Source { get; private set; }
    }

    public delegate void DefaultValueShowEditorHandler(object sender, DefaultValueShowEditorArgs e);

    public class DefaultValueEventArgs : EventArgs
    {
        public DefaultValueEventArgs(string value) { Value = value; }
        public string Value { get; private set; }
    }

    public delegate void DefaultValueEditEndingHandler(object sender, DefaultValueEventArgs e);
}

namespace FendeVel.Unity.Common.Views.PortletsContainerView
{
    public enum PortletsContainerSide { Left, Right, Bottom }

    public interface IPortletPresenter
    {
        object View { get; }
        PortletsContainerSide Side { get; }
        object Header { get; }
    }
}

namespace FendeVel.Unity.Common.Views.ProgressIndicatorView
{
    public interface IProgressIndicatorPresenter
    {
        object View { get; }
        bool IsIndeterminate { get; set; }
        string Title { get; set; }
        System.Windows.Visibility CancelButtonVisibility { get; set; }
        System.Windows.Visibility Visibility { get; set; }
    }

    /// <summary>Plain stand-in for the studio's progress bar: it keeps what it is told to show.</summary>
    public class ProgressIndicatorPresenter : IProgressIndicatorPresenter
    {
        private object cancelButtonVisibility, visibility;

        public object View { get { return null; } }
        public bool IsIndeterminate { get; set; }
        public string Title { get; set; }

        public System.Windows.Visibility CancelButtonVisibility
        {
            get { return (System.Windows.Visibility)(cancelButtonVisibility ?? System.Windows.Visibility.Visible); }
            set { cancelButtonVisibility = value; }
        }

        public System.Windows.Visibility Visibility
        {
            get { return (System.Windows.Visibility)(visibility ?? System.Windows.Visibility.Visible); }
            set { visibility = value; }
        }
    }
}

namespace FendeVel.Unity.Common.Views.JobLogView
{
    public interface ILogDialogPresenter
    {
        IRunService RunService { get; set; }
        void Show();
    }

    /// <summary>Plain stand-in for the studio's job log window: remembers the runs it was shown.</summary>
    public class LogDialogPresenter : ILogDialogPresenter
    {
        public static readonly List<IRunService> Shown = new List<IRunService>();
        public IRunService RunService { get; set; }
        public void Show() { Shown.Add(RunService); }
    }
}

namespace FendeVel.Unity.Common.Views.ViewStack
{
    public interface IViewStackPresenter
    {
        void Push(object presenter);
    }

    /// <summary>The side panel stack: the last pushed presenter is on top.</summary>
    public class ViewStackPresenter : IViewStackPresenter
    {
        public readonly Stack<object> Items = new Stack<object>();
        public void Push(object presenter) { Items.Push(presenter); }
    }
}

namespace FendeVel.Unity.Common.Views.BasicProperties
{
    public interface IPropertiesView : FendeVel.Unity.Common.Views.IView
    {
    }

    public class PropertiesView : IPropertiesView
    {
        public object Model { get; set; }
    }
}

namespace FendeVel.Unity.Common.Views.ProgressLog
{
    public enum LogDetail { All, Warnings, Errors }
}

namespace FendeVel.Unity.Common.Controls.Tree
{
    [Serializable]
    public class TreeLayout
    {
        public List<string> ExpandedPaths { get; set; }
    }
}

namespace FendeVel.Unity.Common.Properties
{
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());
        public static Settings Default { get { return defaultInstance; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RunStatusFolder
        {
            get { return (string)this["RunStatusFolder"]; }
            set { this["RunStatusFolder"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DisableJobLog
        {
            get { return (bool)this["DisableJobLog"]; }
            set { this["DisableJobLog"] = value; }
        }

        /// <summary>Folder the management-server stand-in reads run histories from.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string ManagementServerFolder
        {
            get { return (string)this["ManagementServerFolder"]; }
            set { this["ManagementServerFolder"] = value; }
        }
    }

    public static class Resources
    {
    }
}

namespace FendeVel.Unity.DotNetCurVer
{
    /// <summary>The studio's per-user settings file: "SECTION/KEY=value" lines.</summary>
    public static class DFCurVer
    {
        public static string SettingsFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FendeVel", "DFCurVer.ini");

        private static Dictionary<string, string> Load()
        {
            if (!File.Exists(SettingsFile)) return new Dictionary<string, string>();
            return File.ReadAllLines(SettingsFile).Where(l => l.Contains('='))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }

        public static string ReadUserSettings(string section, string key)
        {
            string value;
            return Load().TryGetValue(section + "/" + key, out value) ? value : null;
        }

        public static void WriteUserSetting(string section, string key, string value)
        {
            var values = Load();
            values[section + "/" + key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            File.WriteAllLines(SettingsFile, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace FendeVel.Unity.DotNetBaseCpp
{
    /// <summary>Stored passwords: AES with a fixed key and IV, so one text gives one cipher text.</summary>
    public static class DfUtil
    {
        private static Aes Create()
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes("FendeVel.DfUtil"));
                aes.Key = hash;
                aes.IV = hash.Take(16).ToArray();
            }
            return aes;
        }

        public static string EncryptString(string plain)
        {
            using (var aes = Create())
            using (var enc = aes.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(plain);
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string DecryptString(string cipher)
        {
            using (var aes = Create())
            using (var dec = aes.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(cipher);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}

namespace FendeVel.Unity.PFDDiagram
{
    public interface IDiagramView
    {
        /// <summary>Takes the shortcut links out of the diagram (true) or puts them back (false).</summary>
        void NormalizeDiagram(bool removeShortcuts);
    }
}

namespace FendeVel.Unity.PFDDiagram.NodeConnectionsView
{
    /// <summary>Marks an editor that decides which connections its diagram accepts.</summary>
    public interface IConnectionValidator
    {
    }
}

namespace FendeVel.Unity.DotNetWorkFlowEngine
{
    /// <summary>A parameter as a run shows it: the values it ran with.</summary>
    public interface INodeParameterPM
    {
        IList<string> RunTimeValues { get; }
    }
}
