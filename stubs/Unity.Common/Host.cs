// Stand-in for the host studio's start-up: the services the studio puts in its container before
// it loads a module.
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Views.BasicProperties;
using FendeVel.Unity.Common.Views.InputsOutputs;
using FendeVel.Unity.Common.Views.JobLogView;
using FendeVel.Unity.Common.Views.Message;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using FendeVel.Unity.Common.Views.ViewStack;
using FendeVel.Unity.WorkFlowModel.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.Common
{
    public static class HostServices
    {
        public static IUnityContainer RegisterStandIns(IUnityContainer container)
        {
            return container
                .RegisterInstance<IEventAggregator>(new EventAggregator())
                .RegisterInstance<IRegionManager>(new RegionManager())
                .RegisterInstance<IUnitDefinitionService>(new UnitDefinitionService())
                .RegisterInstance<IApplicationInformationService>(new ApplicationInformationService("Data Management Studio"))
                .RegisterInstance<IFoldersService>(new FoldersService())
                .RegisterInstance<IMessageBoxService>(new MessageBoxService())
                .RegisterInstance<ICommands>(new Commands.Commands())
                .RegisterInstance<IRunStatusManagerService>(new RunStatusManagerService())
                .RegisterInstance<IViewStackPresenter>(new ViewStackPresenter())
                .RegisterInstance<IEngineService>(new EngineService())
                .RegisterType<IIconService, IconService>()
                .RegisterType<IUndoManager, UndoManager>()
                .RegisterType<IDFGuiPluginService, DFGuiPluginService>()
                .RegisterType<IManagementServersService, ManagementServersService>()
                .RegisterType<IDMSJobEntity, DMSJobEntity>()
                .RegisterType<IRunService, RunService>()
                .RegisterType<IJobIconService, JobIconService>()
                .RegisterType<IHelpPresenter, HelpPresenter>()
                .RegisterType<IMessagePromptPresenter, MessagePromptPresenter>()
                .RegisterType<IPropertiesView, PropertiesView>()
                .RegisterType<IWorkFlowService, WorkFlowService>()
                .RegisterType<INodeParameterPM, NodeParameterPM>()
                .RegisterType<ITableNodeParameterPM, TableNodeParameterPM>()
                .RegisterType<ISourceBindingPresenter, SourceBindingPresenter>()
                .RegisterType<IProgressIndicatorPresenter, ProgressIndicatorPresenter>()
                .RegisterType<ILogDialogPresenter, LogDialogPresenter>();
        }
    }
}
