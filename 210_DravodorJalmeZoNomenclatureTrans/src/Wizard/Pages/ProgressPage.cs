/*
 * Moves the selected documents from the wizard's source folder into the chosen nomenclature while
 * the wizard shows progress. Perform first checks that the wizard and its Nomenklature, Folder and
 * Department are set, then asks _FindDocumnets for the OIDs of matching documents and unlocks
 * them. Inside a transaction it adds those documents as children of the nomenclature and removes
 * them from the folder. It then writes the moved count into the wizard's DocumentsCount, which
 * FinishPage displays. The IAction transaction hooks are empty, so Perform handles its own
 * transaction.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard.Blocks;


namespace Dravodor.JalmeZo.NomenclatureTransfer.Plugin.Wizard.Pages
{
    /// <summary>
    /// ”правление работой выполн€емого действи€.
    /// </summary>
	public class ProgressPage : ActionsPage, IAction
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion

        /// <summary>
        /// »нициализирует новый экземпл€р класса <see cref="ProgressPage"/>
        /// </summary>
		public ProgressPage()
		{
            // The container created here is what Dispose later releases.
            InitializeComponent();
		}
		/// <summary>
		/// ≈сть ли необходимость работы действи€ в транзакции
		/// </summary>
		public void BeginTransaction()
		{
		}
		/// <summary>
		/// ¬ыполнить комммит транзакции
		/// </summary>
		public void CommitTransaction()
		{
		}
		
		/// <summary>
		/// ќписание действи€ дл€ лога
		/// </summary>
		public string Description
		{
			get
			{
				// Progress text is not taken from here; Perform sets it through the notifier's
				// Description instead.
				return string.Empty;
			}
		}

        /// <summary>
        /// ¬ыполн€ет перенос документов.
        /// </summary>
        /// <param name="actionProgressNotificatable">”правление работой выполн€емого действи€</param>
		public void Perform(INotificatable actionProgressNotificatable)
        {
            NomenclatureTransferWizard wizard = Master as NomenclatureTransferWizard;
            if (null == wizard)
            {
                // Each required wizard value gets its own exception message, so the one that is
                // missing can be told apart.
                throw new NullReferenceException("wizard == null");
            }
            if (null == wizard.Nomenklature)
            {
                throw new NullReferenceException("wizard.Nomenklature == null");
            }
            if (null == wizard.Folder)
            {
                throw new NullReferenceException("wizard.Folder == null");
            }
            if (null == wizard.Department)
            {
                throw new NullReferenceException("wizard.Department == null");
            }
            // находим документы, которые надо переместить
            DS.OID[] oidsToMove = this._FindDocumnets();
            // When no documents match, the method returns before any progress update, and
            // DocumentsCount keeps its earlier value.
            if (null == oidsToMove || 0 == oidsToMove.Length)
            {
                return;
            }
            actionProgressNotificatable.Description = String.Format(Resources.FindDocuments, oidsToMove.Length);
            // Progress runs on a 0–100 scale: 10 after the search, 20 after unlocking, then 40, 70
            // and 100 through the transfer.
            actionProgressNotificatable.Progress = 10;

            // снимаем лочку
            wizard.JalmeZoSession.ObjectDataManager.UnlockObjects(oidsToMove);
            actionProgressNotificatable.Progress = 20;

            // перемещаем
            using (ITransaction tran = wizard.JalmeZoSession.TransactionManager.BeginTransactionIfNotExist())
            {
                // Both child edits run inside the using block, so the transaction is disposed even
                // if AddChildren or RemoveChildren throws.
                actionProgressNotificatable.Description = String.Format(Resources.TransfersDocuments, oidsToMove.Length);
                actionProgressNotificatable.Progress = 40;
                // добавлем с новое Ѕƒ
                wizard.JalmeZoSession.ObjectDataManager.AddChildren(
                    wizard.Nomenklature.Id,
                    Folder.Attributes.Documents.Tag,
                    oidsToMove);
                actionProgressNotificatable.Progress = 70;
                // убираем из старой Ѕƒ
                wizard.JalmeZoSession.ObjectDataManager.RemoveChildren(
                    wizard.Folder.Id,
                    Folder.Attributes.Documents.Tag,
                    oidsToMove);
                    
                // The count and the commit happen only when BeginTransactionIfNotExist returned a
                // transaction. With null, nothing is committed here, DocumentsCount is not updated
                // and progress stays at 70.
                if (null != tran)
                {
                    wizard.DocumentsCount = oidsToMove.Length;
                    tran.Commit();
                    actionProgressNotificatable.Progress = 100;
                }
            }
        }
        
        /// <summary>
        /// Ќаходит документы, которые надо перемещать.
        /// </summary>
        /// <returns>OIDы документов.</returns>
        private DS.OID[] _FindDocumnets()
        {
            // There is no null check here because this method is only called from Perform, which
            // has already verified the wizard and its Folder.
            NomenclatureTransferWizard wizard = Master as NomenclatureTransferWizard;
            // Every restriction collected in this list is combined with AND in the final query, so
            // a document must satisfy all of them.
            System.Collections.Generic.List<IRestrictionHelper> tableRestrictionList = new System.Collections.Generic.List<IRestrictionHelper>();
            // ограничение на период регистрации
            tableRestrictionList.Add(
                new PropertyRestrictionHelper(
                    Document.Attributes.RegDate.Tag,
                    wizard.DataTime_From,
                    DS.relopGE.ConstVal));
            // Together with the previous entry, this bounds RegDate inclusively at both ends:
            // greater than or equal to DataTime_From and less than or equal to DataTime_To.
            tableRestrictionList.Add(
                new PropertyRestrictionHelper(
                    Document.Attributes.RegDate.Tag,
                    wizard.DataTime_To,
                    DS.relopLE.ConstVal));
            // не перемещаем в работе документы
            if (wizard.DoNotMoveDocumentsWhichAreInWork)
            {
                // Excludes documents that are in work. The inner AND matches a route in the
                // document's Routes that has a StartDate but no FinishDate, that is, a route that
                // was started and not finished. The outer NOT then drops the documents that match
                // it.
                tableRestrictionList.Add(
                    new TableRestrictionHelper(
                        DS.resNOT.ConstVal,
                        new SubRestrictionHelper[] {
                            new SubRestrictionHelper(
                                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag,
                                new TableRestrictionHelper(
                                    DS.resAND.ConstVal,
                                    new ExistRestrictionHelper(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.StartDate.Tag),
                                    new TableRestrictionHelper(
                                        DS.resNOT.ConstVal,
                                        new ExistRestrictionHelper(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.FinishDate.Tag)
                                    )
                                )
                                .GetTableRestriction()
                            )
                        }
                    )
                );
            }
            // ищем
            return wizard.JalmeZoSession.ObjectDataManager.GetChildren(
                new DS.OID[] { wizard.Folder.Id },
                new DS.TPropertyTag[] { Folder.Attributes.Documents.Tag },
                new TableRestrictionHelper(
                    DS.resAND.ConstVal,
                    tableRestrictionList.ToArray()).GetTableRestriction(),
                true,
                true);
        }

        /// <summary>
        /// ƒуает делать откат трнзакции при отмене.
        /// </summary>
		public void RollbackTransaction()
		{
		}
	}
}
