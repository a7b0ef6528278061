/*
 * Settings page for two properties of the held object: a checkbox for the GeneratePDFAndAddQRCodes
 * property and a combo box of QR code sizes. ActivateRoutine resets the flags and baselines, reads
 * both properties, fills the combo box from QRSizeItemsLoader and selects the stored size, and
 * then subscribes the handlers. Each handler keeps its own dirty flag against its baseline and
 * asks the host form to re-read Dirty. SaveRoutine writes only the properties whose flag is set,
 * and SaveCompleted moves both baselines to the current input.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.QRCodes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ManagementSettings;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes;

namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    /// <summary>
    /// Hosted control for settings
    /// Settings for QR Codes
    /// </summary>
    public partial class SettingQRCodes: UserControl, IManagementSettingsControl
    {
        #region Variables

        /// <summary>
        /// There is a separate flag per property so that SaveRoutine can write only what changed;
        /// Dirty is true if either flag is set.
        /// </summary>
        private bool _DirtyGeneratePDFFromDocx;
        private bool _DirtyQRSize;

        private bool _GeneratePDFFromDocxInitialValue;
        /// <summary>
        /// Falls back to QRSizeItem.Size2Normal when the holder has no stored size.
        /// </summary>
        private short _QRSizeInitial;

        /// <summary>
        /// Set in ActivateRoutine and used by SaveRoutine to write the properties.
        /// </summary>
        IObjectHolder _ObjectHolder;

        #endregion

        #region SettingQRCodes

        /// <summary>
        /// SettingQRCodes - Constructor
        /// </summary>
        public SettingQRCodes() :
            base()
        {
            InitializeComponent();
        }

        #endregion

        #region ISettingsControl Members

        /// <summary>
        /// HostForm
        /// </summary>
        public IManagementHostForm HostForm
        {
            get;
            set;
        }

        /// <summary>
        /// Dirty
        /// </summary>
        public bool Dirty
        {
            get
            {
                if (_DirtyGeneratePDFFromDocx || _DirtyQRSize)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// ActivateRoutine
        /// </summary>
        public void ActivateRoutine(IObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder;

            // Reset before reading, so a property missing from the holder falls back to an
            // unchecked box or to Size2Normal.
            _DirtyGeneratePDFFromDocx = false;
            _DirtyQRSize = false;
            _GeneratePDFFromDocxInitialValue = false;
            _QRSizeInitial = QRSizeItem.Size2Normal;

            IObjectPropertyHolder holderGeneratePDFAndAddQRCodes = objectHolder[GeneratePDFAndAddQRCodes.Tag];
            if ((holderGeneratePDFAndAddQRCodes != null)
                && holderGeneratePDFAndAddQRCodes.Exists)
            {
                _GeneratePDFFromDocxInitialValue = 
                    _GeneratePDFFromDOCXCheckBox.Checked = holderGeneratePDFAndAddQRCodes.BoolValue;
            }

            IObjectPropertyHolder holderQRCodeSize = objectHolder[QRCodeSize.Tag];
            if ((holderQRCodeSize != null)
                && holderQRCodeSize.Exists)
            {
                _QRSizeInitial = holderQRCodeSize.ShortValue;
            }

            QRSizeItemsLoader loader = new QRSizeItemsLoader();
            // The loader receives the initial size, and the loop below searches the returned items
            // for one with that value.
            object[] items = loader.LoadItems(_QRSizeInitial);

            // Stays 0 when no item matches, so the first item is selected; if several items match,
            // the last one wins.
            int selectedIndex = 0;
            for (int index = 0; index < items.Length; index++)
            {
                QRSizeItem item = (QRSizeItem)items[index];
                int idx = _ComboBoxQRSize.Items.Add(item);
                if (item.Value == _QRSizeInitial)
                {
                    selectedIndex = idx;
                }
            }

            // Selected before the handler is subscribed, so this does not mark the size dirty, and
            // it gives _GetSelectedQRSize an item to read.
            _ComboBoxQRSize.SelectedIndex = selectedIndex;
            _ComboBoxQRSize.SelectedIndexChanged += _ComboBoxQRSize_SelectedIndexChanged;
            _GeneratePDFFromDOCXCheckBox.CheckedChanged += _GeneratePDFFromDOCXCheckBox_CheckedChanged;
        }

        /// <summary>
        /// ComboBoxQRSize_SelectedIndexChanged
        /// </summary>
        private void _ComboBoxQRSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            _DirtyQRSize = false;
            // Picking the baseline size again clears the flag.
            if (_GetSelectedQRSize() != _QRSizeInitial)
            {
                _DirtyQRSize = true;
            }
            this.HostForm.RaiseDirtyChanged();
        }

        /// <summary>
        /// GeneratePDFFromDOCXCheckBox_CheckedChanged
        /// </summary>
        private void _GeneratePDFFromDOCXCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _DirtyGeneratePDFFromDocx = false;
            // Comparing with the baseline means that switching the box back clears the flag.
            if (!_GeneratePDFFromDocxInitialValue.Equals(_GeneratePDFFromDOCXCheckBox.Checked))
            {
                _DirtyGeneratePDFFromDocx = true;
            }
            this.HostForm.RaiseDirtyChanged();
        }

        /// <summary>
        /// SaveCompleted
        /// </summary>
        public void SaveCompleted()
        {
            _DirtyGeneratePDFFromDocx = false;
            _DirtyQRSize = false;
            _GeneratePDFFromDocxInitialValue = _GeneratePDFFromDOCXCheckBox.Checked;
            _QRSizeInitial = _GetSelectedQRSize();
        }

        /// <summary>
        /// SaveRoutine
        /// </summary>
        public void SaveRoutine()
        {
            // Dirty combines both flags, so nothing is written when neither property changed.
            if (!Dirty)
            {
                return;
            }

            List<DS.ObjectProperty> props = new List<DS.ObjectProperty>();

            if (_DirtyGeneratePDFFromDocx)
            {
                props.Add(ObjectPropertyBuilder.Create(_GeneratePDFFromDOCXCheckBox.Checked, GeneratePDFAndAddQRCodes.Tag));                            
            }

            // The size is read from the current selection at save time, not from the moment it was
            // picked.
            if (_DirtyQRSize)
            {
                short size = _GetSelectedQRSize();
                props.Add(ObjectPropertyBuilder.Create(size, QRCodeSize.Tag));
            }

            (_ObjectHolder.Session.ObjectDataManager).SetProperties(_ObjectHolder.Id, props.ToArray());
        }

        /// <summary>
        /// _GetSelectedQRSize
        /// </summary>
        private short _GetSelectedQRSize()
        {
            // Casts the selected item, so a selection must exist; every item added in
            // ActivateRoutine is a QRSizeItem.
            return ((QRSizeItem)_ComboBoxQRSize.SelectedItem).Value;
        }

        /// <summary>
        /// Shutdown
        /// </summary>
        public void Shutdown()
        {
            // Detaches both handlers attached in ActivateRoutine.
            _GeneratePDFFromDOCXCheckBox.CheckedChanged -= _GeneratePDFFromDOCXCheckBox_CheckedChanged;
            _ComboBoxQRSize.SelectedIndexChanged -= _ComboBoxQRSize_SelectedIndexChanged;
        }

        #endregion
    }
}
