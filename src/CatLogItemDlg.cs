/*
 * Shows a command trace in a read-only text box inside a small window that appears as soon as it
 * is constructed. Callers set the content with SetText, which replaces the previous trace. The OK
 * button only hides the window, so one instance can be refilled and shown again.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    using System;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Display log item commands protocol in a dialog box
    /// </summary>
    public partial class CatLogItemDlg : Form
    {
        #region enumerations
        /// <summary>
        /// delegate used to update the logItem display
        /// </summary>
        /// <param name="text"></param>
        /// <param name="description"></param>
        private delegate void FillErrorPanel(StringBuilder text, string description);

        #endregion

        #region constructors

        /// <summary>
        /// Build the error panel explaining the way to solve the problem
        /// </summary>
        public CatLogItemDlg()
        {
            InitializeComponent();

            this.ShowInTaskbar = false;
            // Constructing the dialog displays it without blocking, so callers need not call Show
            // themselves.
            this.Show();
        }

        #endregion

        #region methods

        /// <summary>
        /// Set the invalid object text
        /// </summary>
        /// <param name="text"></param>
        public void SetText(string text)
        {
            // Null and empty traces both show the placeholder, so the box is never left blank.
            if (String.IsNullOrEmpty(text))
                text = "No trace.";
            richTextBox1.Clear();
            richTextBox1.AppendText(text);
        }

        /// <summary>
        /// hide the current error panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void button1_Click(object sender, EventArgs e)
        {
            // Hides rather than closes, so the form is not disposed and can be shown again.
            Hide();
        }

        /// <summary>
        /// Set the text and title of the logItem window
        /// </summary>
        /// <param name="text"></param>
        /// <param name="description"></param>
        private void _FillErrorPanel(StringBuilder text, string description)
        {
            // Matches the FillErrorPanel delegate signature; a null text leaves both the content
            // and the title unchanged.
            if (text == null) return;
            SetText(text.ToString());
            Text = description;
        }
        #endregion
    }
}
