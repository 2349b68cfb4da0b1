/*
 * Turns a LogDetail level into the text shown for it, for one-way bindings; ConvertBack is not
 * supported and throws.
 */
using System;
using System.Windows.Data;
using FendeVel.Unity.Common.Views.ProgressLog;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.Views.LogView
{
    public class LogDetailTextConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // Null and any other non-LogDetail value give an empty string rather than an
            // exception.
            if( ! ( value is LogDetail ) )
            {
                return "";
            }

            switch( ( LogDetail )value )
            {
                case LogDetail.All:
                    return "All entries";

                case LogDetail.Warnings:
                    return "Errors and warnings";

                case LogDetail.Errors:
                    return "Errors only";

                // Values outside All, Warnings and Errors, such as an integer cast to LogDetail,
                // also map to empty text.
                default:
                    return "";
            }
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
