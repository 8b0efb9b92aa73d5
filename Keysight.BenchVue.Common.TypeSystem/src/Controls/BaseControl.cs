/*
 * Serves as a WPF UserControl base that carries a control's identity (gadget type and unique key),
 * a Loader, sizing hints and a bindable TopBanner string. Its virtual hooks (ParamChangedHandler,
 * DisposeMe, ControlAddedOrRemoved, HelpFileHandle) all have empty bodies, so derived controls
 * override only the ones they need. Nothing in this class calls those hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    public class BaseControl : UserControl, IControl, ILoader, INotifyPropertyChanged
    {
        private enumGadgetType _eControlType;
        /// <summary>
        /// Starts at -1 and keeps that value until UniqueKey is set.
        /// </summary>
        private int _nKey = -1;


        #region  Constructor
        public BaseControl()
        {
        }

        /// <summary>
        /// Empty virtual hook that receives a Loader; the base does nothing, so any behavior comes
        /// from overrides.
        /// </summary>
        public virtual void ParamChangedHandler(Loader loader)
        {
        }

        public virtual void DisposeMe()
        {
        }

        #endregion



        #region Members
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

        /// <summary>
        /// Virtual auto-property with no initializer, so it is null until set, unlike
        /// BaseCtrlProperties, which creates a Loader up front.
        /// </summary>
        public virtual Loader Loader { get; set; }
        private string topBanner = "";
        public string TopBanner
        {
            get { return topBanner; }
            set
            {
                topBanner = value;
                // Fires on every set, even when the new value equals the old one.
                OnPropertyChanged("TopBanner");
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notification; they default to 0 and false until a
        /// derived class or caller assigns them.
        /// </summary>
        public double LaunchHeight { get; set; }

        public double LaunchWidth { get; set; }

        public double DefaultHeight { get; set; }

        public double DefaultWidth { get; set; }

        public double MinControlHeight { get; set; }

        public double MinControlWidth { get; set; }

        public Boolean IsResizable { get; set; }
        #endregion


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local first, so a handler removed between the null check
            // and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                handler(this, args);
            }
        }

        #endregion

        #region IControl

        /// <summary>
        /// Empty virtual hook that gets a gadget type, whether it was added or removed, and a count
        /// for each gadget type.
        /// </summary>
        public virtual void ControlAddedOrRemoved(enumGadgetType enumGType, enumGadgetAddedOrRemoved enumGAddedOrRemoved, Dictionary<enumGadgetType, int> MapType2Count)
        {

        }

        public virtual void HelpFileHandle()
        {

        }

        #endregion
    }
}
