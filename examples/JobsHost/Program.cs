// Example host: starts the module in a container of host stand-ins, prints the node catalogue and
// shows the status of a management-server run read from the history file given on the command line.
using System;
using System.IO;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Jobs;
using FendeVel.Unity.Jobs.Services;
using Microsoft.Practices.Unity;

class Program
{
    static int Main(string[] args)
    {
        // The module and the catalogue loop both use this one container. IUnitDefinitionService is
        // resolved below but never registered by the module, so it must already be resolvable from
        // what RegisterStandIns returns.
        IUnityContainer container = HostServices.RegisterStandIns(new UnityContainer());
        try
        {
            // Initialize registers the views last. If their WPF types fail to load here, the
            // presenters, services and node definitions are already in the container, and the
            // catalogue below still prints.
            new JobsModule(container).Initialize();
        }
        catch (Exception e) when (e is FileNotFoundException || e is TypeLoadException)
        {
            Console.WriteLine("WPF is not available here, so the module's views were not registered.");
        }

        foreach (IUnitDefinition d in container.Resolve<IUnitDefinitionService>().UnitDefinitions)
        {
            // The type, name and category columns are left-aligned to 22, 36 and 14 characters,
            // and the two positions are right-aligned to 2. The last column reads the non-public
            // instance property MFCDllName by reflection. When the definition's type has no such
            // property, ?. yields null and the column prints empty.
            Console.WriteLine("{0,-22} {1,-36} {2,-14} node {3,2} category {4,2} {5}",
                d.Type, d.Name, d.Category, d.RequestedNodePosition, d.RequestedCategoryPosition,
                d.GetType().GetProperty("MFCDllName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(d));
        }

        if (args.Length > 0)
        {
            // A relative argument is first made absolute against the current directory. For
            // runs\42.hist, its folder becomes the ManagementServerFolder setting and the history
            // is named 42, without folder or extension.
            string historyFile = Path.GetFullPath(args[0]);
            FendeVel.Unity.Common.Properties.Settings.Default.ManagementServerFolder = Path.GetDirectoryName(historyFile);
            var history = new DMSRunHistory(Path.GetFileNameWithoutExtension(historyFile));
            IDMSJobEntity status = container.Resolve<IDMSJobViewService>().ViewJob(history);
            Console.WriteLine("{0}: {1} ({2}), path {3}", status.Name, status.Type, history.RunState, status.Path);
            Console.WriteLine(status.Content);
        }
        // Returns 0 even when the module's views could not be registered.
        return 0;
    }
}
