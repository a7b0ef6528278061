using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Net.Security;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.Messaging.Plugin.Interfaces;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.Messaging.Plugin.Reports
{
    /// <summary>
    /// Unique names of the four report forms. Each key is read both by a FormInfo's UniqueName and
    /// by the matching form's FormUniqueName, so changing one value here moves both sides together.
    /// </summary>
    static public class FormNames
    {
        public static readonly string UnreadReport = "00000000680EF45DAF364C6691B3C0FCCC2D8D3D";
        public static readonly string ReadReport = "0000000032A5B27034E44F78ABBF70D2C28AB4AE";
        public static readonly string DeliveryReport = "000000002837ABB6F281473384077693F6F1F96D";
        public static readonly string NondeliveryReport = "00000000518EC3CDD6D14310BA8CFC024EAD1F6C";
    }

    /// <summary>
    /// Shared base of the four report forms. It keeps all InboundMessageForm behaviour and only
    /// replaces the body with HTML built from the report object.
    /// </summary>
    class BaseReportForm : InboundMessageForm 
    {
        /// <summary>
        /// The base activation runs first, so the report HTML is the last thing this method writes
        /// to BodyControl.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // The HTML is rebuilt from ObjectHolder on every activation, so it follows the object
            // held at that moment.
            BodyControl.LoadHtmlBody(ReportHelper.BuildHtmlBodyForReport(ObjectHolder));
        }

        /// <summary>
        /// Forwards every action unchanged, so report forms act exactly like the inbound message
        /// form.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }

    /// <summary>
    /// Registers UnreadReportForm as a modal, common-priority form for the unread report category.
    /// It names the inbound message form as the form it overrides.
    /// </summary>
    public class UnreadReportFormInfo : IFormInfoOverride
    {
        #region IFormInfo Members

        /// <summary>
        /// Context
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// Priority
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Created instance
        /// </summary>
        /// <returns>Returns form</returns>
        public IForm CreateInstance()
        {
            // A new form instance is created on every call; none is shared.
            return new UnreadReportForm();
        }

        /// <summary>
        /// Clones form information
        /// </summary>
        /// <returns>New form information instance</returns>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Icon
        /// </summary>
        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// UniqueName
        /// </summary>
        public string UniqueName
        {
            // Must stay equal to UnreadReportForm.FormUniqueName. Both read
            // FormNames.UnreadReport.
            get { return FormNames.UnreadReport; }
        }

        public string Name
        {
            get { return Resources.UnreadReportFormName; }
        }

        public string Description
        {
            get { return Resources.UnreadReportFormDesc; }
        }

        public string[] CategoryNames
        {
            // Exactly one category, taken from the messaging schema's unread report.
            get { return new string[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UnreadReport.Category.Name }; }
        }

        /// <summary>
        /// Returns category attribute names
        /// </summary>
        /// <param name="categoryName">Category name</param>
        /// <returns>Returns attribute names</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category name, so no attribute names are supplied.
            return null;
        }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Only the inbound message form is overridden.
                return new string[] { InboundMessageForm.UniqueName };
            }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                // A fresh copy of the inbound form's actions. Report forms add no actions of their
                // own, and callers cannot change the shared list through the result.
                List<IActionInfo> mCommandActionList = new List<IActionInfo>();
                mCommandActionList.AddRange(InboundMessageFormActions.ActionInfos);
                return mCommandActionList.ToArray();
            }
        }

        #endregion
    }

    /// <summary>
    /// Registers ReadReportForm for the read report category. Its setup matches the unread form
    /// info apart from names and category.
    /// </summary>
    public class ReadReportFormInfo : IFormInfoOverride
    {
        #region IFormInfo Members

        /// <summary>
        /// Context
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// Priority
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Created instance
        /// </summary>
        /// <returns>Returns form</returns>
        public IForm CreateInstance()
        {
            return new ReadReportForm();
        }

        /// <summary>
        /// Clones form information
        /// </summary>
        /// <returns>New form information instance</returns>
        public IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Icon
        /// </summary>
        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// UniqueName
        /// </summary>
        public string UniqueName
        {
            // Must stay equal to ReadReportForm.FormUniqueName. Both read FormNames.ReadReport.
            get { return FormNames.ReadReport; }
        }

        public string Name
        {
            get { return Resources.ReadReportFormName; }
        }

        public string Description
        {
            get { return Resources.ReadReportFormDesc; }
        }

        public string[] CategoryNames
        {
            // Exactly one category, taken from the messaging schema's read report.
            get { return new string[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ReadReport.Category.Name }; }
        }

        /// <summary>
        /// Returns category attribute names
        /// </summary>
        /// <param name="categoryName">Category name</param>
        /// <returns>Returns attribute names</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[] { InboundMessageForm.UniqueName };
            }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                // A fresh copy of the inbound form's actions; nothing is added.
                List<IActionInfo> mCommandActionList = new List<IActionInfo>();
                mCommandActionList.AddRange(InboundMessageFormActions.ActionInfos);
                return mCommandActionList.ToArray();
            }
        }

        #endregion
    }

    /// <summary>
    /// Registers DeliveryReportForm for the delivery report category. Its setup matches the other
    /// report form infos apart from names and category.
    /// </summary>
    public class DeliveryReportFormInfo : IFormInfoOverride
    {
        #region IFormInfo Members

        /// <summary>
        /// Context
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// Priority
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Created instance
        /// </summary>
        /// <returns>Returns form</returns>
        public IForm CreateInstance()
        {
            return new DeliveryReportForm();
        }

        /// <summary>
        /// Clones form information
        /// </summary>
        /// <returns>New form information instance</returns>
        public IFormInfo Clone()
        {
            return null;
        }
        
        /// <summary>
        /// Icon
        /// </summary>
        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// UniqueName
        /// </summary>
        public string UniqueName
        {
            // Must stay equal to DeliveryReportForm.FormUniqueName. Both read
            // FormNames.DeliveryReport.
            get { return FormNames.DeliveryReport; }
        }

        public string Name
        {
            get { return Resources.DeliveryReportFormName; }
        }

        public string Description
        {
            get { return Resources.DeliveryReportFormDesc; }
        }

        public string[] CategoryNames
        {
            // Exactly one category, taken from the messaging schema's delivery report.
            get { return new string[]{ Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.DeliveryReport.Category.Name }; }
        }

        /// <summary>
        /// Returns category attribute names
        /// </summary>
        /// <param name="categoryName">Category name</param>
        /// <returns>Returns attribute names</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[] { InboundMessageForm.UniqueName };
            }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                // A fresh copy of the inbound form's actions; nothing is added.
                List<IActionInfo> mCommandActionList = new List<IActionInfo>();
                mCommandActionList.AddRange(InboundMessageFormActions.ActionInfos);
                return mCommandActionList.ToArray();
            }
        }

        #endregion
    }

    /// <summary>
    /// Registers the non-delivery notice form for the non-delivery report category.
    /// </summary>
    public class NondeliveryReportFormInfo : IFormInfoOverride
    {
        #region IFormInfo Members

        /// <summary>
        /// Context
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// Priority
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Created instance
        /// </summary>
        /// <returns>Returns form</returns>
        public IForm CreateInstance()
        {
            // The class is named UndeliveryReportForm, but its FormUniqueName is
            // FormNames.NondeliveryReport, the same key returned below.
            return new UndeliveryReportForm();
        }

        /// <summary>
        /// Clones form information
        /// </summary>
        /// <returns>New form information instance</returns>
        public IFormInfo Clone()
        {
            return null;
        }
        
        /// <summary>
        /// Icon
        /// </summary>
        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// UniqueName
        /// </summary>
        public string UniqueName
        {
            // Must stay equal to UndeliveryReportForm.FormUniqueName. Both read
            // FormNames.NondeliveryReport.
            get { return FormNames.NondeliveryReport; }
        }

        public string Name
        {
            get { return Resources.NondeliveryReportFormName; }
        }

        public string Description
        {
            get { return Resources.NondeliveryReportFormDesc; }
        }
            
        public string[] CategoryNames
        {
            // Exactly one category, taken from the messaging schema's non-delivery report.
            get { return new string[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.NondeliveryReport.Category.Name }; }
        }

        /// <summary>
        /// Returns category attribute names
        /// </summary>
        /// <param name="categoryName">Category name</param>
        /// <returns>Returns attribute names</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[] { InboundMessageForm.UniqueName };
            }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                // A fresh copy of the inbound form's actions; nothing is added.
                List<IActionInfo> mCommandActionList = new List<IActionInfo>();
                mCommandActionList.AddRange(InboundMessageFormActions.ActionInfos);
                return mCommandActionList.ToArray();
            }
        }

        #endregion
    }

    /// <summary>
    /// Read notice form. It differs from the base only in its unique name.
    /// </summary>
    class ReadReportForm : BaseReportForm 
    {
        protected override string FormUniqueName
        {
            // Must match ReadReportFormInfo.UniqueName, which reads the same constant.
            get { return FormNames.ReadReport; }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // Forwards every action to the inbound message form unchanged.
            base.ActionPerform(actionUniqueName);
        }
    }

    /// <summary>
    /// Description of Resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    class Resources {
        
        /// <summary>
        /// Created on first use and then reused for every lookup in this class.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// While this stays null, ResourceManager looks up strings for the current thread's
        /// CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created without locking. Two threads racing here each build a
                // manager, and the last assignment wins.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resources' namespace and file name. If
                    // it does not, lookups fail at run time rather than at build time.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Messaging.Plugin.Reports.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to \r\n&lt;tr&gt;\r\n&lt;td&gt;&lt;img src=&quot;cid:bcc_icon&quot;/&gt;&lt;/td&gt;\r\n&lt;td width=75&gt;Копия скрытая:&lt;/td&gt;\r\n&lt;td&gt;%BccRecopients%&lt;/td&gt;\r\n&lt;/tr&gt;.
        /// </summary>
        internal static string BCCRecopientRow {
            get {
                // GetString returns null when the key is absent from the resource file, so a
                // renamed key shows up as a null template.
                return ResourceManager.GetString("BCCRecopientRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to \r\n&lt;tr&gt;\r\n&lt;td&gt;&lt;img src=&quot;cid:cc_icon&quot;/&gt;&lt;/td&gt;\r\n&lt;td width=75&gt;Копия:&lt;/td&gt;\r\n&lt;td&gt;%CcRecopients%&lt;/td&gt;\r\n&lt;/tr&gt;.
        /// </summary>
        internal static string CCRecopientRow {
            get {
                return ResourceManager.GetString("CCRecopientRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;div style=&quot;margin-left:15px;font-family:Verdana; font-size:12px;&quot;&gt;
        ///&lt;h2 style=&quot;margin: 15px 15px 15px 15px;font-size:14px;Font-Weight:bold;font-size:12px;color: #2e3192;&quot;&gt;Доставка сообщения&lt;/h2&gt;
        ///Тема сообщения %Subject%&lt;Br&gt;
        ///Отправитель %Sender%&lt;Br&gt;
        ///&lt;table style=&quot;Font-Size:12px;&quot; border=0&gt;
        ///    &lt;tbody style=&quot;Font-Size:12px&quot;&gt;
        ///        &lt;tr&gt;
        ///            &lt;td&gt;&lt;img src=&quot;cid:to_icon&quot;/&gt;&lt;/td&gt;
        ///            &lt;td width=75&gt;Кому:&lt;/td&gt;
        ///            &lt;td&gt;%ToRecopients%&lt;/td&gt;
        ///        &lt;/tr&gt;%CcRecopientRow%%BccRecopientRow%&lt;/tbody&gt;
        ///&lt;/table&gt;
        ///&lt;div st [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string DeliveryReportBody {
            get {
                // The body templates use % delimited placeholders such as %Subject% and %Sender%.
                // Renaming a placeholder in the resource file means changing the code that fills
                // it in.
                return ResourceManager.GetString("DeliveryReportBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дата и время доставки:&lt;Br&gt;
        ///%MessageDate%&lt;Br&gt;
        ///&lt;Br&gt; 
        ///.
        /// </summary>
        internal static string DeliveryReportBodyRecipLine {
            get {
                // A per-recipient line holding the %MessageDate% placeholder. It is separate from
                // the non-delivery variant below.
                return ResourceManager.GetString("DeliveryReportBodyRecipLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение доставлено.
        /// </summary>
        internal static string DeliveryReportFormDesc {
            get {
                return ResourceManager.GetString("DeliveryReportFormDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to JalmeZo. Message delivered.
        /// </summary>
        internal static string DeliveryReportFormName {
            get {
                return ResourceManager.GetString("DeliveryReportFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to \r\n&lt;div style=&quot;margin-left:15px;font-family:Verdana; font-size:12px;&quot;&gt;\r\n&lt;h2 style=&quot;margin: 15px 15px 15px 15px;font-size:14px;Font-Weight:bold;font-size:12px;color: #2e3192;&quot;&gt;Не удалось доставить сообщение&lt;/h2&gt;\r\nТема сообщения %Subject%&lt;Br&gt;\r\nОтправитель %Sender%&lt;Br&gt;\r\n&lt;table style=&quot;Font-Size:12px;&quot; border=0&gt;\r\n    &lt;tbody style=&quot;Font-Size:12px&quot;&gt;\r\n        &lt;tr&gt;\r\n            &lt;td&gt;&lt;img src=&quot;cid:to_icon&quot;/&gt;&lt;/td&gt;\r\n            &lt;td width=75&gt;Кому:&lt;/td&gt;\r\n            &lt;td&gt;%ToRecopients%&lt;/td&gt;\r\n        &lt;/tr&gt;%CcRecopientRow%&lt;br/&gt;%BccRecopientRow%&lt;/tbody&gt;\r\n&lt;/table&gt;\r\n&lt;div style=&quot;width: 600px;marg [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string NondeliveryReportBody {
            get {
                // Unlike the other bodies, this template has a <br/> between the Cc and Bcc row
                // placeholders.
                return ResourceManager.GetString("NondeliveryReportBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение не удалось доставить.
        /// </summary>
        internal static string NondeliveryReportFormDesc {
            get {
                return ResourceManager.GetString("NondeliveryReportFormDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to JalmeZo. Message cannot be delivered.
        /// </summary>
        internal static string NondeliveryReportFormName {
            get {
                return ResourceManager.GetString("NondeliveryReportFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to \r\n&lt;div style=&quot;margin-left:15px;font-family:Verdana; font-size:12px;&quot;&gt;\r\n&lt;h2 style=&quot;margin: 15px 15px 15px 15px;font-size:14px;Font-Weight:bold;font-size:12px;color: #2e3192;&quot;&gt;Сообщение прочитано&lt;/h2&gt;\r\nТема сообщения %Subject%&lt;Br&gt;\r\nОтправитель %Sender%&lt;Br&gt;\r\n&lt;table style=&quot;Font-Size:12px;&quot; border=0&gt;\r\n    &lt;tbody style=&quot;Font-Size:12px&quot;&gt;\r\n        &lt;tr&gt;\r\n            &lt;td&gt;&lt;img src=&quot;cid:to_icon&quot;/&gt;&lt;/td&gt;\r\n            &lt;td width=75&gt;Кому:&lt;/td&gt;\r\n            &lt;td&gt;%ToRecopients%&lt;/td&gt;\r\n        &lt;/tr&gt;%CcRecopientRow%%BccRecopientRow%&lt;/tbody&gt;\r\n&lt;/table&gt;\r\n&lt;div style=&quot;width: 600px;margin [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string ReadReportBody {
            get {
                return ResourceManager.GetString("ReadReportBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение было прочитано получателем.
        /// </summary>
        internal static string ReadReportFormDesc {
            get {
                return ResourceManager.GetString("ReadReportFormDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to JalmeZo. Message was read.
        /// </summary>
        internal static string ReadReportFormName {
            get {
                return ResourceManager.GetString("ReadReportFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to \r\n&lt;tr&gt;\r\n&lt;td&gt;&lt;img src=&quot;cid:to_icon&quot;/&gt;&lt;/td&gt;\r\n&lt;td width=75&gt;Кому:&lt;/td&gt;\r\n&lt;td&gt;%ToRecopients%&lt;/td&gt;\r\n&lt;/tr&gt;.
        /// </summary>
        internal static string ToRecopientRow {
            get {
                // A row template with the %ToRecopients% placeholder. The spelling "Recopients"
                // must be kept wherever the placeholder is matched.
                return ResourceManager.GetString("ToRecopientRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дата и время неудачной попытки доставки сообщения:&lt;Br&gt; 
        ///%MessageDate%&lt;Br&gt; 
        ///&lt;Br&gt;
        ///.
        /// </summary>
        internal static string UnDeliveryReportBodyRecipLine {
            get {
                return ResourceManager.GetString("UnDeliveryReportBodyRecipLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unknown.
        /// </summary>
        internal static string Unknown {
            get {
                // A fallback text looked up like any other resource string, so it is localised
                // with the rest.
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to \r\n&lt;div style=&quot;margin-left:15px;font-family:Verdana; font-size:12px;&quot;&gt;\r\n&lt;h2 style=&quot;margin: 15px 15px 15px 15px;font-size:14px;Font-Weight:bold;font-size:12px;color: #2e3192;&quot;&gt;Сообщение не было прочитано&lt;/h2&gt;\r\nТема сообщения %Subject%&lt;Br&gt;\r\nОтправитель %Sender%&lt;Br&gt;\r\n&lt;table style=&quot;Font-Size:12px;&quot; border=0&gt;\r\n    &lt;tbody style=&quot;Font-Size:12px&quot;&gt;\r\n        &lt;tr&gt;\r\n            &lt;td&gt;&lt;img src=&quot;cid:to_icon&quot;/&gt;&lt;/td&gt;\r\n            &lt;td width=75&gt;Кому:&lt;/td&gt;\r\n            &lt;td&gt;%ToRecopients%&lt;/td&gt;\r\n        &lt;/tr&gt;%CcRecopientRow%%BccRecopientRow%&lt;/tbody&gt;\r\n&lt;/table&gt;\r\n&lt;div styl [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string UnreadReportBody {
            get {
                return ResourceManager.GetString("UnreadReportBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сообщение не было прочитано получателем.
        /// </summary>
        internal static string UnreadReportFormDesc {
            get {
                return ResourceManager.GetString("UnreadReportFormDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to JalmeZo. Message not read.
        /// </summary>
        internal static string UnreadReportFormName {
            get {
                return ResourceManager.GetString("UnreadReportFormName", resourceCulture);
            }
        }
    }
}
