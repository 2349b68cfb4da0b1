/*
 * Asks how to resolve output fields that a step no longer produces but later steps read: each
 * field gets a resolution, either ConflictOptions.CONFLICT_REMOVE or the name of a new field to
 * rename it to. A field with no answer is left as it is.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FendeVel.Framework.Views.AbstractDialog;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.Jobs.Views.ConflictDialog
{
    public static class ConflictOptions
    {
        public const string CONFLICT_REMOVE = "(Remove)";
    }

    public interface IFieldResolution
    {
        string FieldName { get; }
        string Resolution { get; set; }
    }

    public class FieldResolution : IFieldResolution
    {
        public FieldResolution(string fieldName) { FieldName = fieldName; }
        public string FieldName { get; private set; }
        public string Resolution { get; set; }
    }

    public interface IConflictDialogPresenter
    {
        object Owner { get; set; }
        ObservableCollection<string> FieldNames { get; }
        ObservableCollection<string> AvailableFields { get; }
        IList<IFieldResolution> Resolutions { get; }
        bool Show();
    }

    public class ConflictDialogPresenter : AbstractDialogPresenter, IConflictDialogPresenter
    {
        private readonly List<IFieldResolution> resolutions = new List<IFieldResolution>();

        public ConflictDialogPresenter(IUnityContainer container, ConflictDialogView view) : base(container)
        {
            FieldNames = new ObservableCollection<string>();
            AvailableFields = new ObservableCollection<string>();
            FieldNames.CollectionChanged += (s, e) => SyncResolutions();
            AvailableFields.CollectionChanged += (s, e) => OnPropertyChanged("Choices");
            view.Model = this;
            Content = view;
        }

        public ObservableCollection<string> FieldNames { get; private set; }
        public ObservableCollection<string> AvailableFields { get; private set; }
        public IList<IFieldResolution> Resolutions { get { return resolutions; } }

        /// <summary>The remove option first, then the fields that could replace a dropped one.</summary>
        public IList<string> Choices
        {
            get { return new[] { ConflictOptions.CONFLICT_REMOVE }.Concat(AvailableFields).ToList(); }
        }

        private void SyncResolutions()
        {
            resolutions.RemoveAll(r => !FieldNames.Contains(r.FieldName));
            foreach (string name in FieldNames.Where(n => resolutions.All(r => r.FieldName != n)))
                resolutions.Add(new FieldResolution(name));
            OnPropertyChanged("Resolutions");
        }
    }
}
