/*
 * The status line under a job editor: a short message about the job.
 */
using System.Windows.Controls;
using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.Jobs.Views.EditorStatusView
{
    public interface IEditorStatusView : IView
    {
        string Message { get; set; }
    }

    /// <summary>
    /// Shows its Message in a single text block, which is the control's whole content.
    /// </summary>
    public class EditorStatusView : UserControl, IEditorStatusView
    {
        private readonly TextBlock text = new TextBlock();

        public EditorStatusView() { Content = text; }

        /// <summary>
        /// Reads and writes the text block directly; nothing is bound, so setting the Model does
        /// not change the message.
        /// </summary>
        public string Message
        {
            get { return text.Text; }
            set { text.Text = value; }
        }

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
