/*
 * Hosts gadgets, which are instrument view controls, either on a free-form canvas (ManualCanvas)
 * or in an auto-layout grid whose Viewbox slots include Third and Fourth, and shows the selected
 * gadget's property editor in PropertiesCanvas. A toolbar button must be registered for a gadget
 * type with RegisterControl before AddControlsAndProp accepts gadgets of that type. Each added
 * gadget gets a key from nKey and is stored in mapKey2Holders; close, click, right-click and check
 * callbacks are subscribed when it is added and unsubscribed when it closes on the canvas.
 * Per-type counts in MapType2Count are sent to the gadgets' ControlAddedOrRemoved handlers.
 * Setting ActiveGadget goes through HolderClickedHandler, which raises the gadget's z-order,
 * highlights its border and swaps in its property editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using Keysight.BenchVue.Common.Resources.Resources;
using Keysight.BenchVue.Common.UI.Controls;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ.Controls
{
    public partial class GraphicsCanvasDAQ : UserControl
    {
        #region member variables
        /// <summary>
        /// Cascade offset for new gadgets without an explicit position. Each add first adds 25, so
        /// the first gadget lands at (5,5), the next at (30,30), and so on.
        /// </summary>
        int posInRootCanvas = -20;
        /// <summary>
        /// Keyed by the unique key taken from nKey. Keys only grow and are never reused, so they
        /// can have gaps after closes.
        /// </summary>
        Dictionary<int, Holders> mapKey2Holders = new Dictionary<int, Holders>(); // maps control to properties
        Dictionary<enumGadgetType, BaseButton> mapCtrlType2BaseButton = new Dictionary<enumGadgetType, BaseButton>();
        /// <summary>
        /// Next unique key, used with post-increment, so the first gadget gets key 1.
        /// </summary>
        int nKey = 1;
        /// <summary>
        /// Running z-index counter; SetBorderColors gives each newly selected gadget the next value
        /// so it draws above the others.
        /// </summary>
        int nZIndex;

        /// <summary>
        /// A single list instance rebuilt in place by UpdateGadgetsList; it is never replaced.
        /// </summary>
        List<ControlHolderDAQ> _gadgetsList = new List<ControlHolderDAQ>();

        /// <summary>
        /// The callbacks are kept in fields so the same delegates are passed when registering in
        /// AddControlsAndProp and when unregistering in HandlerOnClose.
        /// </summary>
        CallbackOnDlgClose _delCloseHandler;
        ControlClicked _delControlClicked;
        DrawingPatternChanged _delDrawingPatternChanged;
        GadgetSendToBackDelegate _sendToBackClicked;
        GadgetChecking _gadgetChecking;
        /// <summary>
        /// Multicast delegate built from each added control's ControlAddedOrRemoved, so every
        /// gadget on the canvas hears about every add and remove.
        /// </summary>
        GadgetAddedOrRemoved _delGadgetAddedOrRemoved;
        /// <summary>
        /// Created on first read through MapType2Count.
        /// </summary>
        Dictionary<enumGadgetType, int> _MapType2Count;
        #endregion

        /// <summary>
        /// IsSettingAuto Determines what the current LayoutType is. If Auto then IsSettingAuto will true.
        /// </summary>
        private bool IsSettingAuto { get { return AutoGrid.Visibility == Visibility.Visible; } }
        /// <summary>
        /// Invoked with no arguments after a gadget is removed from the manual canvas, before the
        /// counts and the properties panel are updated.
        /// </summary>
        public GadgetClosedDelagate GadgetClosedDel { get; set; }

        /// <summary>
        /// Returns a new list copied from the map values, so changing the list does not change the
        /// map.
        /// </summary>
        public IList<Holders> GetHoldersList()
        { 
            List<Holders> list = mapKey2Holders.Values.ToList();
            return list;
        }

        /// <summary>
        /// Passes through to the toolbar expander's IsExpanded.
        /// </summary>
        public bool IsGadgetToolBarExpanded
        {
            get { return etcControlToolBar.IsExpanded; }
            set { etcControlToolBar.IsExpanded = value; }
        }

        public bool IsGadgetPropertiesExpanded
        {
            get { return etcControlProperties.IsExpanded; }
            set { etcControlProperties.IsExpanded = value; }
        }

        /// <summary>
        /// Every count starts at 0 for the 15 listed gadget types. AddControlsAndProp and
        /// HandlerOnClose check ContainsKey, so a type that is not seeded here is never counted.
        /// </summary>
        public GraphicsCanvasDAQ()
        {
            InitializeComponent();
            _delCloseHandler = HandlerOnClose;
            _delControlClicked = HolderClickedHandler;
            _sendToBackClicked = SendToBack;
            _gadgetChecking = CheckGadget;
            MapType2Count.Add(enumGadgetType.AlarmView, 0);
            MapType2Count.Add(enumGadgetType.BarMeterView, 0);
            MapType2Count.Add(enumGadgetType.HistogramView, 0);
            MapType2Count.Add(enumGadgetType.ReadingView, 0);
            MapType2Count.Add(enumGadgetType.StripChart, 0);
            MapType2Count.Add(enumGadgetType.XYChart, 0);
            MapType2Count.Add(enumGadgetType.SwitchView, 0);
            MapType2Count.Add(enumGadgetType.TableView, 0);
            MapType2Count.Add(enumGadgetType.TextView, 0);
            MapType2Count.Add(enumGadgetType.DACWriteControl, 0);
            MapType2Count.Add(enumGadgetType.DACCurrentWriteControl, 0);
            MapType2Count.Add(enumGadgetType.DigitalWriteView, 0);
            MapType2Count.Add(enumGadgetType.ScreenCaptureView, 0);
            MapType2Count.Add(enumGadgetType.TimeDomainChartControl, 0);
            MapType2Count.Add(enumGadgetType.FrequencyDomainChartControl, 0);
        }

        /// <summary>
        /// Created lazily so it is never null, including when the constructor first adds the type
        /// counts.
        /// </summary>
        public Dictionary<enumGadgetType, int> MapType2Count
        {
            get
            {
                if (_MapType2Count == null)
                {
                    _MapType2Count = new Dictionary<enumGadgetType, int>();
                }

                return _MapType2Count;
            }
            private set { _MapType2Count = value; }
        }

        /// <summary>
        /// Adds the button to the toolbar panel in registration order and maps the type to it.
        /// Registering the same type a second time throws.
        /// </summary>
        public void RegisterControl(enumGadgetType eCtrlType, BaseButton addControlButton)
        {
            if (!mapCtrlType2BaseButton.ContainsKey(eCtrlType))
            {
                if (addControlButton != null)
                {
                    addControlButton.Margin = new Thickness(4);
                }
                ToolBar4btns.Children.Add(addControlButton);
                mapCtrlType2BaseButton.Add(eCtrlType, addControlButton);
            }
            else
            {
                throw new Exception("You have already added this Control Type");
            }
        }
        /// <summary>
        /// Separators only go into the toolbar panel and are not mapped to a type; a null argument
        /// is ignored.
        /// </summary>
        public void RegisterHorizontalSeparatorControl(FrameworkElement cntrl)
        {
            if (cntrl != null)
            {
                cntrl.Margin = new Thickness(0, 4, 0, 4);
                ToolBar4btns.Children.Add(cntrl);
            }
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for a type that was never registered.
        /// </summary>
        public BaseButton ButtonCtrl(enumGadgetType eCtrlType)
        {
            BaseButton b = mapCtrlType2BaseButton[eCtrlType];
            return b;
        }

        /// <summary>
        /// Reads the holder's attached Canvas properties. This class sets only Left and Top, so
        /// Right and Bottom keep the WPF default of NaN unless something else sets them. An unknown
        /// key throws KeyNotFoundException.
        /// </summary>
        public PosInCanvas GetPosInCanvas(int nUniqueKey)
        {
            var holders = mapKey2Holders[nUniqueKey];
            return new PosInCanvas(Canvas.GetTop(holders.ControlHolder),
                Canvas.GetLeft(holders.ControlHolder),
                Canvas.GetRight(holders.ControlHolder), Canvas.GetBottom(holders.ControlHolder));
        }

        public bool IsMinimize(int nUniqueKey)
        {
            var holders = mapKey2Holders[nUniqueKey];
            return holders.ControlHolder.IsMinimize();
        }

        /// <summary>
        /// Returns the first caption not already used as a TopBanner by a gadget of the same type.
        /// It tries the bare caption first, then the caption with 1, 2 and so on appended. Example:
        /// "Strip" while StripChart gadgets show "Strip" and "Strip1" gives "Strip2".
        /// </summary>
        public String GetControlCaptionValue(String frontCaptionVal, enumGadgetType gadgetType)
        {
            if (mapKey2Holders.Count == 0)
            {
                return frontCaptionVal;
            }

            List<KeyValuePair<int, Holders>> keyValuePairList = mapKey2Holders.Where(control => control.Value.ControlType == gadgetType).ToList();
            if (keyValuePairList.Count == 0)
            {
                return frontCaptionVal;
            }

            bool bLooping = true;
            int loopingCounter = 0;
            String findTarget = frontCaptionVal;
            while (bLooping)
            {
                // The suffix is left off only on the first pass, so the bare caption is checked
                // before any numbered one.
                if (loopingCounter != 0)
                {
                    findTarget = frontCaptionVal + loopingCounter;
                }
                if (keyValuePairList.Where(h => h.Value.ControlHolder.Control.TopBanner == findTarget).ToList().Count == 0)
                {
                    bLooping = false;
                }

                loopingCounter++;
            }

            return findTarget;
        }

        /// <summary>
        /// Works only in manual layout; in auto layout the call does nothing. The toolbar
        /// registration check uses addControlButton.ControlType, while the add notification sends
        /// control.ControlType.
        /// </summary>
        public void AddControlsAndProp(BaseButton addControlButton, BaseControl control, BaseCtrlProperties controlProperties,
            PosInCanvas posInCanvas = null, BaseIconButton iconButton = null, bool isMinimize = false)
        {
            if (!IsSettingAuto)
            {
                if (mapCtrlType2BaseButton.ContainsKey(addControlButton.ControlType))
                {
                    // When the next offset would pass the canvas height or width minus 30, it
                    // wraps back to 10. Example: on a 200x150 canvas the offset wraps once it goes
                    // above 120.
                    posInRootCanvas += 25;
                    if (posInRootCanvas > ManualCanvas.ActualHeight - 30
                        || posInRootCanvas > ManualCanvas.ActualWidth - 30)
                    {
                        posInRootCanvas = 10;
                    }
                
                    // The constructor also links the property editor's parameter changes to the
                    // control and its holder.
                    Holders holders = new Holders(nKey++, addControlButton.ControlType, addControlButton, control, controlProperties, iconButton);
                    // Subscribed before the notification below, so the new control also receives
                    // its own "added" call.
                    _delGadgetAddedOrRemoved += control.ControlAddedOrRemoved;
                    mapKey2Holders.Add(holders.UniqueKey, holders);
                    UpdateGadgetsList();
                    ControlHolderDAQ controlHolder = holders.ControlHolder;
                    // An explicit position, such as a restored layout, overrides the cascade, but
                    // the cascade offset has already moved on.
                    if (posInCanvas == null)
                    {
                        Canvas.SetLeft(controlHolder, posInRootCanvas);
                        Canvas.SetTop(controlHolder, posInRootCanvas);
                    }
                    else
                    {
                        Canvas.SetLeft(controlHolder, posInCanvas.Left);
                        Canvas.SetTop(controlHolder, posInCanvas.Top);
                    }
                
                    holders.ControlHolder.RegisterForCallBackOnClose(_delCloseHandler);
                    holders.ControlHolder.RegisterForControlClicked(_delControlClicked);
                    holders.ControlHolder.RegisterForRightClicked(_sendToBackClicked);
                    holders.ControlHolder.RegisterForGadgetChecking(_gadgetChecking);
                    _delDrawingPatternChanged += holders.ControlHolder.DrawingPatternChanged;
                    holders.PropertiesHolder.ControlProperties.InitializePropertyControl();
                
                    // Gives the new holder the next z-index and deselects the existing children
                    // before it joins the canvas; the new holder then gets the selection brush.
                    SetBorderColors(ManualCanvas, controlHolder);
                    ManualCanvas.Children.Add(controlHolder);
                    holders.ControlHolder.Control.PropertyChanged += OnControlPropertyChanged;
                    
                    // The panel shows one editor at a time, so it is cleared before the new
                    // gadget's editor is placed at 0,0.
                    PropertiesCanvas.Children.Clear();
                    Canvas.SetLeft(holders.PropertiesHolder, 0);
                    Canvas.SetTop(holders.PropertiesHolder, 0);
                    PropertiesCanvas.Children.Add(holders.PropertiesHolder);

                    // The count goes up before the notification, so handlers receive counts that
                    // already include this gadget.
                    if (MapType2Count.ContainsKey(addControlButton.ControlType))
                    {
                        MapType2Count[addControlButton.ControlType]++;
                    }

                    // Because the value differs from the current one, the setter also selects the
                    // gadget in the combo box and runs HolderClickedHandler again.
                    ActiveGadget = holders.ControlHolder;
                    _delGadgetAddedOrRemoved?.Invoke(control.ControlType, enumGadgetAddedOrRemoved.eGadgetAdded, MapType2Count);

                    // Minimized only after it is on the canvas and in the map.
                    if (isMinimize)
                    {
                        holders.ControlHolder.Minimize();
                    }
                }
                else
                {
                    throw new Exception("You have not added BaseButton to GraphicsCanvas.ToolBar");
                }
            }
        }

        /// <summary>
        /// A null brush is ignored and leaves the background as it was; RemoveBackground is what
        /// clears it.
        /// </summary>
        public void SetCanvasBackground(ImageBrush ib)
        {
            if (ib != null && ManualCanvas != null)
            {
                ManualCanvas.Background = ib;
            }
        }

        public void RemoveBackground()
        {
            if (ManualCanvas != null)
            {
                ManualCanvas.Background = null;
            }
        }

        /// <summary>
        /// The count is read once, and index 0 is closed each time, because each close removes that
        /// child and the rest move down.
        /// </summary>
        public void RemoveAllGadgets()
        {
            int nCount = ManualCanvas.Children.Count;
            for (int i = 0; i < nCount; i++)
            {
                var child = this.ManualCanvas.Children[0];
                HandlerOnClose(child);
            }
        }

        // Happens on close
        public void HandlerOnClose(object sender)
        {
            ControlHolderDAQ controlOfClosing = (ControlHolderDAQ)sender;

            if (IsSettingAuto)
            {
                var UniqueKey = controlOfClosing.UniqueKey;
                PropertiesCanvas.Children.Clear();

                // Closing the gadget in Fourth leaves Third in place and shows Third's editor.
                if (((ControlHolderDAQ)Fourth.Child).UniqueKey == UniqueKey)
                {
                    Fourth.Child = null;
                    ControlPropertiesHolderDAQ controlPropertiesHolder = mapKey2Holders[((ControlHolderDAQ)Third.Child).UniqueKey].PropertiesHolder;
                    Canvas.SetLeft(controlPropertiesHolder, 0);
                    Canvas.SetTop(controlPropertiesHolder, 0);
                    PropertiesCanvas.Children.Add(controlPropertiesHolder);

                    mapKey2Holders.Remove(controlOfClosing.UniqueKey);
                    UpdateGadgetsList();
                    ActiveGadget = (ControlHolderDAQ)Third.Child;
                }
                else if (((ControlHolderDAQ)Third.Child).UniqueKey == UniqueKey)
                {
                    Third.Child = null;
                    var ControlOfFourth = (ControlHolderDAQ)Fourth.Child;
                    Fourth.Child = null;
                    Third.Child = ControlOfFourth;
                    ControlPropertiesHolderDAQ controlPropertiesHolder = mapKey2Holders[((ControlHolderDAQ)Third.Child).UniqueKey].PropertiesHolder;
                    Canvas.SetLeft(controlPropertiesHolder, 0);
                    Canvas.SetTop(controlPropertiesHolder, 0);
                    PropertiesCanvas.Children.Add(controlPropertiesHolder);
                    mapKey2Holders.Remove(controlOfClosing.UniqueKey);
                    UpdateGadgetsList();
                    ActiveGadget = (ControlHolderDAQ)Third.Child;
                }
            }
            else
            {
                // Finds the closing holder by key, not by reference, among the manual canvas
                // children.
                for (int nIndex = 0; nIndex < ManualCanvas.Children.Count; nIndex++)
                {
                    ControlHolderDAQ cntrl = (ControlHolderDAQ)ManualCanvas.Children[nIndex];
                    if (cntrl.UniqueKey == controlOfClosing.UniqueKey)
                    {
                        ManualCanvas.Children.Remove(controlOfClosing);

                        if (GadgetClosedDel != null)
                        {
                            GadgetClosedDel();
                        }

                        // Sent before the decrement below and while the closing control is still
                        // subscribed. Example: closing the only StripChart sends a StripChart
                        // count of 1, and that gadget hears its own removal.
                        _delGadgetAddedOrRemoved?.Invoke(controlOfClosing.ControlType, enumGadgetAddedOrRemoved.eGadgetRemoved, MapType2Count);

                        if (MapType2Count.ContainsKey(controlOfClosing.ControlType))
                        {
                            // Keeps the count from going below zero.
                            if (MapType2Count[controlOfClosing.ControlType] > 0)
                            {
                                MapType2Count[controlOfClosing.ControlType]--;
                            }
                        }
                        
                        // Only when the closing gadget's editor is on show does selection move. It
                        // moves to the last child in the canvas collection, which is the most
                        // recently added gadget still open, not the one highest in z-order.
                        if (PropertiesCanvas.Children.Count > 0 && ((ControlPropertiesHolderDAQ)PropertiesCanvas.Children[0]).UniqueKey == controlOfClosing.UniqueKey)
                        {
                            PropertiesCanvas.Children.Clear();
                            if (ManualCanvas.Children.Count > 0)
                            {
                                int nZChildIndex = ManualCanvas.Children.Count - 1;
                                var cntrlPrev = (ControlHolderDAQ)ManualCanvas.Children[nZChildIndex];
                                SetBorderColors(ManualCanvas, cntrlPrev);
                                ControlPropertiesHolderDAQ controlPropertiesHolder = mapKey2Holders[cntrlPrev.UniqueKey].PropertiesHolder;
                                Canvas.SetLeft(controlPropertiesHolder, 0);
                                Canvas.SetTop(controlPropertiesHolder, 0);
                                PropertiesCanvas.Children.Add(controlPropertiesHolder);
                                ActiveGadget = mapKey2Holders[cntrlPrev.UniqueKey].ControlHolder;
                            }
                            // With no gadgets left, the setter clears the combo box selection
                            // without running the click handler.
                            if (ManualCanvas.Children.Count == 0)
                            {
                                ActiveGadget = null;
                            }
                        }

                        // The key is captured now because controlOfClosing is set to null below
                        // and the map entry is still needed.
                        var nKeyToRemove = controlOfClosing.UniqueKey;
                        controlOfClosing.UnRegisterForCallBackOnClose(_delCloseHandler);
                        controlOfClosing.UnRegisterForControlClicked(_delControlClicked);
                        controlOfClosing.UnRegisterForRightClicked(_sendToBackClicked);
                        controlOfClosing.UnRegisterForGadgetChecking(_gadgetChecking);
                        _delGadgetAddedOrRemoved -= controlOfClosing.Control.ControlAddedOrRemoved;
                        _delDrawingPatternChanged -= controlOfClosing.DrawingPatternChanged;
                        controlOfClosing.Control.PropertyChanged -= OnControlPropertyChanged;
                        controlOfClosing.Control.DisposeMe();
                        ControlPropertiesHolderDAQ controlPropertiesHolderToClose = mapKey2Holders[nKeyToRemove].PropertiesHolder;  // keep a handle before removing
                        BaseCtrlProperties controlPropertiesToClose = controlPropertiesHolderToClose.ControlProperties;

                        // Dereference ..
                        controlPropertiesToClose.paramChangedDelegate -= controlOfClosing.ParamChangedHandler;
                        controlPropertiesToClose.paramChangedDelegate -= controlOfClosing.Control.ParamChangedHandler;

                        controlPropertiesHolderToClose.ControlProperties.DisposeMe();
                        controlPropertiesHolderToClose.ControlProperties = null;
                        controlOfClosing.Control = null;
                        controlOfClosing = null;
                        // The map entry goes last because every earlier step looks up the holder
                        // by this key.
                        mapKey2Holders.Remove(nKeyToRemove);
                
                        UpdateGadgetsList();

                        // Leaving the loop also stops the index loop from going on over a
                        // collection that has just shrunk.
                        break;  // Important!  UniqueKey may not be sequential
                    }
                }

                if (ManualCanvas.Children.Count == 0)
                {
                    // Resetting to 0 makes the next cascaded gadget appear at (25,25).
                    posInRootCanvas = 0;
                }

                if (ManualCanvas.Children.Count > 0)
                {
                    ManualCanvas.Children[ManualCanvas.Children.Count - 1].Focus();
                }
            }
        }

        /// <summary>
        /// Puts the gadget's top 30 units above the bottom edge of the canvas, for example at 570
        /// on a 600-high canvas, and leaves its left as it is. Nothing happens if the gadget is not
        /// on the manual canvas.
        /// </summary>
        private void CheckGadget(Object sender)
        {
            ControlHolderDAQ tempGadget = (ControlHolderDAQ)sender;
            for (int nIndex = 0; nIndex < ManualCanvas.Children.Count; nIndex++)
            {
                ControlHolderDAQ cntrl = (ControlHolderDAQ)ManualCanvas.Children[nIndex];
                if (cntrl.UniqueKey == tempGadget.UniqueKey)
                {
                    double gadgetUpperLimitBoundry = ManualCanvas.ActualHeight;
                    double lowerVerticalLine = 0;
                    lowerVerticalLine = gadgetUpperLimitBoundry - 30;
                    Canvas.SetTop(tempGadget, lowerVerticalLine);
                }
            }
        }

        /// <summary>
        /// Acts only when the right-clicked gadget is the active one. It makes each other gadget
        /// active in list order, and each assignment raises that gadget's z-order, so the sender
        /// ends up below all of them. Example: list [A,B,C] with B active makes A and then C
        /// active, and C ends on top.
        /// </summary>
        private void SendToBack(Object sender)
        {
            ControlHolderDAQ tempGadget = (ControlHolderDAQ)sender;

            if (tempGadget != ActiveGadget)
            {
                return;
            }
            if (tempGadget != null && GadgetsList.Count > 0)
            {
                for (int i = 0; i < GadgetsList.Count; i++)
                {
                    if (GadgetsList[i] != tempGadget)
                    {
                        ActiveGadget = GadgetsList[i];
                    }
                }
            }
        }

        /// <summary>
        /// This Holder will be ControlHolder for the cntrl which has been clicked by user.
        /// </summary>
        /// <param name="sender"></param>
        private void HolderClickedHandler(Object sender)
        {
            ControlHolderDAQ cntrlHolder = (ControlHolderDAQ)sender;
            if (IsSettingAuto)
            {
                SetBorderColors(AutoGrid, cntrlHolder);
                PropertiesCanvas.Children.Clear();

                // The auto layout branch looks up the key without a ContainsKey check; only the
                // manual branch guards the lookup.
                if (mapKey2Holders.Count > 0)
                {
                    ControlPropertiesHolderDAQ controlPropertiesHolder = mapKey2Holders[cntrlHolder.UniqueKey].PropertiesHolder;
                    Canvas.SetLeft(controlPropertiesHolder, 0);
                    Canvas.SetTop(controlPropertiesHolder, 0);
                    PropertiesCanvas.Children.Add(controlPropertiesHolder);
                    ActiveGadget = cntrlHolder;
                }
            }
            else
            {
                SetBorderColors(ManualCanvas, cntrlHolder);
                PropertiesCanvas.Children.Clear();

                if (ManualCanvas.Children.Count > 0 && mapKey2Holders.ContainsKey(cntrlHolder.UniqueKey))
                {
                    ControlPropertiesHolderDAQ controlPropertiesHolder = mapKey2Holders[cntrlHolder.UniqueKey].PropertiesHolder;
                    Canvas.SetLeft(controlPropertiesHolder, 0);
                    Canvas.SetTop(controlPropertiesHolder, 0);
                    PropertiesCanvas.Children.Add(controlPropertiesHolder);
                    ActiveGadget = cntrlHolder;
                }
            }
        }
        
        /// <summary>
        /// Set the border of the gadgets.
        /// </summary>
        /// <param name="ActiveCanvas">canvas holding the gadgets.</param>
        /// <param name="Sender">gadget that was most recently clicked</param>
        private void SetBorderColors(Canvas ActiveCanvas, ControlHolderDAQ Sender)
        {
            if (nZIndex >= int.MaxValue)
            {
                nZIndex = 0;

                for (int i = 0; i < ActiveCanvas.Children.Count; i++)
                {
                    Panel.SetZIndex((ControlHolderDAQ)ActiveCanvas.Children[i], nZIndex++);
                }
            }

            Panel.SetZIndex(Sender, nZIndex++);

            for (int i = 0; i < ActiveCanvas.Children.Count; i++)
            {
                ControlHolderDAQ cntrl = (ControlHolderDAQ)ActiveCanvas.Children[i];
                cntrl.BorderBrush = cntrl.DeSelectionBrush;
            }
            Sender.BorderBrush = Sender.SelectionBrush;
        }

        /// <summary>
        /// Each grid child must be a Viewbox; empty slots are skipped. The grid version does not
        /// change the z-index.
        /// </summary>
        private void SetBorderColors(Grid ActiveGrid, ControlHolderDAQ Sender)
        {
            for (int i = 0; i < ActiveGrid.Children.Count; i++)
            {
                var temp = (Viewbox)ActiveGrid.Children[i];
                if (temp.Child != null)
                {
                    var holder = (ControlHolderDAQ)temp.Child;
                    holder.BorderBrush = holder.DeSelectionBrush;
                }
            }
            Sender.BorderBrush = Sender.SelectionBrush;
        }

        /// <summary>
        /// Keeps gadgets inside the canvas when it resizes. Between two non-zero sizes, each
        /// gadget's rendered offset is scaled by new/previous, for example from x=200 to 100 when
        /// the width goes from 800 to 400, and then clamped.
        /// </summary>
        private void ManualCanvas_SizeChanged(Object sender, SizeChangedEventArgs e)
        {        
            if (e.PreviousSize.Width > 0 && e.PreviousSize.Height > 0 && e.NewSize.Width > 0 && e.NewSize.Height > 0)
            {
                double xAspectChange = e.PreviousSize.Width / e.NewSize.Width;
                double yAspectChange = e.PreviousSize.Height / e.NewSize.Height;
            
                foreach(UIElement child in ManualCanvas.Children)
                {
                    // Uses the rendered offset rather than Canvas.GetLeft/GetTop.
                    var point = child.TransformToAncestor(ManualCanvas).Transform(new Point(0, 0));
                    double newLeft = point.X / xAspectChange;
                    double newTop = point.Y / yAspectChange;
                    double saveActTop= newTop;
                    double saveActLeft = newLeft;
                    
                    // A gadget that would start within 50 units of the right or bottom edge is
                    // moved so that its far edge lines up with the canvas edge.
                    newLeft = (saveActLeft > e.NewSize.Width - 50) ? (e.NewSize.Width - ((FrameworkElement)child).ActualWidth) : newLeft;
                    newTop = (saveActTop > e.NewSize.Height - 50) ? (e.NewSize.Height - ((FrameworkElement)child).ActualHeight) : newTop;
                
                    // Left may go down to -35, so a gadget can sit partly off the left edge; top
                    // stops at 0.
                    newLeft = newLeft < -35 ? -35 : newLeft;
                    newTop = newTop < 0 ? 0 : newTop;
                    Canvas.SetLeft(child, newLeft);
                    // A gadget within 100 units of the bottom is put at 30 above the bottom by
                    // CheckGadget instead of at the scaled top.
                    if (saveActTop > e.NewSize.Height - 100)
                    { 
                        this.CheckGadget(child);
                    }
                    else
                    {
                        Canvas.SetTop(child, newTop);
                    }
                }
            }

            else if (e.PreviousSize.Width.Equals(0) && e.PreviousSize.Height.Equals(0) && dCanvasPreviousHeight > 0 && dCanvasPreviousWidth > 0)
            {
                foreach (UIElement child in ManualCanvas.Children)
                {
                    if (Canvas.GetLeft(child) >= e.NewSize.Width - 50)
                        Canvas.SetLeft(child, e.NewSize.Width - ((FrameworkElement)child).ActualWidth);
                    else if (Canvas.GetLeft(child) < -35)
                        Canvas.SetLeft(child, -35);

                    if (Canvas.GetTop(child) >= e.NewSize.Height - 50)
                        Canvas.SetTop(child, e.NewSize.Height - ((FrameworkElement)child).ActualHeight);
                    else if (Canvas.GetTop(child) <= 0)
                        Canvas.SetTop(child, 0);
                }
            }
            // Every resize clears each gadget's full-view flag.
            SetFullViewProperties();
            // These store this event's previous size, not its new size.
            dCanvasPreviousHeight = e.PreviousSize.Height;
            dCanvasPreviousWidth = e.PreviousSize.Width;
        }

        /// <summary>
        /// Reading GadgetsList rebuilds the list first, so every gadget in the map is reset.
        /// </summary>
        private void SetFullViewProperties()
        {
            foreach (ControlHolderDAQ gadget in GadgetsList)
            {
                gadget._bFullView = false;
            }
        }

        /// <summary>
        /// Every read rebuilds the list from the map and refreshes the combo box, so callers
        /// holding the list see its contents change.
        /// </summary>
        public List<ControlHolderDAQ> GadgetsList
        {
            get
            {
                UpdateGadgetsList();
                return _gadgetsList;
            }
        }

        /// <summary>
        /// The order follows the map's enumeration. The combo box is enabled only while at least
        /// one gadget exists.
        /// </summary>
        private void UpdateGadgetsList()
        {
            _gadgetsList.Clear();
            foreach (var KeyValuePair in mapKey2Holders)
            {
                _gadgetsList.Add(mapKey2Holders[KeyValuePair.Key].ControlHolder);
            }
            cmbBringGadgetToFront.Items.Refresh();

            if (_gadgetsList.Count > 0)
            {
                cmbBringGadgetToFront.IsEnabled = true;
            }
            else
            {
                cmbBringGadgetToFront.IsEnabled = false;
            }
        }

        private double dCanvasPreviousHeight;
        private double dCanvasPreviousWidth;
        ControlHolderDAQ _activeGadget;

        /// <summary>
        /// The equality check stops the loop with HolderClickedHandler. Setting null only clears
        /// the combo box selection and leaves the borders and the editor as they are.
        /// </summary>
        public ControlHolderDAQ ActiveGadget
        {
            get
            {
                return this._activeGadget;
            }
            set
            {
                if (value == this._activeGadget)
                    return;

                this._activeGadget = value;
                this.cmbBringGadgetToFront.SelectedItem = this._activeGadget;
                if (value != null)
                    this.HolderClickedHandler(value);
            }
        }

        /// <summary>
        /// Localized combo box label taken from the shared string resources.
        /// </summary>
        public string LBL_BringGadgetToFront
        {
            get { return CommonStrings.LBL_BringGadgetToFront; }
        }

        /// <summary>
        /// Subscribed on every gadget, but it always writes the active gadget's banner into the
        /// combo box text, whichever gadget raised the change.
        /// </summary>
        private void OnControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TopBanner")
            {
                cmbBringGadgetToFront.Text = this._activeGadget.Control.TopBanner;
            }
        }
    }
}
