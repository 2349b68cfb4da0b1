/*
 * A wizard page for column mappings that wraps an IColumnMappingsPresenter, showing its view and
 * forwarding its parameter, variable and undo-manager properties. Entering the page copies the
 * wizard's chosen source into it, refreshing on the first visit and clearing mappings later when
 * the source differs. Going back clears undo history, and finishing hands the mappings to the
 * wizard.
 */
namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.SourceBindingTable
{
    using Microsoft.Practices.Unity;
    using FendeVel.Framework.Views.AbstractWizard;
    using FendeVel.Unity.Common.Undo;
    using FendeVel.Unity.WorkFlowModel.Objects;
    using FendeVel.Unity.Jobs.Properties;

    public class ColumnMappingsPagePresenter
        :AbstractWizardPagePresenter,
        IColumnMappingsPagePresenter
    {
        #region Class Members
        private IColumnMappingsPresenter _presenter;
        private IUnityContainer _container;

        /// <summary>
        /// Starts true so the first OnNextTo refreshes the inner presenter; once cleared, this
        /// class never sets it back.
        /// </summary>
        private bool _bNeedsRefresh = true;
        #endregion

        #region Constructors
        public ColumnMappingsPagePresenter(IColumnMappingsPresenter presenter, IUnityContainer container)
        {
            _presenter = presenter;
            _container = container;
            this.View = _presenter.View;
        }

        /// <summary>
        /// Must be set before the page is entered or finished, since OnNextTo and OnFinish read it
        /// without a null check.
        /// </summary>
        public ISourceBindingTableWizardPresenter Wizard
        {
            get;
            set;
        }

        #endregion

        #region Properties
        public ITableNodeParameter InputParameter
        {
            get
            {
                return _presenter.InputParameter;
            }

            set
            {
                _presenter.InputParameter = value;
            }
        }

        public ITableNodeParameter SourceParameter
        {
            get
            {
                return _presenter.SourceParameter;
            }

            set
            {
                _presenter.SourceParameter = value;
            }
        }

        public ITableJobVariable SourceVariable
        {
            get
            {
                return _presenter.SourceVariable;
            }

            set
            {
                _presenter.SourceVariable = value;
            }
        }

        public IUndoManager UndoManager
        {
            get
            {
                return _presenter.UndoManager;
            }

            set
            {
                _presenter.UndoManager = value;
            }
        }
        #endregion

        #region IWizardPagePresenter Members

        public override bool OnBackFrom()
        {
            // Drops the inner presenter's undo history, so moves made on this page cannot be
            // undone after going back, and always returns true.
            UndoManager.Clear();
            return true;
        }

        public override void OnNextTo()
        {
            // Both checks compare the page's previous source with the wizard's current one before
            // overwriting it, and either match sets bSame. For example, if the variable is
            // unchanged but a new parameter is chosen, bSame is still true and the mappings are
            // kept.
            bool bSame = false;

            if (SourceParameter != null && Wizard.SourceParameter != null &&
                SourceParameter.Equals(Wizard.SourceParameter.Parameter))
            {
                bSame = true;
            }

            // SourceParameter is null when the wizard's source is a variable or not a table
            // parameter.
            SourceParameter = Wizard.SourceParameter == null ? null : Wizard.SourceParameter.Parameter as ITableNodeParameter;

            if (SourceVariable != null &&
                SourceVariable.Equals(Wizard.SourceVariable))
            {
                bSame = true;
            }

            SourceVariable = Wizard.SourceVariable;

            if (_bNeedsRefresh == true)
            {
                _presenter.Refresh();
                _bNeedsRefresh = false;
            }
            else
            {
                // Clearing happens only on later visits; the first visit refreshes without
                // clearing.
                if (!bSame)
                {
                    _presenter.ClearMappings();
                }
            }

        }

        public override bool OnFinish()
        {
            Wizard.Mappings = _presenter.Mappings;
            return true;
        }

        public override void OnHelp()
        {
            FendeVel.Framework.Views.Help.IHelpPresenter helpWindow = _container.Resolve<FendeVel.Framework.Views.Help.IHelpPresenter>();
            helpWindow.Book = FendeVel.Framework.Views.Help.HelpBooks.DMStudio;
            helpWindow.File = "dfU_CFSourceBind_Map.html";
            helpWindow.Show();
        }

        public override bool CanFinish
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Disposing the page also disposes the wrapped presenter.
        /// </summary>
        public override void Dispose()
        {
            _presenter.Dispose();

            base.Dispose();
        }

        #endregion
    }
}
