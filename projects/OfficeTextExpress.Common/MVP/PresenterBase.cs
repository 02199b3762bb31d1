/*
 * Base presenter that holds one view and one model and raises PropertyChanged for its own changes.
 * The model can be given at construction or assigned later through Model, while View is set only
 * through its property. Assigning either property stores the value as given, null included, and
 * raises no change notification.
 */
using System.ComponentModel; //necessary for INotifyPropertyChanged

namespace OfficeTextExpress.Common.MVP
{
    #region Presenter
    public class PresenterBase : INotifyPropertyChanged
    {
        #region Fields
        IViewBase _view;
        ModelBase _model;
        #endregion

        #region Constructor

        public PresenterBase()
        {

        }
        /// <summary>
        /// Runs the parameterless constructor first, then stores the model.
        /// </summary>
        public PresenterBase(ModelBase model) : this()
        {
            _model = model;
        }
        ~PresenterBase()
        {

        }
        #endregion

        #region Public Properties
        public IViewBase View
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
            }
        }
        public ModelBase Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
            }
        }
        #endregion

        #region Events

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Derived presenters pass the changed property's name; nothing is raised when no handler
        /// is subscribed.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
    #endregion
}
