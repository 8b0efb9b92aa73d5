/*
 * Serves as a UserControl base for property panels, holding a gadget type, a unique key, a Loader,
 * a TopBanner string that raises PropertyChanged, and a settable paramChangedDelegate. The Loader
 * is created at construction, so it is non-null until someone assigns another value. The virtual
 * InitializePropertyControl and DisposeMe hooks have empty bodies for subclasses to override.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    public class BaseCtrlProperties : UserControl, IControlProperties, ILoader, INotifyPropertyChanged
    {
        public ParamChangedDelegate paramChangedDelegate { get; set; }
        private enumGadgetType _eControlType;

        /// <summary>
        /// Starts at -1 and keeps that value until UniqueKey is set.
        /// </summary>
        private int _nKey = -1;

        /// <summary>
        /// Created eagerly, so Loader never starts out null.
        /// </summary>
        private Loader oLoader = new Loader();

        public BaseCtrlProperties()
        {
        }

        public virtual void InitializePropertyControl()
        {
        }

        public virtual void DisposeMe()
        {
        }

        public enumGadgetType ControlType
        {
            get
            {
                return _eControlType;
            }
            set
            {
                _eControlType = value;
            }
        }

        public int UniqueKey
        {
            get { return _nKey; }
            set { _nKey = value; }
        }

        public Loader Loader
        {
            get { return oLoader; }
            set { oLoader = value; }
        }

        public string TopBanner
        {
            set
            {
                _TopBanner = value;
                // Notifies on every set, even when the value is unchanged.
                NotifyPropertyChanged("TopBanner");
            }

            get
            {
                return _TopBanner;
            }
        }
        string _TopBanner;
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private rather than virtual, so subclasses cannot change how notifications are raised.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
