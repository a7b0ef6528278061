/*
 * Creates the form for a new message through the form manager of the browser form that hosts the
 * message's session, and arranges for that form's component settings to be saved when it shuts
 * down. The FormSettingsSaver is created but never stored; the form's OnBeforeShutdown
 * subscription holds its handler and so keeps it reachable until the first shutdown call, where it
 * detaches itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using System.Configuration;

namespace Dravodor.JalmeZo.Messaging.Plugin {
	public class MailMessageHelper : BaseMailMessageHelper {
		public static IWindowForm CreateFormForNewMessage (IObjectHolder message)
		{
			var browserForm = message.Session.ViewSite.ContextForm as IBrowserForm;
			if (browserForm == null) {
				// Only a context form that is an IBrowserForm supplies the FormManager used below.
				throw new ArgumentException ("message.Session.ViewSite is not IBrowserForm");
			}
			
			var result = browserForm.FormManager.CreateNewForm (null, false, message);
			new FormSettingsSaver (result);
			
			return result;	
		}
		
		
		class FormSettingsSaver {
			
		    public FormSettingsSaver(IForm frmNewMsgForm)
		    {
                frmNewMsgForm.OnBeforeShutdown += OnBeforeShutdown;		    	
			}
		    
        	public void OnBeforeShutdown(object sender, CancelEventArgs e)
        	{
        		var senderForm = sender as IForm;
        		if (senderForm != null)
        		{
        			// Detaching first means settings are saved at most once per form, even if
        			// shutdown is cancelled and raised again.
        			senderForm.OnBeforeShutdown -= OnBeforeShutdown;
        		}
        		
        		// Forms that do not persist their settings are skipped.
        		var formWithSettings = sender as IPersistComponentSettings;
        		if (formWithSettings == null)
        			return;
        					
        		formWithSettings.SaveComponentSettings();
        	}
		}

	}
}
