namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard.Pages
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard.Pages;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
    using Dravodor.FUIS.Wizard.Blocks;

    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class ConfirmationContacts : ActionsConfirmationPage, IActionsConfirmationPageSupplier
    {
        private IObjectHolder _ObjectHolder;

        public SelectContacts _SelectContacts;
        public SelectCorrespondent _SelectCorrespondent;

        public ConfirmationContacts(IObjectHolder objectHolder)
        {
            this.InitializeComponent();
            this._ObjectHolder = objectHolder;
        }

        /// <summary>
        /// Виды действий, для которых выполняется подтверждение.
        /// </summary>
        public string[] ActionConfirmationDescriptions
        {
            // This getter has side effects. It re-reads the earlier pages on each call and may
            // disable Next.
            get
            {
                // Ссылка на предыдущие
                this._SelectContacts = (SelectContacts)(this.GetPreviousPage(typeof(SelectContacts)));
                this._SelectCorrespondent = (SelectCorrespondent)(this.GetPreviousPage(typeof(SelectCorrespondent)));

                var oidCorrespondent  = this._SelectCorrespondent.CorrespondentOID;
                var contactPersonsOID = this._SelectContacts.ContactsOID.ToArray();

                // All text goes into one string, with one line per contact.
                var result = new string[1];
                /// Производим проверку. Если выбранный нами корреспондент - тот же, что уже владеет контактом, то выводим ошибку вместо подтверждения и закрываем 
                /// кнопку "Далее". Если все нормально - выводим подтверждение и переходим дальше.
                if (OID.Equals(this._ObjectHolder.Id, oidCorrespondent))
                {
                    // result[0] starts as null, so += leaves just the message. Next stays
                    // disabled, so the move cannot run with the same source and target.
                    result[0] += Resource.MoveContactsMessage;

                    // Блокируем кнопку перехода далее, чтобы не было выполнения операций с таким условием
                    this.Master.NextEnabled = false;
                }
                else
                {
                    // Выводим подтверждение:
                    // Какое количество контактов будет перемещено и в какую точку.

                    var currentPlace      = this._ObjectHolder.Session.GetObjectsDisplayNames(new DS.OID[] { this._ObjectHolder.Id, oidCorrespondent });
                    // The id order sets the placeholders: {0} is the current owner and {1} is the
                    // chosen correspondent.
                    result[0] = result[0] + string.Format(Resource.MoveContactsInCorrespondent, currentPlace[0], currentPlace[1]);

                    // Names are paired with ids by index. An empty selection shows only the header
                    // line.
                    var contantPersonsStrings  = this._ObjectHolder.Session.GetObjectsDisplayNames(contactPersonsOID);
                    for (int i = 0; i < contactPersonsOID.Length; i++)
                    {
                        result[0] += "\n" + contantPersonsStrings[i];
                    }
                }

                return result;
            }
        }
    }
}
