using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailUser;

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
    /// <summary>
    /// Информация о специализированной форме адресаты сообщения.
    /// </summary>
    public class MailUser2Info : IFormInfoOverride
    {
        /// <summary>
        /// This is the full type name of MailUser2. MailUser2.FormUniqueName returns it, so a
        /// rename keeps both in step.
        /// </summary>
        public static readonly String UniqueName = typeof(MailUser2).FullName;

        /// <summary>
		/// Контекст поиска формы.
		/// </summary>
        public FormContext Context
		{
			get { return FormContext.Inplace; }
		}

		/// <summary>
		/// Уровень приоритетности формы.
		/// </summary>
		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
		{
			get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal; }
		}

        /// <summary>
		/// Создание формы с штатным уникальным именем, переопределяемой информацией и т.д.
		/// </summary>
		/// <returns></returns>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            // A new form instance is created on every call.
            return new MailUser2();
        }

		/// <summary>
		/// Создание класса FormInfo
		/// </summary>
		/// <returns></returns>
		public IFormInfo Clone() 
		{
			// IFormInfo без состояния.
			return null;
		}

		/// <summary>
		/// Иконка формы.
		/// </summary>
		public System.Drawing.Image Icon
		{
			get { return Resource.users3; }
		}

		/// <summary>
		/// Условный код формы.
		/// </summary>
		string IExtensionContextInfo.UniqueName
		{
			get { return UniqueName; }
		}

		/// <summary>
		/// Имя класса.
		/// </summary>
		public string Name
		{
			get { return Resource.MailUserFormName; }
		}

		/// <summary>
		/// Описание формы.
		/// </summary>
		public string Description
		{
			get {return Resource.MailUserDesc;}
		}

		/// <summary>
		/// Категории объекта, для которых данная форма неким образом выступает в роли формы класса.
		/// </summary>
		public string[] CategoryNames
		{
			// Applies only to objects of the mail user category.
			get {return new string[] {"JalmeZo.EDMS.Messaging.Mail user"};}
		}

		/// <summary>
		/// Имена атрибутов в категориях, для которых данная форма неким образом выступает в роли формы класса.
		/// </summary>
		/// <param name="categoryName">Условное имя категории, для которой определяется набор имен атрибутов.</param>
		/// <returns>Набор имен атрибутов.</returns>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// Returns null for every category name.
			return null;
		}

		/// <summary>
		/// Полные условные имена форм, функциональность которых данная форма расширяет или частично/полностью заменяет.
		/// </summary>
		public string[] OverridenFromsUniqueNames
		{
			// Overrides the standard MailUser form, so mail recipient cards open MailUser2, which
			// adds the correspondent picker.
			get { return new string[] { MailUser.UniqueName }; }
		}
	

		/// <summary>
		/// Набор команд, входящих в состав формы.
		/// </summary>
		public IActionInfo[] ActionInfos
		{
			get
			{
                List<IActionInfo> ls = new List<IActionInfo>();
                // Only the base property control actions are offered, which matches
                // MailUser2.ActionPerform simply delegating to its base.
                ls.AddRange(BasePropertiesControlActions.ActionInfos);
                return ls.ToArray();
            }
        }
    }
}
