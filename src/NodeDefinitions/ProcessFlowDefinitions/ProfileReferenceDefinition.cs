/*
 * Defines the process-flow node that references a profile job: its name, icons, category, ordering
 * and help page, and how the referenced profile is found through the PROFILE_URI input parameter.
 * GetReferencePath reads that parameter's stored value, and GetReferencePathUrl turns it into a
 * PathURL in the node's own repository with the ProfileJob type. When a referenced profile exists,
 * opening the node publishes it through the event aggregator, or shows a warning if the job is not
 * editable. Otherwise the default action shows the profile node presenter.
 */
#region Using directives

using System;
using System.Windows;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Jobs.Editor.Profile;
using FendeVel.Unity.Jobs.Editor.WorkFlowTabView;
using FendeVel.Unity.Jobs.NodeDefinitions;
using FendeVel.Unity.Jobs.Objects;
using FendeVel.Unity.Jobs.Properties;
using FendeVel.Unity.Jobs.Services;
using FendeVel.Unity.WorkFlowModel.Objects;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Repository;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Events;

#endregion  // Using directives.

namespace FendeVel.Unity.Jobs.NodeDefinitions.ProcessFlowDefinitions
{
  public class ProfileReferenceDefinition
    : AbstractReferenceUnitDefinition,
    IWorkFlowUnitDefinition
  {
      /// <summary>
      /// Kept so that Open can resolve the message box service later; it is the same container that
      /// is passed to the base.
      /// </summary>
      private IUnityContainer container;
      /// <summary>
      /// Instantiate a new ProfileReferenceDefinition
      /// </summary>
      /// <param name="container"></param>
      public ProfileReferenceDefinition(IUnityContainer container)
          : base(container)
      {
          this.Name = Resources.ProfileReferenceDefinitionName;
          this.Description = Resources.ProfileReferenceDefinitionDescription;
          this.Type = "PROFILE_NODE";
          IIconService iconSvc = container.Resolve<IIconService>();
          this.Icon16 = iconSvc.GetIconUri("Nodes/ProfileReference16.png");
          this.Icon24 = iconSvc.GetIconUri("Nodes/ProfileReference24.png");
          this.Category = Resources.UtilitiesCategoryName;
          // Ordering hints: position 10 among the nodes of its category, and position 0 for the
          // category itself.
          this.RequestedNodePosition = 10;
          this.RequestedCategoryPosition = 0;
          this.container = container;
          this.HelpFile = "dfDMStd_CFProfileRef.html";
      }

    /// <summary>
    /// The parameter on the node that holds the repository path to the referenced object.
    /// </summary>
    public override String PathParameterName
    {
      get { return "PROFILE_URI"; }
    }


    /// <summary>
    /// The object type of the repository object being referenced, i.e. - DataJob.
    /// </summary>
    public override string ReferenceObjectType
    {
      get { return "ProfileJob"; }
    }


    /// <summary>
    /// Explicit IUnitDefinition implementation that forwards to the override, so callers going
    /// through that interface also get ProfileJob.
    /// </summary>
    string IUnitDefinition.ReferenceObjectType
    {
      get { return ReferenceObjectType; }
    }


    /// <summary>
    /// This function returns the URL to the referenced object, if one exists.
    /// </summary>
    /// <param name="node">The node to find the referenced object on.</param>
    /// <param name="container">The container to use for retrieveing any other items necessary.</param>
    /// <returns></returns>
    public override string GetReferencePath(INode node, IUnityContainer container)
    {
      string referenceUri = null;

      // Make sure we have the correct parameter.
      if (node.GetInputParameter("PROFILE_URI") is IStringNodeParameter)
      {
        IStringNodeParameter param = (IStringNodeParameter)node.GetInputParameter("PROFILE_URI");
        // A parameter flagged as a resource yields no path. The method then returns null, as it
        // also does when the parameter is missing or is not a string parameter.
        if (!param.IsResource)
        {
            referenceUri = param.DefaultValue;
        }
      }
      return referenceUri;
    }


    /// <summary>
    /// Get the reference Path URL if there is one.
    /// </summary>
    /// <param name="node">The node to find the referenced object on.</param>
    /// <param name="container">The container to use for retrieveing any other items necessary.</param>
    /// <returns>The PathURL of the reference, null if none exists.</returns>
    public override PathURL GetReferencePathUrl(INode node, IUnityContainer container)
    {
      string referencePath = GetReferencePath(node, container);
      if (!String.IsNullOrEmpty(referencePath))
      {
        // Only the path part of the parsed value is used. The repository name comes from the
        // node's flow container and the type is fixed to ProfileJob. An empty path, or one that
        // fails to parse, gives null.
        PathURL pathUrl = PathURL.ParsePathURL(referencePath);
        if (pathUrl != null)
        {
          return PathURL.GetPathURL(node.FlowContainer.RepositoryName, pathUrl.Path, ReferenceObjectType);
        }
      }
      return null;
    }

    
    /// <summary>
    /// This function defines the default action.
    /// It will create an new profile and set the given node as the current entity.
    /// </summary>
    /// <param name="eventArgs">The event arguments.</param>
    /// <returns>True.</returns>
    public override bool DefaultAction(INodeActionEventArgs eventArgs)
    {
        // The presenter comes from the base class's view stack helper. It is then set to use
        // PROFILE_URI as its path parameter, with an editable name and a visible, editable
        // location.
        IProfileNodePresenter profilePresenter = (IProfileNodePresenter)GetViewStackItem(typeof(IProfileNodePresenter), eventArgs);
        profilePresenter.PathType = PathParameterName;
        profilePresenter.ReadOnlyName = false;
        profilePresenter.ShowLocation = true;
        profilePresenter.ReadOnlyLocation = false;

        // The method reports true whatever the user then does in the shown presenter.
        this.ShowViewStackItem(profilePresenter, eventArgs);

        return true;
    }

    /// <summary>
    /// This function defines what to do when the node is opened
    /// It detemines if the node is referencing a profile, if not 
    /// the default action is ran.  Otherwise it will send the 
    /// profile referenced to the InstantiateEntityDocumentPresenters
    /// eventAggregator for opening the profile and creating it.
    /// </summary>
    /// <param name="eventArgs">The event arguments.</param>
    public override void Open(INodeActionEventArgs eventArgs)
    {
        
        IRepositoryEntity referencedEntity = this.GetReferencedEntity(eventArgs.Node, eventArgs.JobContainer);

        if (referencedEntity != null)
        {
            IMessageBoxService msgBoxSvc;

            // A job that is not editable gets a warning, and the profile is not opened.
            if (eventArgs.IsEditable == false)
            {
                msgBoxSvc = this.container.Resolve<IMessageBoxService>();
                msgBoxSvc.Show(Resources.ProfileRunningMessageBoxText, Resources.ProfileRunningMessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The aggregator is resolved from the job's container, so the open request reaches the
            // subscribers registered there.
            IEventAggregator aggregator = eventArgs.JobContainer.Resolve<IEventAggregator>();
            aggregator.GetEvent<OpenEntityEvent>().Publish(referencedEntity);            
        }
        else
        {
            IWorkFlowTabPresenter presenter = eventArgs.JobContainer.Resolve<IWorkFlowTabPresenter>();
            // With no referenced profile, fall back to the presenter so the user can set the
            // profile's name and location.
            DefaultAction(eventArgs);
        }
    }


  }
}
