/*
 * A user control that shows whichever chart view is assigned to its ChartViewContent dependency
 * property. The property's change callback copies each new value into the ChartContentPresenter
 * named in the XAML, and a null value clears the presenter, so the hosted chart always matches the
 * property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    /// <summary>
    /// Interaction logic for DatalogChartCommonViewLarge.xaml
    /// </summary>
    public partial class DatalogChartCommonViewLarge : UserControl
    {
        public DatalogChartCommonViewLarge()
        {
            this.InitializeComponent();
            this.Loaded += DatalogChartCommonViewLarge_Loaded;
        }

        private void DatalogChartCommonViewLarge_Loaded(object sender, RoutedEventArgs e)
        {

        }

        #region Template Content Properties
        public System.Windows.Controls.UserControl ChartViewContent
        {
            get { return (System.Windows.Controls.UserControl)GetValue(ChartViewContentProperty); }
            set { SetValue(ChartViewContentProperty, value); }
        }
        #endregion

        #region Template Content Dependency Properties
        /// <summary>
        /// Defaults to null. WPF calls HandleChartViewContentPropertyChanged only when the value
        /// actually changes, so assigning the same instance again leaves the presenter alone.
        /// </summary>
        public static readonly DependencyProperty ChartViewContentProperty =
            DependencyProperty.Register("ChartViewContent", typeof(System.Windows.Controls.UserControl), typeof(DatalogChartCommonViewLarge),
            new UIPropertyMetadata(null, HandleChartViewContentPropertyChanged));
        #endregion

        #region Template Content PropertyChanged Handlers
        public static void HandleChartViewContentPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // A direct cast is enough because the callback is registered only in this type's
            // metadata.
            DatalogChartCommonViewLarge view = (DatalogChartCommonViewLarge)obj;
            if (args.NewValue != null)
            {
                // The property is typed as UserControl, so WPF rejects any other type before it
                // reaches this callback.
                UserControl userCtrl = (UserControl)args.NewValue;
                view.ChartContentPresenter.Content = userCtrl;
            }
            else
            {
                view.ChartContentPresenter.Content = null;
            }
        }
        #endregion
    }
}
