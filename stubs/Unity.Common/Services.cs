// Stand-in for the host studio's repository, services and events (FendeVel.Unity.Common.Objects,
// .Events, .Services, .Services.Job, FendeVel.Unity.Repository): only the members Unity.Jobs calls,
// with working bodies (an in-memory repository that stores content, a message-box service that
// records what it was asked).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Repository;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.Repository
{
    /// <summary>A repository path: "repository:/folder/name" with an object type.</summary>
    public class PathURL
    {
        public string RepositoryName { get; private set; }
        public string Path { get; private set; }
        public string Type { get; private set; }

        public static PathURL GetPathURL(string repositoryName, string path, string type)
        {
            return new PathURL { RepositoryName = repositoryName, Path = path, Type = type };
        }

        /// <summary>Null unless the text is "repository:/path".</summary>
        public static PathURL ParsePathURL(string text)
        {
            int colon = text == null ? -1 : text.IndexOf(":/", StringComparison.Ordinal);
            if (colon <= 0) return null;
            return GetPathURL(text.Substring(0, colon), text.Substring(colon + 1), null);
        }

        public override string ToString() { return RepositoryName + ":" + Path; }
    }
}

namespace FendeVel.Unity.Common.Objects
{
    public interface IEntity
    {
        string Name { get; set; }
        string ID { get; set; }
        string Type { get; set; }
    }

    public interface IRepositoryEntity : IEntity
    {
        PathURL Path { get; }
        object GetAttributeValue(string name);
    }

    public class RepositoryEntity : IRepositoryEntity
    {
        public RepositoryEntity(PathURL path, string type)
        {
            Path = path;
            Type = type;
            Name = path.Path.Substring(path.Path.LastIndexOf('/') + 1);
            Attributes = new Dictionary<string, object>();
        }

        public string Name { get; set; }
        public string ID { get; set; }
        public string Type { get; set; }
        public PathURL Path { get; private set; }
        public IDictionary<string, object> Attributes { get; private set; }

        public object GetAttributeValue(string name)
        {
            object value;
            return Attributes.TryGetValue(name, out value) ? value : null;
        }
    }

    public static class ObjectTypes
    {
        /// <summary>"DataJob" becomes "Data Job": a space before each inner capital.</summary>
        public static string ConvertToVisualType(string type)
        {
            if (type == null) return null;
            return string.Concat(type.Select((c, i) => i > 0 && char.IsUpper(c) && !char.IsUpper(type[i - 1]) ? " " + c : c.ToString()));
        }
    }
}

namespace FendeVel.Unity.Common.Events
{
    public class OpenEntityEvent : CompositePresentationEvent<IEntity> { }

    public class SaveJobEvent : CompositePresentationEvent<string> { }
}

namespace FendeVel.Unity.Common.Services
{
    using System.Windows;
    using FendeVel.Unity.Common.Services.Job;
    using FendeVel.Unity.DotNetCurVer.WorkFlowModel;
    using FendeVel.Unity.EngineWrapper;
    using FendeVel.Unity.WorkFlowModel.Objects;
    using Microsoft.Practices.Unity;

    public interface IIconService
    {
        Uri GetIconUri(string relativePath);
    }

    /// <summary>Icons live in the host's image assembly, under Images/.</summary>
    public class IconService : IIconService
    {
        public const string ImageAssembly = "Unity.Images";

        static IconService()
        {
            // WPF registers the pack scheme when it loads; without it, register it here.
            if (!UriParser.IsKnownScheme("pack"))
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
        }

        public Uri GetIconUri(string relativePath)
        {
            return new Uri("pack://application:,,,/" + ImageAssembly + ";component/Images/" + relativePath);
        }
    }

    /// <summary>
    /// The WPF-typed members of the icon and message-box services. They are extension methods, so
    /// the services themselves load where WPF does not run.
    /// </summary>
    public static class WpfServiceExtensions
    {
        public static System.Windows.Media.ImageSource GetIcon(this IIconService svc, string relativePath)
        {
            return System.Windows.Media.Imaging.BitmapFrame.Create(svc.GetIconUri(relativePath));
        }

