/*
 * Gathers ConvertFailure entries in an observable collection, so bound views update as each one is
 * added.
 */
using System.Collections.ObjectModel;

namespace FendeVel.Unity.Jobs.Converters
{
	public class ConversionFailure
	{
		private readonly ObservableCollection<ConvertFailure> _failures;

		public ConversionFailure()
		{
			_failures = new ObservableCollection<ConvertFailure>();
		}

		public void AddFailure(ConvertFailure failure)
		{
			_failures.Add(failure);
		}

		public ObservableCollection<ConvertFailure> Failures
		{
			get { return _failures; }
		}

		public bool HasFailures
		{
			// True once at least one failure has been added.
			get { return (_failures.Count > 0); }
		}
	}
}
