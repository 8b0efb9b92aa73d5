/*
 * A toolbar toggle for horizontal markers whose visual state follows two bool dependency
 * properties: IsChecked picks OnState or OffState, and IsGrayedOut switches to grayedOutState.
 * When IsGrayedOut is cleared, the control goes back to the state IsChecked calls for. Each
 * instance registers itself with the shared CommonUIErrorManager under its own anchor tag. A click
 * while the control is grayed out posts an informational notification to that anchor. The anchor
 * is added in the constructor and again on Loaded, and removed on Unloaded.
 */
using Keysight.BenchVue.Common.Resources.Resources;
using Keysight.BenchVue.Common.UI.ErrorManager;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    /// <summary>
    /// Interaction logic for HorizontalMarkersTool.xaml
    /// </summary>
    public partial class HorizontalMarkersTool : UserControl
    {
        /// <summary>
        /// The tag is set once per instance in GenerateErrorTag and never changes. That lets the
        /// add and remove calls on the error manager always refer to the same anchor.
        /// </summary>
        private string _errorAnchorTag;

        public HorizontalMarkersTool()
        {
            InitializeComponent();
            // This must run before AddErrorAnchor, because until it runs the tag is still null.
            GenerateErrorTag();

            CommonUIErrorManager.Instance.AddErrorAnchor(_errorAnchorTag, this);

            this.Loaded += HorizontalMarkersTool_Loaded;
            this.Unloaded += HorizontalMarkersTool_Unloaded;
        }

        private void HorizontalMarkersTool_Loaded(object sender, RoutedEventArgs e)
        {
            // A control loaded again after an unload gets back the anchor the unload dropped.
            CommonUIErrorManager.Instance.AddErrorAnchor(_errorAnchorTag, this);
        }

        private void HorizontalMarkersTool_Unloaded(object sender, RoutedEventArgs e)
        {
            // This drops the anchor while the control is out of the visual tree. The Loaded
            // handler adds it back.
            CommonUIErrorManager.Instance.RemoveAnchor(_errorAnchorTag);
        }

        #region Dependency Properties

        public static readonly DependencyProperty IsCheckedProperty
            = DependencyProperty.Register("IsChecked", typeof(bool), typeof(HorizontalMarkersTool), new UIPropertyMetadata(false, HandleIsCheckedChanged));

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// This goes straight to OnState or OffState for the new value and does not check
        /// IsGrayedOut first.
        /// </summary>
        public static void HandleIsCheckedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            HorizontalMarkersTool tool = obj as HorizontalMarkersTool;

            bool IsChecked = (bool)args.NewValue;
            tool.SetOn(IsChecked);
        }


        public static readonly DependencyProperty CommandProperty
            = DependencyProperty.Register("Command", typeof(ICommand), typeof(HorizontalMarkersTool), new PropertyMetadata());

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly DependencyProperty IsGrayedOutProperty
            = DependencyProperty.Register("IsGrayedOut", typeof(bool), typeof(HorizontalMarkersTool), new UIPropertyMetadata(false, HandleIsGrayedOutChanged));

        public bool IsGrayedOut
        {
            get { return (bool)GetValue(IsGrayedOutProperty); }
            set { SetValue(IsGrayedOutProperty, value); }
        }

        /// <summary>
        /// There is no default value, so the message is null until it is set. MainButton_Click then
        /// falls back to a shared default string.
        /// </summary>
        public static readonly DependencyProperty CustomGrayoutMessageProperty
            = DependencyProperty.Register("CustomGrayoutMessage", typeof(string), typeof(HorizontalMarkersTool));

        public string CustomGrayoutMessage
        {
            get { return (string)GetValue(CustomGrayoutMessageProperty); }
            set { SetValue(CustomGrayoutMessageProperty, value); }
        }
        #endregion

        #region Private Methods

        private void MainButton_Click(object sender, RoutedEventArgs e)
        {
            // Clicks do nothing here unless the control is grayed out.
            if (IsGrayedOut)
            {
                // A null or empty custom message uses
                // CommonStrings.GrayoutMarkerToolDefaultMessage.
                string errorMessage = string.IsNullOrEmpty(CustomGrayoutMessage) ? CommonStrings.GrayoutMarkerToolDefaultMessage : CustomGrayoutMessage;

                // The notification carries this instance's anchor tag, so the error manager can
                // tie it to the anchor this control registered.
                CommonUIErrorManager.Instance.AddNotification(new NotificationMessageModel(_errorAnchorTag, CommonErrorSeverity.Informational, errorMessage));
            }
        }

        private static void HandleIsGrayedOutChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            HorizontalMarkersTool tool = obj as HorizontalMarkersTool;

            bool IsGrayedOut = (bool)args.NewValue;
            tool.SetGrayedUOutState(IsGrayedOut);
        }

        /// <summary>
        /// True shows the greyed-out state; false goes back to the On or Off state of IsChecked.
        /// </summary>
        private void SetGrayedUOutState(bool IsChecked)
        {
            // The parameter holds the new IsGrayedOut value despite its name.
            if (IsChecked)
            {
                VisualStateManager.GoToState(this, "grayedOutState", true);
            }
            else
            {
                // this.IsChecked reads the dependency property, not the parameter. For example, if
                // IsGrayedOut becomes false while IsChecked is true, the control goes to OnState.
                SetOn(this.IsChecked);
            }
        }

        private void SetOn(bool IsChecked)
        {
            if (IsChecked)
            {
                // The state names must match the visual states defined in the control's XAML.
                // Passing true plays any transitions defined there.
                VisualStateManager.GoToState(this, "OnState", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "OffState", true);
            }
        }

        private void GenerateErrorTag()
        {
            // The tag is the fixed prefix followed by a new GUID in its default hyphenated form.
            // This keeps the anchor keys of separate instances from colliding.
            _errorAnchorTag = "HorizontalMarkersToolbarControl" + Guid.NewGuid().ToString();
        }

        #endregion
    }
}
