/*
 * Lazily activates the in-place form hosted on a tab page of InplaceFormCollectionContainerControl
 * when the page first shows, erases its background or paints after its control is created.
 * Activation is attempted only when TryActivateWasCalled and InplaceFormActivationAllowed are both
 * set. WasActivated is set only after success, so a failed attempt is retried on the next such
 * message. When activation throws ObjectDisposedException or ShutdownFormException, the parent
 * window form is shut down with changes discarded.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using DataRepresentation = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using patches = Dravodor.FUIS.WindowsFormsPatches;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
	/// ContainerControl containing several forms
	/// </summary>
	public partial class InplaceFormCollectionContainerControl : System.Windows.Forms.UserControl, IInplaceFormCollectionContainer, IInplaceForm, IForm
	{
        internal partial class TabPageEx : TabPage
        {
            protected override void WndProc(ref Message m)
            {
                // Base handling runs first, so activation happens after the page has processed the
                // message.
                base.WndProc(ref m);
                
                if (  
                       (m.Msg == 0x18 /*WM_SHOWWINDOW*/)
                    || (m.Msg == 0x14 /*WM_ERASEBKGND*/)
                    || (m.Msg == 0xf  /*WM_PAINT*/)
                    )
                {
                    if (!WasActivated && _ControlCreated)
                    {
                        if (TryActivateWasCalled && InplaceFormActivationAllowed)
                        {
				            try
				            {
					            this.InplaceFormHolder.TryActivate();
					            WasActivated = true;
				            }
                            catch (ObjectDisposedException)
                            {
                                // Errors while closing after a disposed object are swallowed; in
                                // the ShutdownFormException path they propagate.
                                try
                                {
                                    var ifh = this.InplaceFormHolder.InplaceFormCollectionContainerControl.ParentForm as IWindowForm;
                                    if (ifh != null)
                                    {
                                        // QueryShutdown with ForgetChanges is called before
                                        // Shutdown, so unsaved changes are dropped rather than
                                        // offered for saving.
                                        ifh.QueryShutdown(ShutdownMode.ForgetChanges);
                                        ifh.Shutdown();
                                    }
                                }
                                catch
                                {
                                }
                            }
                            catch (ShutdownFormException)
                            {
                                var ifh = this.InplaceFormHolder.InplaceFormCollectionContainerControl.ParentForm as IWindowForm;
                                if (ifh != null)
                                {
                                    ifh.QueryShutdown(ShutdownMode.ForgetChanges);
                                    ifh.Shutdown();
                                }
                            }
                            catch (Exception)
                            {
                                // Every other exception propagates unchanged, leaving WasActivated
                                // false.
                                throw;
                            }
                        }
                    }
                }
            }

            protected override void OnCreateControl()
            {
                base.OnCreateControl();

                // Until this flag is set, no message triggers activation.
                _ControlCreated = true;
            }
        }

        enum VisibleState
        {
            Visible,
            Hidden,
            HiddenProgrammatically
        }
	}
}
