/*
 * The module the studio loads: it registers this assembly's presenters, services and node
 * definitions in the container the studio hands in. The node definitions are built directly, not
 * resolved, since the container's reflection would touch their WPF-typed methods. Views need WPF, so they are registered last,
 * in their own method, after everything else is in place.
 */
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.InputsOutputs;
using FendeVel.Unity.Jobs.Editor;
using FendeVel.Unity.Jobs.Editor.ForkLoop.ForkLoopProperties;
using FendeVel.Unity.Jobs.Editor.Profile;
using FendeVel.Unity.Jobs.Editor.WorkFlowTabView;
using FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions;
using FendeVel.Unity.Jobs.NodeDefinitions.ProcessFlowDefinitions;
using FendeVel.Unity.Jobs.Objects;
using FendeVel.Unity.Jobs.Services;
using FendeVel.Unity.Jobs.Views.AdvancedPropertiesDialog;
using FendeVel.Unity.Jobs.Views.AdvancedPropertiesView;
using FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.SourceBindingTable;
using FendeVel.Unity.Jobs.Views.BreakpointsView;
using FendeVel.Unity.Jobs.Views.ConflictDialog;
using FendeVel.Unity.Jobs.Views.DetailsStatusPortlet;
using FendeVel.Unity.Jobs.Views.EditorStatusView;
using FendeVel.Unity.Jobs.Views.JobOptions;
using FendeVel.Unity.Jobs.Views.JobOptions.AdvancedOptions;
using FendeVel.Unity.Jobs.Views.JobOptions.ExternalDataProviderOptions;
using FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions;
using FendeVel.Unity.Jobs.Views.JobOptions.NodeSpecificOptions;
using FendeVel.Unity.Jobs.Views.LogView;
using FendeVel.Unity.Jobs.Views.PresentationModels;
using FendeVel.Unity.Jobs.Views.RuntimeChartPortlet;
using FendeVel.Unity.Jobs.Views.SelectRunStatusFolderDialog;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.Jobs
{
    public class JobsModule : IModule
    {
        /// <summary>
        /// The container handed in by the studio; every registration and resolve in this class goes
        /// through it.
        /// </summary>
        private readonly IUnityContainer container;

        public JobsModule(IUnityContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// The order matters. Views come last, and RegisterViews is compiled only when it is first
        /// called, so a WPF type that fails to load stops only that step. Registrations made by the
        /// first two steps stay in the container.
        /// </summary>
        public void Initialize()
        {
            RegisterPresentersAndServices();
            RegisterNodeDefinitions();
            RegisterViews();
        }

        private void RegisterPresentersAndServices()
        {
            // None of these registrations gives a lifetime manager, so Unity's default applies and
            // each Resolve builds a new instance. Each RegisterType returns the container, which
            // lets the calls chain.
            container.RegisterType<IDMSJobViewService, DMSJobViewService>()
                .RegisterType<IProfileMacroCommands, ProfileMacroCommands>()
                .RegisterType<IMacroFilePM, MacroFilePM>()
                .RegisterType<IProfileNodePresenter, ProfileNodePresenter>()
                .RegisterType<IWorkFlowTabPresenter, WorkFlowTabPresenter>()
                .RegisterType<IForkLoopPropertiesPresenter, ForkLoopPropertiesPresenter>()
                .RegisterType<IConflictDialogPresenter, ConflictDialogPresenter>()
                .RegisterType<IAdvancedPropertiesDialogPresenter, AdvancedPropertiesDialogPresenter>()
                .RegisterType<IParameterNameDialogPresenter, ParameterNameDialogPresenter>()
                .RegisterType<ISourceBindingPagePresenter, SourceBindingPagePresenter>()
                .RegisterType<IColumnMappingsPagePresenter, ColumnMappingsPagePresenter>()
                .RegisterType<IColumnMappingsPresenter, ColumnMappingsPresenter>()
                .RegisterType<ISourceBindingTableWizardPresenter, SourceBindingTableWizardPresenter>()
                .RegisterType<IInputsPresenter, InputsPresenter>()
                .RegisterType<IBreakpointsPresenter, BreakpointsPresenter>()
                .RegisterType<IBreakpointPM, BreakpointPM>()
                .RegisterType<IDetailsStatusPortletPresenter, DetailsStatusPortletPresenter>()
                .RegisterType<ISelectRunStatusFolderDialogPresenter, SelectRunStatusFolderDialogPresenter>()
                .RegisterType<IJobOptionsPresenter, JobOptionsPresenter>()
                .RegisterType<INewJobOptionsPresenter, NewJobOptionsPresenter>()
                .RegisterType<IExternalDataProviderOptionsPresenter, ExternalDataProviderOptionsPresenter>()
                .RegisterType<IKeyValueDialogPresenter, KeyValueDialogPresenter>()
                .RegisterType<AbstractFlowEditorPresenter, DataJobEditorPresenter>("DataJob");
        }

        private void RegisterNodeDefinitions()
        {
            // Both services are resolved once and shared by every definition built below. Neither
            // is registered in this class, so both must already be resolvable from the container
            // the module receives. IconService is resolved by its concrete type.
            IUnitDefinitionService definitions = container.Resolve<IUnitDefinitionService>();
            IconService icons = container.Resolve<IconService>();
            // Twenty-five definitions are created and added one by one, in this order.
            definitions.AddUnitDefinition(new AddressVerification_AddressDoctor_UnitDefinition(container, icons));
            definitions.AddUnitDefinition(new AddressVerification_US_Canada_UnitDefinition(container, icons));
            definitions.AddUnitDefinition(new ClusterDiffUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new DataJoiningUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new DataTarget_Insert_UnitDefinition(container, icons));
            definitions.AddUnitDefinition(new DataTarget_Update_UnitDefinition(container, icons));
            definitions.AddUnitDefinition(new DistributedGeocodingUnitDefinition(container, icons));
            // These two document definitions, like the profile reference at the end, take only the
            // container and no icon service.
            definitions.AddUnitDefinition(new DocumentConverterDataUnitDefinition(container));
            definitions.AddUnitDefinition(new DocumentExtractionDataUnitDefinition(container));
            definitions.AddUnitDefinition(new ExecuteBusRuleUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new ExternalDataProviderUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new ExternalProgram_DelimitedInput_FixedWidthOutput_UnitDefinition(container, icons));
            definitions.AddUnitDefinition(new JavaPluginUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new MatchCodesParsedUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new MatchReportUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new PatternAnalysisUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new RepositoryLogUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new SAPRemoteFunctionCallUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new SQLExecuteUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new SafeStringEncode_DecodeUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new StandardizationUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new Standardization_Parsed_UnitDefinition(container, icons));
            definitions.AddUnitDefinition(new USCity_State_ZipLookupUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new USCity_State_ZipValidationUnitDefinition(container, icons));
            definitions.AddUnitDefinition(new ProfileReferenceDefinition(container));
        }

        private void RegisterViews()
        {
            // Besides views, this step maps three presenters: node-specific options, log-row
            // details and runtime chart. Those presenters are missing whenever this step fails.
            // LogRowDetailsView, ConflictDialogView and NodeSpecificOptionsView are registered by
            // concrete type, with no interface.
            container.RegisterType<IDetailsStatusPortletView, DetailsStatusPortletView>()
                .RegisterType<IBreakpointsView, BreakpointsView>()
                .RegisterType<IJobOptionsView, JobOptionsView>()
                .RegisterType<INewJobOptionsView, NewJobOptionsView>()
                .RegisterType<IExternalDataProviderOptionsView, ExternalDataProviderOptionsView>()
                .RegisterType<IForkLoopIterationsView, ForkLoopIterationsView>()
                .RegisterType<IInputsView, InputsView>()
                .RegisterType<IRuntimeChartPortletView, RuntimeChartPortletView>()
                .RegisterType<IFlowNodeToolbar, FlowNodeToolbar>()
                .RegisterType<IEditorStatusView, EditorStatusView>()
                .RegisterType<LogRowDetailsView>()
                .RegisterType<ConflictDialogView>()
                .RegisterType<IColumnMappingsView, ColumnMappingsView>()
                .RegisterType<NodeSpecificOptionsView>()
                .RegisterType<INodeSpecificOptionsPresenter, NodeSpecificOptionsPresenter>()
                .RegisterType<ILogRowDetailsDialogPresenter, LogRowDetailsDialogPresenter>()
                .RegisterType<IRuntimeChartPortletPresenter, RuntimeChartPortletPresenter>();
        }
    }
}
