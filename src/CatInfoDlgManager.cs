/*
 * Gives static access to the IDE status bar, which is fetched lazily from the DTE automation
 * object through the shared tool services provider and then cached. Update and clear calls do
 * nothing while no status bar is available.
 */
namespace QuavaNex.VisualStudio.CATSCMBase
{
    using EnvDTE;
    using EnvDTE80;

    public class CatInfoDlgManager
    {
        private static readonly CatInfoDlgManager InfoDlgManager = new CatInfoDlgManager();

        /// <summary>
        /// la référence à la barre de status de VS
        /// </summary>
        public static StatusBar StatusBar
        {
            get
            {
                // The lookup is retried on each access until a provider exists and yields a status
                // bar; after that the cached one is reused.
                if (_statusbar == null && CatToolServices.Instance.ServiceProvider != null)
                {
                    DTE2 ide = (DTE2)CatToolServices.Instance.ServiceProvider.GetService(typeof(DTE));
                    if (ide!=null)
                        _statusbar = ide.StatusBar;
                }
                return _statusbar;
            }
            set
            {
                // Setting a value replaces the cache; setting null makes the next read look it up
                // again.
                _statusbar = value;
            }
        }
        private static StatusBar _statusbar;


        /// <summary>
        /// mise à jour du status de VS
        /// </summary>
        /// <param name="newText"></param>
        public static void UpdateStatusBar(string newText)
        {
            if (StatusBar!=null)
                StatusBar.Text = newText;
        }

        /// <summary>
        /// effacement du status de VS
        /// </summary>
        public static void ClearStatusBar()
        {
            if (StatusBar != null)
                StatusBar.Clear();
        }

        #region constructors
        [System.Diagnostics.DebuggerStepThrough]
        public static CatInfoDlgManager Instance()
        {
            return InfoDlgManager;
        }

        #endregion

    }
}
