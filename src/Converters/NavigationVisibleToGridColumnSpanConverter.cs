/*
 * Converts a navigation-visible flag into a grid column span for one-way bindings: a false flag
 * widens the element to three columns, and anything else keeps one.
 */
using System;
using System.Windows.Data;

namespace FendeVel.Unity.Jobs.Converters
{
    public class NavigationVisibleToGridColumnSpanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            if( value == null )
            {
                return 1;
            }

            // Only a boxed bool false gives 3; null, true and non-bool values all fall through to
            // 1.
            if( value is bool && ( bool )value == false )
            {
                return 3;
            }

            return 1;
            
        }

        /// <summary>
        /// This always throws, so the binding must not write back.
        /// </summary>
        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
