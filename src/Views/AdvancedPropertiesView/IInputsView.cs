/*
 * The inputs grid of a node, and the dialog that asks for a new input's name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.InputsOutputs;
using FendeVel.Unity.WorkFlowModel.Objects;

namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesView
{
    public interface IInputsView : IView, IDisposable
    {
        IList<INodeParameterPM> Parameters { get; set; }
        INode Node { get; set; }
        bool IsEditable { get; set; }
        IList SelectedItems { get; set; }
        event SelectionEventHandler SelectionChanged;
        event DefaultValueShowEditorHandler DefaultValueDoubleClick;
        event DefaultValueEditEndingHandler DefaultValueEditEnding;
    }

    /// <summary>
    /// The grid's double-clicks on a source binding and on a run-time value. They stand apart from
    /// IInputsView because their WPF delegate type keeps any class that declares them from loading
    /// where WPF does not run.
    /// </summary>
    public interface IInputsViewMouseEvents
    {
        event MouseButtonEventHandler SourceBindingDoubleClick;
        event MouseButtonEventHandler RunTimeValueDoubleClick;
    }

    public interface IParameterNameDialogPresenter
    {
        string Text { get; set; }
        INode Node { get; set; }
        bool Show();
    }
}
