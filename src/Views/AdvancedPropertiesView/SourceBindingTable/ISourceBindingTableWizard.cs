/*
 * The source binding table wizard: a page to choose the source table and a page that maps its
 * columns onto the input table's columns.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Views.InputsOutputs;
using FendeVel.Unity.WorkFlowModel.Objects;

namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.SourceBindingTable
{
    /// <summary>
    /// Set JobService, UndoManager and InputParameter before Show; SourceParameter and
    /// SourceVariable come from the source binding page.
    /// </summary>
    public interface ISourceBindingTableWizardPresenter
    {
        IJobService JobService { get; set; }
        ITableNodeParameterPM InputParameter { get; set; }
        IUndoManager UndoManager { get; set; }
        INodeParameterPM SourceParameter { get; }
        ITableJobVariable SourceVariable { get; }
        IDictionary<string, string> Mappings { get; set; }
        bool Show();
    }

    /// <summary>
    /// First page. The wizard sets Wizard and handles DefaultAction by moving next; OnNextFrom
    /// returning false keeps the wizard on this page.
    /// </summary>
    public interface ISourceBindingPagePresenter : IDisposable
    {
        event DefaultActionEventHandler DefaultAction;
        event SelectionEventHandler SelectionChanged;
        object View { get; }
        ISourceBindingTableWizardPresenter Wizard { get; set; }
        IJobService JobService { get; set; }
        ITableNodeParameterPM InputParameter { get; set; }
        /// <summary>
        /// Exposed as a parameter model; the wizard takes its Parameter as the table to bind to.
        /// </summary>
        ITableNodeParameterPM SourceParameter { get; }
        ITableJobVariable SourceVariable { get; }
        bool OnNextFrom();
    }

    /// <summary>
    /// Second page. It takes the input's table model rather than its presentation model; OnNextTo
    /// is called after it is shown, and a false OnBackFrom or OnFinish keeps it shown.
    /// </summary>
    public interface IColumnMappingsPagePresenter : IDisposable
    {
        object View { get; }
        ISourceBindingTableWizardPresenter Wizard { get; set; }
        ITableNodeParameter InputParameter { get; set; }
        IUndoManager UndoManager { get; set; }
        void OnNextTo();
        bool OnBackFrom();
        bool OnFinish();
    }

    public interface IColumnMappingsView : FendeVel.Unity.Common.Views.IView
    {
    }

    /// <summary>
    /// Holds the input-to-source column map that a column mappings view edits, keyed by input
    /// column name.
    /// </summary>
    public interface IColumnMappingsPresenter : IDisposable
    {
        object View { get; }
        ITableNodeParameter InputParameter { get; set; }
        ITableNodeParameter SourceParameter { get; set; }
        ITableJobVariable SourceVariable { get; set; }
        IUndoManager UndoManager { get; set; }
        IDictionary<string, string> Mappings { get; }
        void Refresh();
        void ClearMappings();
    }
}
