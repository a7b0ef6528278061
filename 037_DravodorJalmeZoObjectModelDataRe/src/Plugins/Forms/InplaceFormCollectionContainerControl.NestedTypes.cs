/*
 * Nested helper types for a container control that shows a collection of in-place forms as tab
 * pages. InplaceFormHolder wraps one form and its tab page and tracks visibility, activation,
 * installation and whether an object has been loaded; TabPageEx links each page back to its
 * holder. TabControlEx lets the user reorder tabs by dragging and, in form-design mode, toggle a
 * page's hidden-at-runtime flag by clicking it. LayoutEngineEx stacks the toolstrip, attachment
 * bars, tab control, splitter and preview pane inside the container. ObjectHolderEventsHandler
 * shows save status and progress in a status strip. A holder loads its object at most once per
 * cycle, Shutdown starts a new cycle, and TryActivate defers activation until the page has been
 * created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.JalmeZo.Preview;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using Microsoft.VisualBasic;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    public partial class InplaceFormCollectionContainerControl : UserControl, IInplaceFormCollectionContainer, IFormDesignSupport
    {
        #region InplaceFormHolder

        internal partial class InplaceFormHolder : IInplaceFormView
        {
            #region Properties

            /// <summary>
            /// User-driven visibility change. The current Enabled value is passed as the previous
            /// state, so _ChangeVisibleState decides whether the tab page must be inserted, removed
            /// or only restored, and _VisibleState then records Visible or Hidden.
            /// </summary>
            public void SetVisibleState(bool visible)
            {
                // A programmatic hide takes precedence over this call; Shutdown resets the state
                // to Visible.
                if (_VisibleState == VisibleState.HiddenProgrammatically)
                    return;

                _ChangeVisibleState(Enabled, visible);

                if (visible)
                {
                    _VisibleState = VisibleState.Visible;
                }
                else
                {
                    _VisibleState = VisibleState.Hidden;
                }
            }

            /// <summary>
            /// Three cases: a holder that was disabled and becomes visible gets its page inserted
            /// at DisplayIndex, plus a delayed form initialization if it is installed; a holder
            /// that was enabled and becomes hidden has its page removed; every other combination
            /// falls to the last branch, which re-adds the page only when it is missing from the
            /// tab control.
            /// </summary>
            private void _ChangeVisibleState(bool itWasEnabled, bool visible)
            {
                if (!itWasEnabled && visible && FormPage != null) //showOnRuntime
                {
                    // must hack resize, moes to Visible state
                    string imageKey = FormPage.ImageKey;
                    // The image key is cleared while the page is inserted and put back afterwards;
                    // only a non-empty key is restored.
                    FormPage.ImageKey = string.Empty;
                    _AddPageToTabControlByDisplayIndex(DisplayIndex);

                    if (!string.IsNullOrEmpty(imageKey))
                        FormPage.ImageKey = imageKey;

                    // Installed is set by InstallInContainerComplete and cleared by Shutdown, so
                    // delayed initialization is requested only for a form already placed in the
                    // container.
                    if (Installed)
                        _InplaceFormCollectionContainerControl.DelayInitializeForm(this);
                }
                else
                {
                    if (itWasEnabled && !visible && FormPage != null) // showOnRuntime => false
                    {
                        _InplaceFormsTabControl.TabPages.Remove(FormPage);
                    }
                    else
                    {
                        if (FormPage != null && _InplaceFormsTabControl.TabPages.Contains(FormPage) == false)
                        {
                            _AddPageToTabControlByDisplayIndex(DisplayIndex);
                        }
                    }
                }
            }

            /// <summary>
            /// Maps directly to the tab page text, so _FormPage must exist before this property is
            /// used.
            /// </summary>
            public string Caption
            {
                get { return _FormPage.Text; }
                set { _FormPage.Text = value; }
            }

            /// <summary>
            /// Icons live in the shared tab-page image list under FormUniqueName. The getter
            /// returns null when that key is absent; otherwise it re-encodes the stored image as an
            /// icon through a memory stream, giving a new Icon on each call that the caller owns.
            /// The setter ignores null and adds an image only when the key is absent, so a later
            /// value does not replace a stored image, though RefreshIcon runs either way.
            /// </summary>
            public Icon Icon
            {
                get
                {
                    if (!_TabPagesImageList.Images.ContainsKey(FormUniqueName))
                        return null;

                    using (var ms = new MemoryStream())
                    {
                        Image image = _TabPagesImageList.Images[FormUniqueName];
                        if (image != null)
                            image.Save(ms, ImageFormat.Icon);
                        // The stream is rewound so the Icon constructor reads from the start of
                        // the encoded data.
                        ms.Position = 0;
                        return new Icon(ms);
                    }
                }
                set
                {
                    if (value == null)
                        return;

                    if (!_TabPagesImageList.Images.ContainsKey(FormUniqueName))
                        _TabPagesImageList.Images.Add(FormUniqueName, value);
                    RefreshIcon();
                }
            }

            #endregion

            /// <summary>
            /// A null _Form is the disposed marker; Destroy sets it in its finally block.
            /// </summary>
            private void CheckNotDisposed()
            {
                if (_Form == null)
                    throw new ObjectDisposedException(GetType().Name);
            }

            /// <summary>
            /// Teardown order: the form's command extension is removed from the container, then the
            /// tab page and the form are disposed, with exceptions from either disposal swallowed.
            /// The finally block clears _Form and _PersistObject even if an earlier step throws, so
            /// the holder counts as disposed afterwards.
            /// </summary>
            private void Destroy()
            {
                CheckNotDisposed();
                try
                {
                    Icon = null;

                    // Forms implementing ICommandsExtension are handed to the container's Remove
                    // before the form itself is disposed.
                    var commandsExtension = _Form as ICommandsExtension;
                    if (commandsExtension != null)
                        _InplaceFormCollectionContainerControl.Remove(commandsExtension);

                    if (FormPage != null)
                    {
                        try
                        {
                            FormPage.Dispose();
                        }
                        catch
                        {
                        }
                    }

                    try
                    {
                        _Form.Dispose();
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    _Form = null;
                    _PersistObject = null;
                }
            }

            #region Implementation of IDisposable

            /// <summary>
            /// Forwards to Destroy, whose CheckNotDisposed makes a second Dispose throw
            /// ObjectDisposedException instead of returning quietly.
            /// </summary>
            public void Dispose()
            {
                Destroy();
            }

            #endregion

            /// <summary>
            /// Guarded by _LockRoot, the same lock used by Activate and WasActivated.
            /// </summary>
            public bool LoadSettingsDone
            {
                get
                {
                    lock (_LockRoot)
                    {
                        return _LoadSettingsDone;
                    }
                }
                set
                {
                    lock (_LockRoot)
                    {
                        _LoadSettingsDone = value;
                    }
                }
            }

            /// <summary>
            /// _Activating guards against re-entry: the lock is re-entrant on the same thread, so a
            /// nested call, for example from a handler reacting to the tab selection change, gets
            /// past the lock and returns at the flag. The holder is enabled if needed, its page
            /// selected, the form activated, the container's buttons updated and WasActivated set.
            /// On an exception the previously selected tab is restored and the exception rethrown;
            /// the flag is always cleared in finally.
            /// </summary>
            public void Activate()
            {
                lock (_LockRoot)
                {
                    if (_Activating)
                        return;

                    _Activating = true;

                    if (Enabled == false)
                        Enabled = true;

                    TabPage activePageBeforeActivate = _InplaceFormsTabControl.SelectedTab;
                    try
                    {
                        // The tab is switched only when some tab is selected and it is not this
                        // page; with no selection the selection is left unchanged.
                        if (_InplaceFormsTabControl.SelectedTab != null && _InplaceFormsTabControl.SelectedTab.Equals(_FormPage) == false)
                            _InplaceFormsTabControl.SelectedTab = _FormPage;

                        InplaceForm.Activate();

                        if (_InplaceFormCollectionContainerControl != null)
                            _InplaceFormCollectionContainerControl.UpdateButtonsState();

                        WasActivated = true;
                    }
                    catch
                    {
                        _InplaceFormsTabControl.SelectedTab = activePageBeforeActivate;
                        throw;
                    }
                    finally
                    {
                        _Activating = false;
                    }
                }
            }

            public bool WasActivated
            {
                get
                {
                    lock (_LockRoot)
                    {
                        return _WasActivated;
                    }
                }
                set
                {
                    lock (_LockRoot)
                    {
                        _WasActivated = value;
                    }
                }
            }

            internal void Deactivate()
            {
                InplaceForm.Deactivate();
            }

            /// <summary>
            /// Raised only through the two Raise methods below; handlers take no arguments.
            /// </summary>
            public event InplaceFormActivationChanged OnInplaceFormActivated;
            public event InplaceFormActivationChanged OnInplaceFormDeactivated;

            /// <summary>
            /// With no subscriber nothing happens.
            /// </summary>
            public void RaiseOnInplaceFormActivated()
            {
                if (OnInplaceFormActivated != null)
                    OnInplaceFormActivated();
            }

            public void RaiseOnInplaceFormDeactivated()
            {
                if (OnInplaceFormDeactivated != null)
                    OnInplaceFormDeactivated();
            }

            /// <summary>
            /// The form is told first and Installed is set afterwards, so _ChangeVisibleState only
            /// requests delayed initialization once the form has completed its own install step.
            /// </summary>
            internal void InstallInContainerComplete(InplaceFormHolder inplaceFormHolder)
            {
                InplaceForm.InstallInContainerComplete(inplaceFormHolder);
                Installed = true;
            }

            /// <summary>
            /// Resets the holder for a new cycle after the form shuts down: visible state back to
            /// Visible (which also lifts a programmatic hide), not activated, not installed and not
            /// loaded, so the next LoadObject or InitNewObject runs again, and the page's
            /// TryActivateWasCalled flag cleared.
            /// </summary>
            internal void Shutdown()
            {
                ((IForm)InplaceForm).Shutdown();
                _VisibleState = VisibleState.Visible;
                WasActivated = false;
                Installed = false;
                _LoadObjectComplete = false;
                if (_FormPage != null)
                    _FormPage.TryActivateWasCalled = false;
            }

            /// <summary>
            /// Returns silently when the holder is disabled or has no page or container. A call
            /// from a non-UI thread is marshalled to the container's thread and re-enters this
            /// method there. If the page's handle exists, activation goes ahead; otherwise the
            /// request is remembered on the page and in _FormPageNotCreated, and the container is
            /// asked to pre-activate. The next successful attempt passes true for that earlier
            /// deferral and then clears it.
            /// </summary>
            internal void TryActivate()
            {
                if (Enabled == false || _FormPage == null || _InplaceFormCollectionContainerControl == null)
                    return;

                if (this.InplaceFormCollectionContainerControl.InvokeRequired)
                {
                    SynchronizeInvoker.Invoke((ISynchronizeInvoke)this.InplaceFormCollectionContainerControl, new SynchronizeInvoker.VoidInvoker(TryActivate));
                    return;
                }

                if (FormPage != null && FormPage.Created)
                {
                    _FormPage.WasActivated = true;

                    // A selected page can still be hidden here; it is made visible before the
                    // container activates the holder.
                    if (_InplaceFormsTabControl.SelectedTab == _FormPage && _FormPage.Visible == false)
                    {
                        _FormPage.Visible = true;
                    }
                    _InplaceFormCollectionContainerControl.ActivateInplaceFormHolder(this, _FormPageNotCreated);
                    _FormPageNotCreated = false;
                }
                else
                {
                    _FormPage.TryActivateWasCalled = true;
                    _FormPageNotCreated = true;
                    _InplaceFormCollectionContainerControl.PreActivateInplaceFormHolder(this);
                }
            }

            /// <summary>
            /// Shows the form's name and unique name when FormInfo is set, otherwise the default
            /// type name.
            /// </summary>
            public override string ToString()
            {
                if (FormInfo != null)
                    return FormInfo.Name + "  UniqueName:" + FormInfo.UniqueName;

                return base.ToString();
            }

            /// <summary>
            /// True from the first successful LoadObject or InitNewObject until Shutdown.
            /// </summary>
            internal bool Loaded
            {
                get { return _LoadObjectComplete; }
            }

            /// <summary>
            /// Runs once per load cycle; later calls are ignored until Shutdown clears the flag.
            /// Actions are installed with the object's session before the form loads the object,
            /// and the flag is set only after the form's LoadObject returns, so if that throws the
            /// next call repeats both steps.
            /// </summary>
            internal void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, InplaceFormCollectionContainerControl inplaceFormCollectionContainerControl)
            {
                if (_LoadObjectComplete == false)
                {
                    _InstallActionsInInplaceForm(loadedObject.Session);
                    ((IPersistObject)InplaceForm).LoadObject(loadedObject, contextContainerAttribute, inplaceFormCollectionContainerControl);
                    _LoadObjectComplete = true;
                }
            }

            /// <summary>
            /// Only forms deriving from BasePropertiesControl receive actions, through their
            /// ActionManager; other forms are skipped.
            /// </summary>
            private void _InstallActionsInInplaceForm(IJalmeZoSession jalmeZoSession)
            {
                var form = InplaceForm as BasePropertiesControl;
                if (form != null)
                    _InstallActions(form.ActionManager, jalmeZoSession);
            }

            /// <summary>
            /// Counterpart of LoadObject for a new object; both share _LoadObjectComplete, so only
            /// the first of the two to succeed runs in a cycle.
            /// </summary>
            internal void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, InplaceFormCollectionContainerControl inplaceFormCollectionContainerControl)
            {
                if (_LoadObjectComplete == false)
                {
                    _InstallActionsInInplaceForm(newObject.Session);
                    ((IPersistObject)InplaceForm).InitNewObject(newObject, contextContainerAttribute, inplaceFormCollectionContainerControl);
                    _LoadObjectComplete = true;
                }
            }
        }

        #endregion

        #region TabControlEx

        /// <summary>
        /// Drag state runs through the mouse handlers: mouse down on a tab records the page and
        /// start point, a left-button move of at least _DragDropDelta pixels in either axis starts
        /// DoDragDrop, drag-over shows a floating popup with the tab text, and drop moves the page
        /// to the target tab's index. A press and release on the same tab without a drag counts as
        /// a click.
        /// </summary>
        private class TabControlEx : TabControl
        {
            /// <summary>
            /// One popup form is created with the control and reused for every drag.
            /// </summary>
            private readonly FloatingPopupTextForm _FloatingPopupTextForm = new FloatingPopupTextForm();
            private Point _DragDropStartPosition;
            private TabPage _DraggedTabPage;
            /// <summary>
            /// Serves both as the drag start threshold and as the popup's horizontal offset and
            /// extra width.
            /// </summary>
            private const int _DragDropDelta = 10;

            /// <summary>
            /// The native handle is created first, and the library patch is applied right after it
            /// exists.
            /// </summary>
            protected override void CreateHandle()
            {
                base.CreateHandle();
                Dravodor.FUIS.WindowsFormsPatches.Control.Unflick(this);
            }

            /// <summary>
            /// If base handling throws, it is retried with AllowDrop off, so the control then works
            /// without drop-target support and drag reordering is unavailable; a second failure
            /// propagates.
            /// </summary>
            protected override void OnHandleCreated(EventArgs e)
            {
                try
                {
                    base.OnHandleCreated(e);
                }
                catch
                {
                    this.AllowDrop = false;
                    base.OnHandleCreated(e);
                }
            }

            /// <summary>
            /// Drop coordinates are in screen space while GetTabRect is client-relative, hence the
            /// conversion. Only a TabPageEx belonging to this control is moved, and only onto a
            /// different tab. With pages A,B,C,D, dropping A on C gives source 0 and dest 2;
            /// removing A leaves B,C,D and inserting at 2 gives B,C,A,D. Dropping D on B gives
            /// source 3 and dest 1; the result is A,D,B,C.
            /// </summary>
            protected override void OnDragDrop(DragEventArgs e)
            {
                base.OnDragDrop(e);
                _HidePopup();

                var ptScreen = new Point(e.X, e.Y);
                Point ptClient = PointToClient(ptScreen);

                TabPage destPage = GetTabPageByPoint(ptClient);
                if (destPage != null)
                {
                    if (e.Data.GetDataPresent(typeof(TabPageEx)))
                    {
                        e.Effect = DragDropEffects.Move;
                        var sourcePage = (TabPageEx)e.Data.GetData(typeof(TabPageEx));
                        int sourceIndex = FindIndex(sourcePage);
                        int destIndex = FindIndex(destPage);
                        if (sourceIndex != destIndex && sourcePage.Parent == this)
                        {
                            TabPages.Remove(sourcePage);
                            TabPages.Insert(destIndex, sourcePage);
                            SelectedTab = sourcePage;

                            // The moved page is selected, and the container's design is marked
                            // dirty because the tab order changed.
                            if (sourcePage.InplaceFormHolder != null)
                            {
                                if (sourcePage.InplaceFormHolder != null ||
                                    sourcePage.InplaceFormHolder.InplaceFormCollectionContainerControl != null)
                                {
                                    sourcePage.InplaceFormHolder.InplaceFormCollectionContainerControl.InternalFormDesignDirty =
                                        true;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The effect is set only for TabPageEx data, to Move with Scroll over a tab of this
            /// control and None elsewhere or for pages of another control; other data keeps
            /// whatever the base handler set. The popup follows the cursor only for pages of this
            /// control.
            /// </summary>
            protected override void OnDragOver(DragEventArgs e)
            {
                base.OnDragOver(e);

                var ptScreen = new Point(e.X, e.Y);
                Point ptClient = PointToClient(ptScreen);

                TabPage destPage = GetTabPageByPoint(ptClient);

                if (e.Data.GetDataPresent(typeof(TabPageEx)))
                {
                    var sourcePage = (TabPageEx)e.Data.GetData(typeof(TabPageEx));
                    if (sourcePage.Parent == this)
                    {
                        _ShowPopup(new Point(e.X, e.Y), sourcePage.Text);

                        if (destPage != null)
                        {
                            e.Effect = DragDropEffects.Move | DragDropEffects.Scroll;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }

            /// <summary>
            /// Offsets the popup 10 px right of the cursor. The first call measures the text and
            /// shows the popup sized to it plus 4 px in height and 10 px in width, so text
            /// measuring 60x13 gives a 70x17 popup at (x+10, y); later calls during the same drag
            /// only move it.
            /// </summary>
            private void _ShowPopup(Point point, string text)
            {
                point.X += _DragDropDelta;
                if (_FloatingPopupTextForm.IsVisible == false)
                {
                    Size sz = GdiTextUtils.MeasureText(Rectangle.Empty, Font, 32, text);
                    sz.Height += 4;
                    sz.Width += _DragDropDelta;
                    _FloatingPopupTextForm.ShowPopup(new Rectangle(point, sz), text);
                }
                else
                    _FloatingPopupTextForm.Location = point;
            }

            /// <summary>
            /// Once a drag starts, OnMouseMove clears _DraggedTabPage, so only a press and release
            /// on the same tab without dragging reaches the toggle. In form-design mode that click
            /// flips the holder's HiddenAtRuntime and marks the design dirty. Every mouse up hides
            /// the popup and clears the drag state.
            /// </summary>
            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);

                if (e.Button == MouseButtons.Left)
                {
                    TabPage page = GetTabPageByPoint(new Point(e.X, e.Y));
                    if (_DraggedTabPage != null && _DraggedTabPage == page)
                    {
                        var tabPageExx = page as TabPageEx;
                        if (tabPageExx != null && tabPageExx.InplaceFormHolder != null &&
                            tabPageExx.InplaceFormHolder.InplaceFormCollectionContainerControl != null &&
                            tabPageExx.InplaceFormHolder.InplaceFormCollectionContainerControl.FormDesignMode)
                        {
                            tabPageExx.InplaceFormHolder.HiddenAtRuntime = !tabPageExx.InplaceFormHolder.HiddenAtRuntime;
                            tabPageExx.InplaceFormHolder.InplaceFormCollectionContainerControl.InternalFormDesignDirty = true;
                        }
                    }
                }
                _HidePopup();
                _DraggedTabPage = null;
            }

            protected override void OnDragLeave(EventArgs e)
            {
                base.OnDragLeave(e);
                _HidePopup();
            }

            private void _HidePopup()
            {
                if (_FloatingPopupTextForm.IsVisible)
                    _FloatingPopupTextForm.HidePopup();
            }

            /// <summary>
            /// Either axis reaching the threshold starts the drag: from a start of (100,5), a move
            /// to (108,12) gives dx 8 and dy 7 and does nothing, while (110,5) gives dx 10 and
            /// starts it. DoDragDrop returns when the drag ends, and the finally block clears the
            /// page so the following mouse up is not taken as a click.
            /// </summary>
            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                bool performDragDrop = _DraggedTabPage != null && e.Button == MouseButtons.Left;
                if (performDragDrop)
                {
                    if (Math.Abs(_DragDropStartPosition.X - e.X) >= _DragDropDelta
                        || Math.Abs(_DragDropStartPosition.Y - e.Y) >= _DragDropDelta)
                    {
                        try
                        {
                            DoDragDrop(_DraggedTabPage, DragDropEffects.All);
                        }
                        finally
                        {
                            _DraggedTabPage = null;
                        }
                    }
                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);

                if (e.Button != MouseButtons.Left)
                    return;

                Point ptScreen = new Point(e.X, e.Y);
                // Mouse event coordinates are already client-relative, which GetTabRect expects,
                // so unlike the drag handlers no conversion is made here.
                TabPage page = GetTabPageByPoint(ptScreen);
                if (page != null)
                {
                    _DragDropStartPosition = e.Location;
                    _DraggedTabPage = page;
                }
            }

            /// <summary>
            /// Returns the first tab whose header rectangle contains the point, or null when the
            /// point is over no header, such as the page body or empty strip space.
            /// </summary>
            private TabPage GetTabPageByPoint(Point pt)
            {
                TabPage foundPage = null;
                for (int i = 0; i < TabPages.Count; i++)
                {
                    if (GetTabRect(i).Contains(pt))
                    {
                        foundPage = TabPages[i];
                        break;
                    }
                }
                return foundPage;
            }

            /// <summary>
            /// Reference comparison over the pages; -1 when the page is not in this control.
            /// </summary>
            private int FindIndex(TabPage page)
            {
                for (int i = 0; i < TabPages.Count; i++)
                {
                    if (TabPages[i] == page)
                        return i;
                }
                return -1;
            }
        }

        #endregion

        #region TabPageEx

        internal partial class TabPageEx : TabPage
        {
            /// <summary>
            /// Both activation flags start false and the holder is fixed at construction, since its
            /// setter is private.
            /// </summary>
            public TabPageEx(string text, InplaceFormHolder formHolder)
                : base(text)
            {
                this.WasActivated = false;
                this.TryActivateWasCalled = false;
                this.InplaceFormHolder = formHolder;
            }

            /// <summary>
            /// Set by TryActivate when the page had no handle yet; cleared by Shutdown.
            /// </summary>
            public bool TryActivateWasCalled { get; set; }

            /// <summary>
            /// Set by TryActivate once the page exists and activation is passed on to the
            /// container.
            /// </summary>
            public bool WasActivated { get; set; }

            public InplaceFormHolder InplaceFormHolder { get; private set; }

            /// <summary>
            /// Reads through the holder to its container, so both must be non-null.
            /// </summary>
            public bool InplaceFormActivationAllowed
            {
                get { return InplaceFormHolder.InplaceFormCollectionContainerControl.InplaceFormActivationAllowed; }
            }
            private bool _ControlCreated = false;
        }

        #endregion

        #region LayoutEngine

        /// <summary>
        /// Places the container's children top to bottom by accumulating currentPositionY, then
        /// arranges the tab control, splitter and preview pane according to the splitter's Dock
        /// value: stacked for Top, side by side for Left, and a single filling control for Bottom.
        /// </summary>
        private class LayoutEngineEx : LayoutEngine
        {
            private static LayoutEngineEx _LayoutEngine;
            private const int ButtonPadding = 1;
            private const int SplitterWidth = 3;

            /// <summary>
            /// Created on first access and then shared by every container using this engine.
            /// </summary>
            public static LayoutEngineEx Instance
            {
                get
                {
                    if (_LayoutEngine == null)
                    {
                        _LayoutEngine = new LayoutEngineEx();
                    }
                    return _LayoutEngine;
                }
            }

            /// <summary>
            /// Does nothing and returns false for any other container or one that is not visible;
            /// otherwise arranges the children and returns true to the WinForms layout machinery.
            /// </summary>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                var inplaceFormContainer = container as InplaceFormCollectionContainerControl;
                if (inplaceFormContainer == null || inplaceFormContainer.Visible == false)
                    return false;

                // Running offset from the top of DisplayRectangle; each placed bar pushes the
                // following controls down by its height.
                int currentPositionY = 0;
                if (inplaceFormContainer._MainToolStrip.Visible)
                {
                    inplaceFormContainer._MainToolStrip.SetBounds(
                        inplaceFormContainer.DisplayRectangle.X, inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                        inplaceFormContainer.DisplayRectangle.Width, inplaceFormContainer._MainToolStrip.Height);
                    currentPositionY += inplaceFormContainer._MainToolStrip.Height;
                }

                // The empty-state control takes all space below the toolstrip and does not advance
                // currentPositionY, so the controls placed afterwards share that area.
                if (inplaceFormContainer._EmptyControl != null)
                {
                    inplaceFormContainer._EmptyControl.SetBounds(inplaceFormContainer.DisplayRectangle.X, inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                        inplaceFormContainer.DisplayRectangle.Width, inplaceFormContainer.DisplayRectangle.Height - currentPositionY);
                }


                // Attachment row: the document card view sits at X+3 with its own size, and the
                // attachments view takes the rest of the width at its preferred height. With width
                // 800 and a card view 120 wide, currentWidth becomes 121 and the attachments view
                // is placed at X+121 with width 679. Only the attachments view's height advances
                // currentPositionY.
                if (inplaceFormContainer.HasAttachments && inplaceFormContainer.ShowAttachmentsBar)
                {
                    int currentWidth = 0;
                    if (inplaceFormContainer._DocumentCardListView != null)
                    {
                        inplaceFormContainer._DocumentCardListView.SetBounds(
                            inplaceFormContainer.DisplayRectangle.X + SplitterWidth,
                            inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                            inplaceFormContainer._DocumentCardListView.Width, inplaceFormContainer._DocumentCardListView.Height);
                        currentWidth += (inplaceFormContainer._DocumentCardListView.Width + ButtonPadding);
                    }

                    if (inplaceFormContainer._AttachmentsListView != null)
                    {
                        int newAttachmentListViewHeight = inplaceFormContainer._AttachmentsListView.PrefferedAttachmentListViewHeight;
                        inplaceFormContainer._AttachmentsListView.SetBounds(
                            inplaceFormContainer.DisplayRectangle.X + currentWidth,
                            inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                            inplaceFormContainer.DisplayRectangle.Width - currentWidth,
                            newAttachmentListViewHeight);

                        if (inplaceFormContainer.HasAttachments && inplaceFormContainer.ShowAttachmentsBar)
                            currentPositionY += inplaceFormContainer._AttachmentsListView.Height;
                    }
                }

                // Without a preview the tab control fills the remaining height. With a preview its
                // height comes from PreviewInplaceFormsTabControlSize, is cut to half the display
                // height when it would reach the bottom, and falls back to
                // BeforeMinimizeTabControlSize below 30 px. With display height 600, offset 25 and
                // a stored height 700, 25+700 is at least 600, so the height becomes 300; a stored
                // height of 20 is replaced by the remembered height.
                if (inplaceFormContainer._Splitter.Dock == DockStyle.Top)
                {
                    int currentHeight = inplaceFormContainer.DisplayRectangle.Height - currentPositionY;
                    if (inplaceFormContainer.PreviewVisible || inplaceFormContainer.EmptyPreviewVisible) //preview
                    {
                        // When the bars above leave no room, the remembered height is set to the
                        // preview tab height for later use.
                        if (currentHeight <= 0)
                            inplaceFormContainer.BeforeMinimizeTabControlSize = new Size(inplaceFormContainer.BeforeMinimizeTabControlSize.Width, inplaceFormContainer.PreviewInplaceFormsTabControlSize.Height);

                        currentHeight = inplaceFormContainer.PreviewInplaceFormsTabControlSize.Height;
                        if (currentPositionY + currentHeight >= inplaceFormContainer.DisplayRectangle.Height)
                        {
                            currentHeight = inplaceFormContainer.DisplayRectangle.Height/2;
                        }

                        if (currentHeight < 30)
                        {
                            currentHeight = inplaceFormContainer.BeforeMinimizeTabControlSize.Height;
                        }
                    }
                    inplaceFormContainer._InplaceFormsTabControl.SetBounds(inplaceFormContainer.DisplayRectangle.X,
                                                                           inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                                                                           inplaceFormContainer.DisplayRectangle.Width, currentHeight);
                    currentPositionY += currentHeight;

                    // The empty preview is checked first, so it wins when both preview flags are
                    // set; a 3 px splitter follows the tab control and the preview fills the rest
                    // of the height.
                    if (inplaceFormContainer.EmptyPreviewVisible)
                    {
                        inplaceFormContainer._Splitter.SetBounds(
                            inplaceFormContainer.DisplayRectangle.X, inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                            inplaceFormContainer.DisplayRectangle.Width, SplitterWidth);
                        currentPositionY += SplitterWidth;

                        inplaceFormContainer._QuestionFilePreviewControl.SetBounds(inplaceFormContainer.DisplayRectangle.X,
                                                                                   inplaceFormContainer.DisplayRectangle.Y +
                                                                                   currentPositionY,
                                                                                   inplaceFormContainer.DisplayRectangle.Width,
                                                                                   inplaceFormContainer.DisplayRectangle.Height -
                                                                                   currentPositionY);
                    }
                    else if (inplaceFormContainer.PreviewVisible)
                    {
                        inplaceFormContainer._Splitter.SetBounds(
                            inplaceFormContainer.DisplayRectangle.X, inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                            inplaceFormContainer.DisplayRectangle.Width, SplitterWidth);
                        currentPositionY += SplitterWidth;

                        inplaceFormContainer._FilePreviewHandlerHostControl.SetBounds(inplaceFormContainer.DisplayRectangle.X,
                                                                                      inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                                                                                      inplaceFormContainer.DisplayRectangle.Width,
                                                                                      inplaceFormContainer.DisplayRectangle.Height -
                                                                                      currentPositionY);
                    }
                }
                // The tab control sits on the left. With a preview it takes half the container
                // width until the vertical splitter has been moved; after that it keeps its
                // current width, or half when it covers the whole container, and a positive width
                // is remembered in BeforeMinimizeTabControlSize. A width of zero or less falls
                // back to that remembered width. Without a preview it takes the full width. For
                // width 1000 and an unmoved splitter, the tab control is 500 wide, the splitter
                // spans 500 to 503 and the preview starts at X+503 with width 497.
                if (inplaceFormContainer._Splitter.Dock == DockStyle.Left)
                {
                    int currentWidth = 0;
                    int currentInplaceFormsTabControlWidth = 0;
                    if (inplaceFormContainer.PreviewVisible || inplaceFormContainer.EmptyPreviewVisible) //preview
                    {
                        if (inplaceFormContainer._IsVerticalSplitterMoved)
                        {
                            if (inplaceFormContainer._InplaceFormsTabControl.Width >= inplaceFormContainer.Width)
                                currentInplaceFormsTabControlWidth = inplaceFormContainer.Width / 2;
                            else
                                currentInplaceFormsTabControlWidth = inplaceFormContainer._InplaceFormsTabControl.Width;

                            if (currentInplaceFormsTabControlWidth > 0)
                                inplaceFormContainer.BeforeMinimizeTabControlSize = new Size(currentInplaceFormsTabControlWidth, inplaceFormContainer.BeforeMinimizeTabControlSize.Height);
                        }
                        else
                            currentInplaceFormsTabControlWidth = inplaceFormContainer.Width / 2;

                        if (currentInplaceFormsTabControlWidth <= 0)
                            currentInplaceFormsTabControlWidth = inplaceFormContainer.BeforeMinimizeTabControlSize.Width;
                    }
                    else
                    {
                        currentInplaceFormsTabControlWidth = inplaceFormContainer.Width;
                    }

                    inplaceFormContainer._InplaceFormsTabControl.SetBounds(inplaceFormContainer.DisplayRectangle.X,
                                                                           inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                                                                           currentInplaceFormsTabControlWidth,
                                                                           inplaceFormContainer.DisplayRectangle.Height - currentPositionY);

                    currentWidth += currentInplaceFormsTabControlWidth;

                    if (inplaceFormContainer.EmptyPreviewVisible)
                    {
                        inplaceFormContainer._Splitter.SetBounds(
                            inplaceFormContainer.DisplayRectangle.X + currentWidth, inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                            SplitterWidth, inplaceFormContainer.DisplayRectangle.Height - currentPositionY);
                        currentWidth += SplitterWidth;

                        inplaceFormContainer._QuestionFilePreviewControl.SetBounds(inplaceFormContainer.DisplayRectangle.X + currentWidth,
                                                                                   inplaceFormContainer.DisplayRectangle.Y +
                                                                                   currentPositionY,
                                                                                   inplaceFormContainer.DisplayRectangle.Width -
                                                                                   currentWidth,
                                                                                   inplaceFormContainer.DisplayRectangle.Height -
                                                                                   currentPositionY);
                        currentPositionY += inplaceFormContainer._QuestionFilePreviewControl.Height;
                    }
                    else if (inplaceFormContainer.PreviewVisible)
                    {
                        inplaceFormContainer._Splitter.SetBounds(
                            inplaceFormContainer.DisplayRectangle.X + currentWidth, inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                            SplitterWidth, inplaceFormContainer.DisplayRectangle.Height - currentPositionY);
                        currentWidth += SplitterWidth;

                        inplaceFormContainer._FilePreviewHandlerHostControl.SetBounds(
                            inplaceFormContainer.DisplayRectangle.X + currentWidth, inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                            inplaceFormContainer.DisplayRectangle.Width - currentWidth, inplaceFormContainer.DisplayRectangle.Height - currentPositionY);
                        currentPositionY += inplaceFormContainer._FilePreviewHandlerHostControl.Height;
                    }
                }
                // Only one control is placed here: the empty preview, else the file preview, else
                // the tab control, filling everything below currentPositionY.
                if (inplaceFormContainer._Splitter.Dock == DockStyle.Bottom)
                {
                    if (inplaceFormContainer.EmptyPreviewVisible)
                        inplaceFormContainer._QuestionFilePreviewControl.SetBounds(
                            inplaceFormContainer.DisplayRectangle.X, inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                            inplaceFormContainer.DisplayRectangle.Width, inplaceFormContainer.DisplayRectangle.Height - currentPositionY);
                    else if (inplaceFormContainer.PreviewVisible)
                        inplaceFormContainer._FilePreviewHandlerHostControl.SetBounds(
                            inplaceFormContainer.DisplayRectangle.X, inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                            inplaceFormContainer.DisplayRectangle.Width, inplaceFormContainer.DisplayRectangle.Height - currentPositionY);
                    else
                        inplaceFormContainer._InplaceFormsTabControl.SetBounds(
                            inplaceFormContainer.DisplayRectangle.X, inplaceFormContainer.DisplayRectangle.Y + currentPositionY,
                            inplaceFormContainer.DisplayRectangle.Width, inplaceFormContainer.DisplayRectangle.Height - currentPositionY);
                }
                // When attachments exist but the bar is switched off, the two list views are
                // hidden on every layout pass.
                if (inplaceFormContainer.HasAttachments && inplaceFormContainer.ShowAttachmentsBar == false)
                    inplaceFormContainer._VisibleStateForAttachmentListViewDocumentCardListView(false);
                return true;
            }
        }

        #endregion

        #region ObjectHolderEventsHandler

        /// <summary>
        /// Reports save progress in a status strip: the label and progress bar are created only
        /// when a strip is given, added in BeforeSaveChanges and removed in AfterSaveChanges. Every
        /// member returns without effect when _Control is null or the call comes from a thread
        /// other than the control's, so updates from a background thread are dropped rather than
        /// marshalled.
        /// </summary>
        public class ObjectHolderEventsHandler : IObjectHolderEventsNotifier
        {
            private readonly StatusStrip _MainStatusStrip;
            private readonly ToolStripProgressBar _ToolStripProgressBar;
            private readonly ToolStripLabel _ToolStripLabel;
            private readonly Control _Control;

            /// <summary>
            /// The control is used only for the null and InvokeRequired checks; the status strip
            /// may be null, in which case no label or bar exists.
            /// </summary>
            public ObjectHolderEventsHandler(StatusStrip mainStatusStrip, Control control)
            {
                _Control = control;
                _MainStatusStrip = mainStatusStrip;
                if (_MainStatusStrip != null)
                {
                    _ToolStripProgressBar = new ToolStripProgressBar();
                    _ToolStripLabel = new ToolStripLabel();
                }
            }

            #region Implementation of IObjectHolderEventsNotifier

            /// <summary>
            /// Disposal of the object holder needs no status cleanup here.
            /// </summary>
            public void ObjectDisposed(IObjectHolder sender)
            {
            }

            /// <summary>
            /// The label is reset and the bar set to 0 before both are added, so each save starts
            /// from an empty display.
            /// </summary>
            public void BeforeSaveChanges(IObjectHolder sender, bool savingToServer)
            {
                if (_Control == null)
                    return;

                if (_Control.InvokeRequired)
                    return;

                _ClearStatusInfo();
                if (_MainStatusStrip != null)
                {
                    _MainStatusStrip.Items.AddRange(new ToolStripItem[] { _ToolStripLabel, _ToolStripProgressBar });
                    _ToolStripProgressBar.Maximum = 100;
                    _ToolStripProgressBar.Step = 1;
                    _ToolStripProgressBar.Alignment = ToolStripItemAlignment.Right;
                    _MainStatusStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
                    if (_ToolStripProgressBar.ProgressBar != null)
                        _ToolStripProgressBar.ProgressBar.Refresh();
                }
            }

            /// <summary>
            /// The label and bar are removed whether or not the save succeeded.
            /// </summary>
            public void AfterSaveChanges(IObjectHolder sender, bool succeeded, bool savingToServer)
            {
                if (_Control == null)
                    return;

                if (_Control.InvokeRequired)
                    return;

                _RemoveStatusAndProgress();
            }

            /// <summary>
            /// Expects a fraction from 0 to 1, scaled to the 0..100 range and truncated, so 0.456
            /// shows as 45; a value outside that range gives a Value beyond the bar's limits, which
            /// the progress bar rejects with an exception.
            /// </summary>
            public double Progress
            {
                set
                {
                    if (_Control == null)
                        return;

                    if (_Control.InvokeRequired)
                        return;

                    if (_ToolStripProgressBar != null)
                    {
                        _ToolStripProgressBar.Value = (int)(value * 100);
                        if (_ToolStripProgressBar.ProgressBar != null)
                            _ToolStripProgressBar.ProgressBar.Refresh();
                    }
                }
            }

            /// <summary>
            /// The progress bar is refreshed after the label changes so the strip repaints during a
            /// long save.
            /// </summary>
            public string Status
            {
                set
                {
                    if (_Control == null)
                        return;

                    if (_Control.InvokeRequired)
                        return;

                    if (_MainStatusStrip != null)
                    {
                        _ToolStripLabel.Text = value;
                        if (_ToolStripProgressBar.ProgressBar != null)
                            _ToolStripProgressBar.ProgressBar.Refresh();
                    }
                }
            }

            /// <summary>
            /// Resets the bar to 0 and blanks the label; does nothing when no strip was given,
            /// because the items were never created.
            /// </summary>
            private void _ClearStatusInfo()
            {
                if (_Control == null)
                    return;

                if (_Control.InvokeRequired)
                    return;

                if (_ToolStripProgressBar != null && _ToolStripLabel != null)
                {
                    if (_ToolStripProgressBar.ProgressBar != null)
                        _ToolStripProgressBar.ProgressBar.Value = 0;
                    _ToolStripLabel.Text = "";
                    if (_ToolStripProgressBar.ProgressBar != null)
                        _ToolStripProgressBar.ProgressBar.Refresh();
                }
            }

            /// <summary>
            /// Removes each item only when present, so it does not fail when BeforeSaveChanges
            /// never added them.
            /// </summary>
            private void _RemoveStatusAndProgress()
            {
                if (_Control == null)
                    return;

                if (_Control.InvokeRequired)
                    return;

                if (_MainStatusStrip != null)
                {
                    if (_MainStatusStrip.Items.Contains(_ToolStripLabel))
                        _MainStatusStrip.Items.Remove(_ToolStripLabel);
                    if (_MainStatusStrip.Items.Contains(_ToolStripProgressBar))
                        _MainStatusStrip.Items.Remove(_ToolStripProgressBar);
                    if (_ToolStripProgressBar.ProgressBar != null)
                        _ToolStripProgressBar.ProgressBar.Refresh();
                }
            }
            #endregion
        }
        #endregion
    }
}