        public static System.Windows.Media.ImageSource GetActionIcon(this IIconService svc, string fileName)
        {
            return svc.GetIcon("Actions/" + fileName);
        }

        public static System.Windows.Media.ImageSource GetSystemImage(this IIconService svc, MessageBoxImage image)
        {
            return svc.GetIcon("System/" + image + "32.png");
        }

        public static MessageBoxResult Show(this IMessageBoxService svc, string text, string caption, MessageBoxButton buttons, MessageBoxImage image)
        {
            return (MessageBoxResult)svc.Ask(text, caption, (int)buttons, (int)image);
        }
    }

    public interface IMessageBoxService
    {
        void Show(string text, string caption);

        /// <summary>Asks with the given MessageBoxButton and MessageBoxImage values; gives a MessageBoxResult value.</summary>
        int Ask(string text, string caption, int buttons, int image);
    }

    /// <summary>Records each message; answers with the MessageBoxResult value queued in Answers, else None (0).</summary>
    public class MessageBoxService : IMessageBoxService
    {
        public readonly List<string> Shown = new List<string>();
        public readonly Queue<int> Answers = new Queue<int>();

        public void Show(string text, string caption)
        {
            Shown.Add(caption + ": " + text);
        }

        public int Ask(string text, string caption, int buttons, int image)
        {
            Show(text, caption);
            return Answers.Count > 0 ? Answers.Dequeue() : 0;
        }
    }

    public interface IFoldersService
    {
        bool SetContent(IRepositoryEntity entity, string content, out string error);
        string GetContent(IRepositoryEntity entity);
        IRepositoryEntity GetEntity(PathURL path);
        IRepositoryEntity GetEntityByFilePath(string filePath);
    }

    /// <summary>The repository kept in memory: entities by path, with their content.</summary>
    public class FoldersService : IFoldersService
    {
        private readonly Dictionary<string, IRepositoryEntity> entities = new Dictionary<string, IRepositoryEntity>();
        private readonly Dictionary<string, string> contents = new Dictionary<string, string>();

        public void Add(IRepositoryEntity entity) { entities[entity.Path.ToString()] = entity; }

        public bool SetContent(IRepositoryEntity entity, string content, out string error)
        {
            if (entity == null || !entities.ContainsKey(entity.Path.ToString()))
            {
                error = "No such entity in the repository.";
                return false;
            }
            contents[entity.Path.ToString()] = content;
            error = null;
            return true;
        }

        public string GetContent(IRepositoryEntity entity)
        {
            string content;
            return contents.TryGetValue(entity.Path.ToString(), out content) ? content : null;
        }

        public IRepositoryEntity GetEntity(PathURL path)
        {
            IRepositoryEntity entity;
            return entities.TryGetValue(path.ToString(), out entity) && (path.Type == null || entity.Type == path.Type) ? entity : null;
        }

        /// <summary>Files outside the repository (run-state files) are wrapped as entities.</summary>
        public IRepositoryEntity GetEntityByFilePath(string filePath)
        {
            IRepositoryEntity entity;
            if (entities.TryGetValue("file:" + filePath, out entity)) return entity;
            entity = new RepositoryEntity(PathURL.GetPathURL("file", filePath, "State"), "State");
            Add(entity);
            return entity;
        }
    }

    public interface IUnitDefinition
    {
        string Type { get; }
        string Name { get; }
        string Description { get; }
        Uri Icon16 { get; }
        Uri Icon24 { get; }
        string Category { get; }
        int RequestedNodePosition { get; }
        int RequestedCategoryPosition { get; }
        string HelpFile { get; }
        string ReferenceObjectType { get; }
        bool DefaultAction(INodeActionEventArgs eventArgs);
        void Open(INodeActionEventArgs eventArgs);
        IList<string> GetDetailsForNode(INode unitInstance);
        void DoExecutionPostProcessing(INode node, IUnityContainer container);
    }

    public interface IWorkFlowUnitDefinition : IUnitDefinition { }

    /// <summary>Shared part of node definitions: catalogue values and the view-stack helpers.</summary>
    public abstract class AbstractUnitDefinition : IUnitDefinition
    {
        private string type;

