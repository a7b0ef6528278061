/*
 * A WinForms text box that acts as a property-value editor through its text alone: the text is
 * both the formatted and the raw value, and text changes are reported as value changes. Members
 * tied to an object property or error provider, and the setters for Value and Attribute, throw
 * InvalidOperationException.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls {

    using System;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditorControl;

    internal class SimpleTextBox : TextBox, IObjectPropertyValueEditControl {
        public System.Windows.Forms.Control EditControl { get { return this; } }
        public string FormattedValue {
            get { return this.Text; }
            set { this.Text = value; }
        }
        public DS.ObjectProperty ObjectPropertyValue {
            get { throw new InvalidOperationException(); }
            set { throw new InvalidOperationException(); }
        }
        public object Value {
            get { return this.Text; }
            set { throw new InvalidOperationException(); }
        }

        public IAttributeDescriptionHolder Attribute {
            // Callers reading Attribute must cope with null, since no attribute description is
            // ever held.
            get { return null; }
            set { throw new InvalidOperationException(); }
        }
        public ErrorProvider ErrorProvider { get { throw new InvalidOperationException(); } }

        /// <summary>
        /// Handlers are attached straight to TextChanged, so they also fire when FormattedValue is
        /// set from code.
        /// </summary>
        public event System.EventHandler OnValueChanged {
            add {
                this.TextChanged += value;
            }
            remove {
                this.TextChanged -= value;
            }
        }

        public event ValueChangingCancelEventHandler OnValueChanging;
        protected virtual void OnOnValueChanging(ValueChangingCancelEventArgs e) {
            // The null check skips raising the event when nothing has subscribed.
            if (OnValueChanging != null) {
                OnValueChanging(this, e);
            }
        }


        /// <summary>
        /// TextBox.Clear empties Text, so OnValueChanged handlers are notified if the text was not
        /// already empty.
        /// </summary>
        void IObjectPropertyValueEditControl.Clear() {
            this.Clear();
        }
    }
}
