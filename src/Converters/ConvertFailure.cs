/*
 * Holds one failed conversion for display: the name, its type, the error text and a type icon.
 */
using System;
using System.Windows.Media;

namespace FendeVel.Unity.Jobs.Converters
{
	public class ConvertFailure
	{
        private string _type;

		public ConvertFailure(string name, string type, string error, ImageSource image)
		{
			Name = name;
			Type = type;
			Error = error;
			TypeIcon = image;
		}

		public string Name { get; set; }

		public string Type
		{
			get
			{
				return _type;
			}
			set
			{
				if (_type == value)
				{
					return;
				}
                // Stores the visual form of the type, and the early return compares the incoming
                // value with that stored form.
                _type = Common.Objects.ObjectTypes.ConvertToVisualType(value);
			}
		}

		public ImageSource TypeIcon { get; set; }

		public string Error { get; set; }
	}
}