        protected AbstractUnitDefinition(IUnityContainer container) { OwningContainer = container; }

        protected IUnityContainer OwningContainer { get; private set; }

        public string Type
        {
            get { return type; }
            set { type = value; PostSetType(); }
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public Uri Icon16 { get; set; }
        public Uri Icon24 { get; set; }
        public string Category { get; set; }
        public int RequestedNodePosition { get; set; }
        public int RequestedCategoryPosition { get; set; }
        public string HelpFile { get; set; }
        public virtual string ReferenceObjectType { get { return null; } }

        protected virtual void PostSetType() { }

        /// <summary>With no dialog of its own a node shows its properties in the view stack.</summary>
        public virtual bool DefaultAction(INodeActionEventArgs eventArgs) { return false; }

        public virtual void Open(INodeActionEventArgs eventArgs) { DefaultAction(eventArgs); }

        public virtual IList<string> GetDetailsForNode(INode unitInstance) { return new List<string>(); }

        public virtual void DoExecutionPostProcessing(INode node, IUnityContainer container) { }

        protected object GetViewStackItem(Type presenterType, INodeActionEventArgs eventArgs)
        {
            return eventArgs.JobContainer.Resolve(presenterType);
        }

        protected void ShowViewStackItem(object presenter, INodeActionEventArgs eventArgs)
        {
            eventArgs.JobContainer.Resolve<FendeVel.Unity.Common.Views.ViewStack.IViewStackPresenter>().Push(presenter);
        }
    }

    /// <summary>A node that names a repository object through one of its parameters.</summary>
    public abstract class AbstractReferenceUnitDefinition : AbstractUnitDefinition
    {
        protected AbstractReferenceUnitDefinition(IUnityContainer container) : base(container) { }

        public abstract string PathParameterName { get; }
        public abstract string GetReferencePath(INode node, IUnityContainer container);
        public abstract PathURL GetReferencePathUrl(INode node, IUnityContainer container);

        public IRepositoryEntity GetReferencedEntity(INode node, IUnityContainer container)
        {
            PathURL url = GetReferencePathUrl(node, container);
            return url == null ? null : container.Resolve<IFoldersService>().GetEntity(url);
        }
    }

    public interface IUnitDefinitionService
    {
        IList<IUnitDefinition> UnitDefinitions { get; }
        void AddUnitDefinition(IUnitDefinition definition);
        IUnitDefinition GetUnitDefinition(string type);
    }

    public class UnitDefinitionService : IUnitDefinitionService
    {
        private readonly List<IUnitDefinition> definitions = new List<IUnitDefinition>();

        public IList<IUnitDefinition> UnitDefinitions { get { return definitions.AsReadOnly(); } }

        public void AddUnitDefinition(IUnitDefinition definition) { definitions.Add(definition); }

        public IUnitDefinition GetUnitDefinition(string type)
        {
            return definitions.FirstOrDefault(d => d.Type == type);
        }
    }

    /// <summary>The studio's native step plug-ins; none are loaded in this stand-in.</summary>
    public interface IDFGuiPluginService
    {
        INodeDefinition FindDefinition(string dllName, string type);
    }

    public class DFGuiPluginService : IDFGuiPluginService
    {
        public INodeDefinition FindDefinition(string dllName, string type) { return null; }
    }

    public interface IEngineService
    {
        IWorkFlowEngine WorkFlowEngine { get; }
    }

    public class EngineService : IEngineService
    {
        public EngineService() { WorkFlowEngine = new WorkFlowEngine(); }
        public IWorkFlowEngine WorkFlowEngine { get; private set; }
    }
}

namespace FendeVel.Unity.Common.Services
{
    public interface IApplicationInformationService
    {
        string ApplicationName { get; }
    }

    /// <summary>The studio's name as its settings give it.</summary>
    public class ApplicationInformationService : IApplicationInformationService
    {
        public ApplicationInformationService(string applicationName) { ApplicationName = applicationName; }
        public string ApplicationName { get; private set; }
    }
}
