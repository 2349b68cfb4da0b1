// Stand-in for the host studio's controls (Unity.Common): only what this module's XAML and code use.
using System.Windows.Controls;

namespace FendeVel.Unity.Common.Controls
{
    /// <summary>Text box of the host that the module's views use for numbers.</summary>
    public class NumericTextBox : TextBox
    {
    }
}
