/*
 * Decides whether the reply action of a document card is shown. The action is always hidden for a
 * new document. For an existing one it is shown only when IsUserInGroups reports that the session
 * user is in the Registers group. If the action manager or the action is missing, the method
 * returns and visibility is left as it was.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
    internal class ActionReplyVisibility
    {
        private IJalmeZoSession _Session;
        private IActionManager _ActionManager;

        public ActionReplyVisibility(IJalmeZoSession session, IActionManager actionManager)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _ActionManager = actionManager ?? throw new ArgumentNullException("actionManager");
        }

        /// <summary>
        /// Смена видимости действия "Ответ" / Change action visibility "Answer"
        /// </summary>
        /// <param name="isNew">Новый документ / new document</param>
        public void ValidateActionVisibility(bool isNew)
        {
            if (_ActionManager == null)
            {
                return;
            }

            var actionReply = _ActionManager.FindAction(CitezenRequest.ActionNames.ActionReply);
            if (actionReply == null)
            {
                return;
            }

            // Hiding first means every path below can only turn the action on again, never leave
            // an earlier visible state behind.
            actionReply.Visible = false;
            if (!isNew)
            {
                bool isRegistrar = false;
                bool[] inGroups = _Session.IsUserInGroups(new DS.OID[] { ExternalModules.EDMS.Schema.Groups.Registers });
                // A null or empty result leaves isRegistrar false, so the action stays hidden.
                if (inGroups != null && inGroups.Length != 0)
                {
                    isRegistrar = inGroups[0];
                }

                actionReply.Visible = isRegistrar;
            }
        }
    }
}
