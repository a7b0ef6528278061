/*
 * Resolves the recipient entries typed into one or more recipient controls against the address
 * book. Underlined entries count as already resolved and are only added to the auto-completion
 * dictionary. The rest are sent by display name in a single ResolveNames2 call. A single match is
 * accepted, and can optionally be shown for confirmation. Several matches open a selection dialog
 * unless ambiguity is ignored. Failures are gathered into one summary dialog. Text is synced into
 * items before the work and back into text afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;
using MailTextBox = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
  public static class ResolveRecipientsHelper
  {
    /// <summary>
    /// Resolve recipients
    /// </summary>
    /// <param name="session">Jalmezo session</param>
    /// <param name="ignoreNonResolvable">set to true if non resolvable addresses should be ignored</param>
    /// <param name="allwaysShowNonResolvedForm">set to true if NonResolvedAddressDialog should be allways shown, set ti false otherwise</param>
    /// <param name="autoComplitonSource">if pass not null - resolved addresses will be added to source</param>
    public static bool ResolveRecipients(IJalmeZoSession session, bool ignoreNonResolvable, bool allwaysShowNonResolvedForm, Dictionary<string, AddressDescription2> autoComplitonSource, IWin32Window parentWindow, params IRecipientListControl[] recipientsListControls)
    {
      var notResolvedItems = new List<MailTextBox.RichEditItem>();
      var resolvedItems = new List<MailTextBox.RichEditItem>();

      //extract not resolved and resolved items
      foreach (var recipientList in recipientsListControls)
      {
        // Text is parsed into items first, so the underline flags read next match what the user
        // currently typed.
        recipientList.RichTextBox.SyncTextToItems();
        notResolvedItems.AddRange(_GetNotResolvedItems(recipientList.RichTextBox.Items));
        resolvedItems.AddRange(_GetResolvedItems(recipientList.RichTextBox.Items));
      }

      if (resolvedItems.Count > 0)
      {
        foreach (var item in resolvedItems)
        {
          AddToAutoComplition(item, autoComplitonSource);
        }
      }
      //no not resolved - simple return
      if (notResolvedItems.Count == 0)
      {
        // When every entry is already resolved, no address book call is made and no dialog opens.
        return true;
      }

      var nonResolvedAdresses = new Dictionary<string, AddressDescription2[]>();
      //we need to resolve not resolved

      AddressDescription2[][] ambiguousRecordsInfos;
      List<string> addressesToResolve = new List<string>();
      for (int i = 0; i < notResolvedItems.Count; i++)
      {
        // The names keep the order of notResolvedItems. This lets result[i] and
        // ambiguousRecordsInfos[i] map back to the same item in the loop below.
        addressesToResolve.Add(notResolvedItems[i].DisplayName);
      }

      var result = session.MessagingManager.AddressBook.ResolveNames2(addressesToResolve.ToArray(), out ambiguousRecordsInfos);

      // This turns false if any entry stays unresolved, is ambiguous while ambiguity is ignored,
      // or has its selection dialog cancelled.
      bool result2 = true;

      //for each item
      for (int i = 0; i < result.Length; i++)
      {
        var item = notResolvedItems[i];
        //resolved
        if (result[i])
        {
          //resolved to only one adress
          if (ambiguousRecordsInfos[i].Length == 1)
          {
            var address = ambiguousRecordsInfos[i][0];
            if (allwaysShowNonResolvedForm)
            {
              // The confirmation dialog's outcome is not checked here. The next step sets Tag to
              // the single match either way.
              _SelectAddress(item, ambiguousRecordsInfos[i], true);
            }

            item.Tag = address;
            AddToAutoComplition(item, autoComplitonSource);
            // Underlining marks the entry as resolved, so a later call treats it as resolved and
            // skips it.
            item.IsUnderlined = true;
          }
          //resolved to number of adresses
          else
          {
            //dont ignore non resolvable
            if (!ignoreNonResolvable)
            {
              //show resolvation dialog
              if (!_SelectAddress(item, ambiguousRecordsInfos[i], false))
              {
                // A cancelled dialog leaves the entry without an underline, so it stays
                // unresolved.
                result2 = false;
              }
              else
              {
                AddToAutoComplition(item, autoComplitonSource);
                item.IsUnderlined = true;
              }
            }
            else
            {
              result2 = false;
            }
          }
        }
        else//not resolved
        {
          if (!ignoreNonResolvable)
          {
            // The entries are keyed by display name, so two identical unresolved names produce a
            // single entry in the summary.
            nonResolvedAdresses[item.DisplayName] = ambiguousRecordsInfos[i];
          }            
          result2 = false;
        }
      }
      // This is called even when the dictionary is empty. The helper returns early in that case,
      // so no dialog appears.
      _NonResolvedAddressesDialog(parentWindow, nonResolvedAdresses);

      foreach (var recipientList in recipientsListControls)
      {
        // Writing items back to text makes the new underlines and tags visible in the controls.
        recipientList.RichTextBox.SyncItemsToText();
      }

      return result2;
    }

    private static IEnumerable<MailTextBox.RichEditItem> _GetNotResolvedItems(IEnumerable<MailTextBox.RichEditItem> iList)
    {
      return iList.Where(t => t.IsUnderlined == false).ToArray();
    }

    private static IEnumerable<MailTextBox.RichEditItem> _GetResolvedItems(IEnumerable<MailTextBox.RichEditItem> iList)
    {
      return iList.Where(t => t.IsUnderlined == true).ToArray();
    }

    /// <summary>
    /// This returns false for any dialog result other than OK, and leaves the item's Tag unchanged
    /// in that case.
    /// </summary>
    private static bool _SelectAddress(MailTextBox.RichEditItem item, AddressDescription2[] addressDescription2, bool forOneAddress)
    {
      using (var resolutionResultForm = new ResolutionResultForm(item.DisplayName, addressDescription2, forOneAddress)
      {
        StartPosition = FormStartPosition.CenterParent
      })
      {
        if (resolutionResultForm.ShowDialog() != DialogResult.OK)
        {
          return false;
        }
        item.Tag = resolutionResultForm.ResolvedRecipient;
        return true;
      }
    }

    private static void _NonResolvedAddressesDialog(IWin32Window parentWindow, Dictionary<string, AddressDescription2[]> nonResolvedAdresses)
    {
      if (nonResolvedAdresses == null || nonResolvedAdresses.Count == 0)
      {
        return;
      }
      var nonResolvedAddressForm = new ResolutionResultForm(nonResolvedAdresses)
                                     {
                                       StartPosition = FormStartPosition.CenterParent
                                     };
      nonResolvedAddressForm.ShowDialog(parentWindow);
      nonResolvedAddressForm.Dispose();
    }

    /// <summary>
    /// Nothing is added when the dictionary is null or the item's Tag is not an
    /// AddressDescription2. An address already present is skipped.
    /// </summary>
    internal static void AddToAutoComplition(MailTextBox.RichEditItem item, Dictionary<string, AddressDescription2> autoComplitonSource)
    {
      if (autoComplitonSource == null)
      {
        return;
      }

      if (item.Tag is AddressDescription2)
      {
        var addr = (AddressDescription2)item.Tag;

        foreach (var pair in autoComplitonSource)
        {
          var value = pair.Value;
          if (value == null)
          {
            continue;
          }

          // For type MAPIPDL, a matching name counts as a duplicate. For every type, a matching
          // address does. Both comparisons ignore case.
          if (String.Compare(addr.Type, "MAPIPDL", true) == 0 && String.Compare(value.Name, addr.Name, true) == 0)
          {
            return;
          }

          if (String.Compare(value.Address, addr.Address, true) == 0)
          {
            return;
          }
        }
        string displayName;

        // For example, display name "Ann" with address "ann@host" gives the key "Ann<ann@host>".
        // Display name "ann@host" stays "ann@host".
        if (String.Compare(item.DisplayName, addr.Address, true) != 0)
        {
          displayName = String.Format("{0}<{1}>", item.DisplayName, addr.Address);
        }
        else
        {
          displayName = item.DisplayName;
        }

        // The indexer replaces any earlier entry that has the same key.
        autoComplitonSource[displayName] = addr;
      }
    }
  }
}
