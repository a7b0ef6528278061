/*
 * A wizard form for replacing a user-employee in routes. It holds the session in a public field
 * and sets its page order in the constructor. The session must not be null.
 */
using System;
using System.Windows.Forms;

using Dravodor.FUIS.Wizard;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.JalmeZo.Cryptography;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.WizardReplacement
{
	/// <summary>
	/// Мастер для замены сотрудника-пользователя в маршрутах.
	/// </summary>
    public partial class ReplacementWizard : Master
	{
        /// <summary>
        /// Сессия с JalmeZo
        /// </summary>
        public IJalmeZoSession JalmeZoSession;

        #region Конструктор
        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        /// <param name="jalmeZoSession">Сессия работы с JalmeZo</param>
        public ReplacementWizard(IJalmeZoSession jalmeZoSession)
		{
			InitializeComponent();
            // The font is applied after the designer controls are created, so it reaches them.
            FontApplier.ApplyFont(this);

            // The null check runs only after the controls are built, so a null session throws from
            // a partly initialised form.
            if (jalmeZoSession == null)
            {
                throw new ArgumentNullException("jalmeZoSession");
            }
            JalmeZoSession = jalmeZoSession;

            // The pages run in array order: first the welcome page, then user selection.
            SetSequence(new Page[]{new Pages.WelcomePage(),
                                   new Pages.SelectUserPage(),
								   });
		}
        #endregion
    }
}
