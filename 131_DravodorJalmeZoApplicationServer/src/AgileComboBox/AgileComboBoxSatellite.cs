/*
 * Makes a combo box paint its items through ItemBase's shared static DrawItem and MeasureItem
 * handlers, and applies ItemBase.Renew to it once its containing Form or UserControl raises Load.
 * Assigning AttachedComboBox attaches and renews at once, then watches ParentChanged to learn the
 * direct parent. While that parent is held as the loader, its Load event is subscribed. When Load
 * fires, the combo box is renewed and the loader is released. Outside design mode, detaching the
 * combo box undoes every subscription in reverse.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox
{
    internal partial class AgileComboBoxSatellite : Component
    {
        public AgileComboBoxSatellite()
        {
            InitializeComponent();
        }

        public AgileComboBoxSatellite(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Clearing AttachedComboBox goes through its setter, so the draw, measure, parent
                // and Load handlers are removed from the combo box before the components are
                // disposed.
                AttachedComboBox = null;

                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private ComboBox _ComboBox;

        [DefaultValue(null)]
        public ComboBox AttachedComboBox
        {
            get
            {
                return _ComboBox;
            }

            set
            {
                if (ReferenceEquals(value, _ComboBox))
                {
                    return;
                }

                if (_ComboBox != null)
                {
                    // The loader is released first so that a later Load of the old parent cannot
                    // renew a combo box that is no longer attached.
                    ComboBoxLoader = null;

                    if (!DesignMode)
                    {
                        _ComboBox.ParentChanged -= ComboBox_ParentChanged;
                        ItemBase.Dettach(_ComboBox);
                    }
                }

                _ComboBox = value;

                if (_ComboBox != null && !DesignMode)
                {
                    // Attach renews the combo box right away and hooks the static draw handlers.
                    // ParentChanged is hooked afterwards, so only later parent changes reach the
                    // loader.
                    ItemBase.Attach(_ComboBox);
                    _ComboBox.ParentChanged += ComboBox_ParentChanged;
                }
            }
        }

        private ContainerControl _ComboBoxLoader;

        private ContainerControl ComboBoxLoader
        {
            get
            {
                return _ComboBoxLoader;
            }

            set
            {
                if (ReferenceEquals(value, _ComboBoxLoader))
                {
                    return;
                }

                if (_ComboBoxLoader != null)
                {
                    if (_ComboBox != null)
                    {
                        // ParentChanged is removed whenever an existing loader is replaced or
                        // released, including in Parent_Load. Parent tracking therefore ends after
                        // the first loader loads or is replaced.
                        _ComboBox.ParentChanged -= ComboBox_ParentChanged;
                    }

                    // Only UserControl and Form expose Load here. Any other ContainerControl is
                    // stored as the loader without any subscription.
                    if (_ComboBoxLoader is UserControl)
                    {
                        ((UserControl)_ComboBoxLoader).Load -= Parent_Load;
                    }
                    else
                    {
                        if (_ComboBoxLoader is Form)
                        {
                            ((Form)_ComboBoxLoader).Load -= Parent_Load;
                        }
                    }
                }

                _ComboBoxLoader = value;

                if (_ComboBoxLoader != null)
                {
                    if (_ComboBoxLoader is UserControl)
                    {
                        ((UserControl)_ComboBoxLoader).Load += Parent_Load;
                    }
                    else
                    {
                        if (_ComboBoxLoader is Form)
                        {
                            ((Form)_ComboBoxLoader).Load += Parent_Load;
                        }
                    }
                }
            }
        }

        private void ComboBox_ParentChanged(object sender, EventArgs e)
        {
            // The cast yields null when the direct parent is not a ContainerControl, such as a
            // Panel, and this releases the current loader.
            ComboBoxLoader = _ComboBox.Parent as ContainerControl;
        }

        private void Parent_Load(object sender, EventArgs e)
        {
            if (_ComboBox != null)
            {
                // Reapplies owner-draw mode and the extra pixel of item height after the parent
                // has loaded. The loader is then released, so this runs once per subscription.
                ItemBase.Renew(_ComboBox);
            }

            ComboBoxLoader = null;
        }
    }
}
