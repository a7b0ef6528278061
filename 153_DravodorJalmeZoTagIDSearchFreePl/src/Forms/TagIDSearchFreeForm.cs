/*
 * Lists, within a hexadecimal range, the tag ID values not found among those read from the
 * categories' attributes. The constructor reads the tag ID property of every child returned for
 * all categories into _ListOfTagsID once per dialog, then shows the default range. ViewSerchResult
 * parses both text boxes as hex and adds each value in the range that is missing from that set.
 * The copy button and the list's context menu put the selected entry on the clipboard.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;

using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using DS;


namespace Dravodor.JalmeZo.TagIDSearchFree.Plugin.Forms
{
    public partial class TagIDSearchFreeForm : Form
    {
        /// <summary>
        /// Given by the caller and read only in the constructor to load the taken IDs.
        /// </summary>
        private IJalmeZoSession _JalmeZoSession;
		/// <summary>
		/// Expose the range boxes so a caller can read or preset the bounds; a change takes effect
		/// at the next search.
		/// </summary>
		public TextBox TextBoxHighID{
        	get { return _TextBoxHighID; }
        }
        public TextBox TextBoxLowID{
        	get { return _TextBoxLowID; }
        }

        /// <summary>
        /// Used as a sorted set of taken IDs: key and value are the same number and only
        /// ContainsKey is read.
        /// </summary>
        private SortedList<UInt16, UInt16> _ListOfTagsID = new SortedList<UInt16, UInt16>();

        public TagIDSearchFreeForm(IJalmeZoSession jalmeZoSession)
        {
            _JalmeZoSession = jalmeZoSession;
            InitializeComponent();
            FontApplier.ApplyFont(this);
            // Default range 0x1000 to 0x7FFF, that is 4096 to 32767, searched right away at the
            // end of loading.
            _TextBoxLowID.Text = "0x1000"; //set Text in hex view
            _TextBoxHighID.Text = "0x7FFF";

            try
            {
                using (new Dravodor.FUIS.SystemWaitCursor())
                {
                    #region Building of arrayList for TagId
                    // getting all Categories of JalmeZo
                    OID[] allUserDefinedCategoriesOID = _JalmeZoSession.ObjectDataManager.CategoriesManager.Categories;

                    // building of Attribute/ChildrenOfCategories
                    TPropertyTag[] propsSetRequered = new TPropertyTag[1];
                    propsSetRequered[0] = ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer;

                    // building of PropertyTag key
                    TPropertyTag tag = ApplicationServer.Converters.PropertyTag.FromUInt32(0x00070002);    //TAG TagID

                    // getting of tree Property Categories and Attribite/ChildrenOfCategories
                    _ListBoxResults.Items.Clear();
                    OID[] categoryChildren = _JalmeZoSession.ObjectDataManager.GetChildren(allUserDefinedCategoriesOID,
                                                                                                              propsSetRequered,
                                                                                                              new TableRestriction(),
                                                                                                              true, true);

                    // getting of state of tree Property Categories and Attribite/ChildrenOfCategories
                    // call GetProperties (DisplayName) and (TagId)
                    ObjectProperty[][] res = _JalmeZoSession.ObjectDataManager.GetProperties(categoryChildren,
                                                                                         new TPropertyTag[]{tag, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName});
                    // save DisplayName and TagId
                    for (int i = 0; i < res.Length; i++)
                    {
                        if (ApplicationServer.Converters.PropertyTag.Equals(res[i][1].PropertyTag, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                        {
                            string catName = res[i][1].Value.GetstrVal();
                        }
                        // Building of arrayList
                        if (ApplicationServer.Converters.PropertyTag.Equals(res[i][0].PropertyTag, tag))
                        {
                            // Slot 0 is read only after checking it carries the requested tag, so
                            // objects without a tag ID add nothing; the value is cast to 16 bits
                            // to match the key type.
                            UInt16 categoryTagID = (UInt16)res[i][0].Value.GetiVal();
                            // Several attributes may share an ID; the check avoids the exception
                            // Add throws on a duplicate key.
                            if (!_ListOfTagsID.ContainsKey(categoryTagID))
                            {
                                _ListOfTagsID.Add(categoryTagID, categoryTagID);
                            }
                        }
                    }
                    #endregion
                    // The list is filled at once; an inverted default range would only show a
                    // message, and exceptions go to the catch below.
                    ViewSerchResult();
                }
            }
            catch (Exception ex)
            {
                // A failure while loading or listing is shown in the error dialog, and the form
                // still opens with whatever the list holds.
                ExceptionForm.ShowException(ex, Resource.Name);
            }
        }
        #region Buttons

        private void button_Search_Click(object sender, EventArgs e)
        {
            try
            {
                // Text that is not hex, or exceeds 0xFFFF, makes UInt16.Parse throw, which is
                // shown in the error dialog here.
                ViewSerchResult();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Resource.Name);
            }
        }

        private void button_Copy_Click(object sender, EventArgs e)
        {
            if (_ListBoxResults.SelectedItem == null)
                return;
            // True keeps the text on the clipboard after the program exits; a busy clipboard is
            // retried up to 5 times, 500 ms apart.
            Clipboard.SetDataObject(_ListBoxResults.SelectedItem.ToString(), true, 5, 500);
        }

        private void button_Clear_Click(object sender, EventArgs e)
        {
            _ListBoxResults.Items.Clear();
        }
        private void button_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
        /// <summary>
        /// Same as the copy button, reached from the list's context menu.
        /// </summary>
        void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_ListBoxResults.SelectedItem == null)
                return;
            Clipboard.SetDataObject(_ListBoxResults.SelectedItem.ToString(), true, 5, 500);
        }
		public void ViewSerchResult(){
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
            	UInt16 lowLevel;
                // With a 0x prefix the first two characters are removed; without it the text is
                // still read as hex, so 1000 and 0x1000 both give 4096.
                if (_TextBoxLowID.Text.Contains("0x"))
                {
                    lowLevel = UInt16.Parse(_TextBoxLowID.Text.Remove(0, 2), NumberStyles.HexNumber);
                }
                else
                {
                    lowLevel = UInt16.Parse(_TextBoxLowID.Text, NumberStyles.HexNumber);
                }
                UInt16 hightLevel;
                if (_TextBoxHighID.Text.Contains("0x"))
                {
                    hightLevel = UInt16.Parse(_TextBoxHighID.Text.Remove(0, 2), NumberStyles.HexNumber);
                }
                else
                {
                    hightLevel = UInt16.Parse(_TextBoxHighID.Text, NumberStyles.HexNumber);
                }
                // Equal bounds are allowed and test a single value; an inverted range only shows a
                // message and leaves the list as it was.
                if (lowLevel > hightLevel)
                {
                    MessageBox.Show(Resource.Message, Resource.Name);
                    return;
                }

                // getting range of result
                _ListBoxResults.Items.Clear();
                // Repainting is held while up to 65536 entries are added.
                _ListBoxResults.BeginUpdate();
                // An int counter ends the loop even when the upper bound is 0xFFFF, where a UInt16
                // counter would wrap to 0 and never pass it.
                for (int i = lowLevel; i <= hightLevel; i++)
                {
                    if (!_ListOfTagsID.ContainsKey((UInt16)i))
                    {
                        // Uppercase hex without padding: with 0x1000 and 0x1002 taken in the range
                        // 0x1000 to 0x1003, the list shows 0x1001 and 0x1003.
                        _ListBoxResults.Items.Add(string.Format("0x{0:X}", i));
                    }
                }
                _ListBoxResults.EndUpdate();
            }
		}
    }
}
