/*
 * Action page whose Perform carries out the move. It reads the chosen contacts and target
 * correspondent from the earlier wizard pages. It then moves those contacts from the
 * contact-persons list of the holder's object to the same list on the target. Finally it writes
 * the target into each moved contact's correspondent attribute.
 */
namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard.Pages
{
    using System.ComponentModel;
    using System.Linq;

    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Messaging;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.FUIS.Wizard.Blocks;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;


    /// <summary>
    /// Страничка, позволяющая показывать прогресс выполнения действия.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class ProgressPage : ActionsPage, IAction
    {
        /// <summary>
        /// Holder whose Id is the source object of the move.
        /// </summary>
        private IObjectHolder _ObjectHolder;

        public SelectContacts _SelectContacts;
        public SelectCorrespondent _SelectCorrespondent;

        public ProgressPage(IObjectHolder objectHolder)
        {
            this.InitializeComponent();
            this._ObjectHolder = objectHolder;
        }

        /// <summary>
        /// Text shown for this action, taken from the DescriptionAction resource.
        /// </summary>
        public string Description
        {
            get 
            {
                return Resource.DescriptionAction;
            }
        }

        public void BeginTransaction()
        {
        }

        public void Perform(Dravodor.FUIS.ActionProgress.INotificatable actionProgressNotificatable)
        {
            // The previous pages are looked up at perform time, so the values reflect the user's
            // final choices.
            this._SelectContacts = (SelectContacts)(this.GetPreviousPage(typeof(SelectContacts)));
            this._SelectCorrespondent = (SelectCorrespondent)(this.GetPreviousPage(typeof(SelectCorrespondent)));

            var oidCorrespondent  = this._SelectCorrespondent.CorrespondentOID;
            var contactPersonsOID = this._SelectContacts.ContactsOID.ToArray();

            // With no contacts selected nothing is moved and no attribute is written.
            if (contactPersonsOID.Length != 0)
            {
                // Перемещение выбранных Контактных Лиц:
                this._ObjectHolder.Session.ObjectDataManager.MoveChildren(this._ObjectHolder.Id, PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS,
                                                                          oidCorrespondent, PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS,
                                                                          contactPersonsOID);

                // Корректировка атрибутов Корреспондент. Для контактников нужно изменить данное поле
                for (int i = 0; i < contactPersonsOID.Length; i++)
                {
                    // Runs after MoveChildren and once per contact; two selected contacts give two
                    // SetProperties calls, each setting the correspondent attribute to the target
                    // OID.
                    this._ObjectHolder.Session.ObjectDataManager.SetProperties(contactPersonsOID[i],
                                                        new[] { ObjectPropertyBuilder.Create(oidCorrespondent, EDMSMailUser.Attributes.EDMS_FIELD_KORRESPONDENT.Tag) });
                }
            }
        }

        public void CommitTransaction()
        {
        }

        public void RollbackTransaction()
        {
        }
    }
}
