/*
 * Builds the frame's visual tree in code and drives it from mouse events on the header. The
 * nullable _dragStart holds the drag state: it is set on a single press, advanced on each move and
 * cleared on release, with the mouse captured in between. Full view saves the frame's place and
 * size in _restoreBounds and puts them back on the next toggle. Owners subscribe to the close,
 * click, right-click and checking callbacks through the Register/UnRegister pairs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    /// <summary>
    /// Frame of one gadget on the workspace: a header with the gadget's caption, a minimize and a
    /// close button above the gadget itself. The header drags the frame; a double click on it
    /// toggles full view. Every callback is raised with the holder as sender.
    /// </summary>
    public class ControlHolderDAQ : UserControl, IControlHolder
    {
        /// <summary>
        /// True while the gadget fills its canvas; GraphicsCanvasDAQ clears it on a resize.
        /// </summary>
        internal bool _bFullView;
        /// <summary>
        /// Left, Top, Width and Height are saved on entering full view and restored on leaving it;
        /// Width and Height are the explicit values, so an unsized frame saves NaN and returns to
        /// automatic size.
        /// </summary>
        Rect _restoreBounds;
        bool _bMinimized;
        /// <summary>
        /// Canvas-relative pointer position at the last drag step; it is null whenever no drag is
        /// in progress, which Header_MouseMove checks first.
        /// </summary>
        Point? _dragStart;
        readonly Button _minimizeButton = new Button { Content = "_", Width = 20 };
        /// <summary>
        /// Callback fields stay null until registered; each is raised with ?.Invoke, so an
        /// unregistered event is skipped.
        /// </summary>
        CallbackOnDlgClose _onClose;
        ControlClicked _onClicked;
        GadgetSendToBackDelegate _onRightClicked;
        GadgetChecking _onChecking;

        public ControlHolderDAQ(BaseControl control, BaseIconButton iconButton = null)
        {
            Control = control;
            ControlType = control.ControlType;
            IsResizable = control.IsResizable;
            SelectionBrush = Brushes.DodgerBlue;
            DeSelectionBrush = Brushes.Gray;
            BorderBrush = DeSelectionBrush;
            BorderThickness = new Thickness(2);
            Background = Brushes.White;

            var caption = new TextBlock { Margin = new Thickness(4, 2, 4, 2) };
            // A binding rather than a copy, so the caption can follow later TopBanner changes.
            caption.SetBinding(TextBlock.TextProperty, new Binding("TopBanner") { Source = control });
            var closeButton = new Button { Content = "x", Width = 20 };
            closeButton.Click += (s, e) => _onClose?.Invoke(this);
            _minimizeButton.Click += (s, e) => { if (_bMinimized) Restore(); else Minimize(); };

            var header = new DockPanel { Background = Brushes.LightGray };
            // Right-docked children stack from the right edge in the order added, so close sits
            // outermost, then minimize; the icon button docks left by default, and the caption,
            // added last, fills the rest.
            DockPanel.SetDock(closeButton, Dock.Right);
            DockPanel.SetDock(_minimizeButton, Dock.Right);
            header.Children.Add(closeButton);
            header.Children.Add(_minimizeButton);
            if (iconButton != null)
            {
                header.Children.Add(iconButton);
            }
            header.Children.Add(caption);
            header.MouseLeftButtonDown += Header_MouseLeftButtonDown;
            header.MouseMove += Header_MouseMove;
            header.MouseLeftButtonUp += Header_MouseLeftButtonUp;

            var body = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            body.Children.Add(header);
            body.Children.Add(control);
            Content = body;

            // The tunneling Preview event is used so a click is reported even when the gadget
            // itself handles the press.
            PreviewMouseLeftButtonDown += (s, e) => _onClicked?.Invoke(this);
            MouseRightButtonUp += (s, e) => _onRightClicked?.Invoke(this);
        }

        public BaseControl Control { get; set; }

        public enumGadgetType ControlType { get; set; }

        public int UniqueKey { get; set; }

        public bool IsResizable { get; set; }

        public Brush SelectionBrush { get; set; }

        public Brush DeSelectionBrush { get; set; }

        public bool IsMinimize()
        {
            return _bMinimized;
        }

        /// <summary>
        /// Leaves only the header in view.
        /// </summary>
        public void Minimize()
        {
            _bMinimized = true;
            Control.Visibility = Visibility.Collapsed;
        }

        void Restore()
        {
            _bMinimized = false;
            Control.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// In the automatic layout each gadget keeps its grid cell, so it cannot be minimized.
        /// </summary>
        public void DrawingPatternChanged(bool isAuto)
        {
            if (isAuto)
            {
                Restore();
            }
            _minimizeButton.Visibility = isAuto ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Hands the properties' Loader on to the hosted gadget.
        /// </summary>
        public void ParamChangedHandler(Loader loader)
        {
            Control.Loader = loader;
        }

        /// <summary>
        /// Handlers combine with += and -=, so registering the same delegate twice makes it fire
        /// twice until it is unregistered twice.
        /// </summary>
        public void RegisterForCallBackOnClose(CallbackOnDlgClose obCallbackOnDlgClose) { _onClose += obCallbackOnDlgClose; }
        public void UnRegisterForCallBackOnClose(CallbackOnDlgClose obCallbackOnDlgClose) { _onClose -= obCallbackOnDlgClose; }
        public void RegisterForControlClicked(ControlClicked obControlClicked) { _onClicked += obControlClicked; }
        public void UnRegisterForControlClicked(ControlClicked obControlClicked) { _onClicked -= obControlClicked; }
        public void RegisterForRightClicked(GadgetSendToBackDelegate obSendToBack) { _onRightClicked += obSendToBack; }
        public void UnRegisterForRightClicked(GadgetSendToBackDelegate obSendToBack) { _onRightClicked -= obSendToBack; }
        public void RegisterForGadgetChecking(GadgetChecking obGadgetChecking) { _onChecking += obGadgetChecking; }
        public void UnRegisterForGadgetChecking(GadgetChecking obGadgetChecking) { _onChecking -= obGadgetChecking; }

        void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging and full view work in Canvas coordinates; in any other parent a press does
            // nothing.
            var canvas = Parent as Canvas;
            if (canvas == null)
            {
                return;
            }
            // The first click of a double click has already started and ended a drag; the second
            // press toggles full view and starts no drag.
            if (e.ClickCount == 2)
            {
                ToggleFullView(canvas);
                return;
            }
            // Capturing the mouse keeps MouseMove and the button release coming to the header even
            // when the pointer leaves it.
            _dragStart = e.GetPosition(canvas);
            ((UIElement)sender).CaptureMouse();
        }

        void Header_MouseMove(object sender, MouseEventArgs e)
        {
            var canvas = Parent as Canvas;
            if (_dragStart == null || canvas == null)
            {
                return;
            }
            Point now = e.GetPosition(canvas);
            // Moves by the pointer's change since the last step, then makes the current point the
            // reference; for example, start (100, 50), now (110, 45), Left 20 and Top 10 give Left
            // 30 and Top 5.
            Canvas.SetLeft(this, Canvas.GetLeft(this) + now.X - _dragStart.Value.X);
            Canvas.SetTop(this, Canvas.GetTop(this) + now.Y - _dragStart.Value.Y);
            _dragStart = now;
        }

        /// <summary>
        /// A gadget dropped with its top below the canvas is handed to the checking callback,
        /// which brings it back into view.
        /// </summary>
        void Header_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var canvas = Parent as Canvas;
            _dragStart = null;
            ((UIElement)sender).ReleaseMouseCapture();
            // Example: on a canvas 600 high, the callback runs for a top of 580 (above 570) but
            // not for 560.
            if (canvas != null && Canvas.GetTop(this) > canvas.ActualHeight - 30)
            {
                _onChecking?.Invoke(this);
            }
        }

        void ToggleFullView(Canvas canvas)
        {
            if (_bFullView)
            {
                Canvas.SetLeft(this, _restoreBounds.Left);
                Canvas.SetTop(this, _restoreBounds.Top);
                Width = _restoreBounds.Width;
                Height = _restoreBounds.Height;
            }
            else
            {
                // Fills the canvas at its current size; a later canvas resize does not change
                // Width and Height here.
                _restoreBounds = new Rect(Canvas.GetLeft(this), Canvas.GetTop(this), Width, Height);
                Canvas.SetLeft(this, 0);
                Canvas.SetTop(this, 0);
                Width = canvas.ActualWidth;
                Height = canvas.ActualHeight;
            }
            _bFullView = !_bFullView;
        }
    }
}
