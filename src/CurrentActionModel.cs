/*
 * Holds a two-level progress text for data binding. Setting MacroAction or MicroAction stores the
 * text and raises PropertyChanged with that property's name. Setting MacroAction also recomputes
 * isVisible, so a bound view shows only while MacroAction has text.
 */
using System.ComponentModel;
using System.Windows;

namespace QuavaNex.VisualStudio.CATSCMBase
{
    public class CurrentActionModel : INotifyPropertyChanged
    {
        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Fields

        private string _MacroAction;

        private string _MicroAction;

        #endregion

        #region Public Properties

        public virtual string MacroAction
        {
            get
            {
                return _MacroAction;
            }

            set
            {
                _MacroAction = value;
                OnPropertyChanged("MacroAction");
                // Runs after the MacroAction notice, so every set raises "MacroAction" and then
                // "isVisible" even if nothing changed. Null or "" gives Hidden, and any other text
                // gives Visible.
                isVisible = string.IsNullOrEmpty(_MacroAction) ? Visibility.Hidden : Visibility.Visible;
            }
        }

        public virtual string MicroAction
        {
            get
            {
                return _MicroAction;
            }

            set
            {
                _MicroAction = value;
                OnPropertyChanged("MicroAction");
            }
        }

        public virtual Visibility isVisible
        {
            get
            {
                return _isVisible;
            }

            set
            {
                _isVisible = value;
                OnPropertyChanged("isVisible");
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Starts Hidden to match the null MacroAction before any set.
        /// </summary>
        private Visibility _isVisible = Visibility.Hidden;

        #endregion

        #region Protected Methods

        protected void OnPropertyChanged(string name)
        {
            // Copied to a local first so that a handler removed between the null check and the
            // call cannot cause a null reference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}
