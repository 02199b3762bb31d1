/*
 * Base model that tells data-bound listeners a property changed: derived models call
 * NotifyPropertyChanged with the property's name after setting a value.
 */
using System.ComponentModel; //necessary for INotifyPropertyChanged

namespace OfficeTextExpress.Common.MVP
{
    #region Model
    public class ModelBase : INotifyPropertyChanged
    {
        #region Constructor

        public ModelBase()
        {

        }
        ~ModelBase()
        {

        }
        #endregion

        #region OnPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event is null, so this check avoids a
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
    #endregion
}
