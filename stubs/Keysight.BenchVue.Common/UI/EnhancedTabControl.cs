// Stand-in for the outside control Keysight.BenchVue.Common.UI.Controls.EnhancedTabControl
// (assembly Keysight.BenchVue.Common): a collapsible host of one child.
using System.Windows;
using System.Windows.Controls;

namespace Keysight.BenchVue.Common.UI.Controls
{
    public class EnhancedTabControl : ContentControl
    {
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            "IsExpanded", typeof(bool), typeof(EnhancedTabControl), new PropertyMetadata(true, OnIsExpandedChanged));

        /// <summary>
        /// While false, the child is collapsed.
        /// </summary>
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var child = ((EnhancedTabControl)d).Content as UIElement;
            if (child != null)
            {
                child.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
