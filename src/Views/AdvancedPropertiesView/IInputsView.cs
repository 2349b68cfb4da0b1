/*
 * The inputs grid of a node, and the dialog that asks for a new input's name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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

    public interface IParameterNameDialogPresenter
    {
        string Text { get; set; }
        INode Node { get; set; }
        bool Show();
    }
}
