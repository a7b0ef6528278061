/*
 * Adapts ObjectValueControlHolder, a general property-value editor, to the value-editor base so
 * that an attribute's value can serve as a search value. Setting Attribute configures the inner
 * control, and for the object category attribute it also points the control at the categories
 * container. BuildExpression turns the control's value into an expression. Object identifiers keep
 * their display text, a missing value falls back to the typed text, and dates are converted to
 * database time using the attribute format. LoadExpressionValue reverses this, and change events
 * from the inner control are forwarded to the base notification.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using ExpressionTranslator = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.ExpressionTranslator;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
    internal class ObjectPropertyControlHolderAdapter : ValueEditorBaseControl
    {
        #region Fields (2) 

        private IContainer components;

        /// <summary>
        /// Created in InitializeComponent. Every property and method here reaches into it, so none
        /// can be used before the constructor has run.
        /// </summary>
        private ObjectValueControlHolder _ObjectValueControlHolder;

        #endregion Fields 

        #region Constructors (1) 

        public ObjectPropertyControlHolderAdapter()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Properties (3) 

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IAttributeDescriptionHolder Attribute
        {
            get
            {
                return _ObjectValueControlHolder.Attribute;
            }

            set
            {
                _ObjectValueControlHolder.Attribute = value;

                // Only the object category attribute gets a dictionary from this adapter. Other
                // attributes set nothing here.
                if (value != null && PropertyTag.Equals(value.Tag, PropertyTags.ObjectCategoryOID))
                {
                    _ObjectValueControlHolder.DictionaryContainerContents = JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer;
                }
            }
        }

        public override bool IsEmpty
        {
            get
            {
                // Emptiness is judged by the displayed text rather than by Value, so a value whose
                // formatted text is empty counts as empty.
                return ( string.IsNullOrEmpty( _ObjectValueControlHolder.FormattedValue ) );
            }
        }

        public object Value
        {
            get
            {
                return _ObjectValueControlHolder.Value;
            }

            set
            {
                _ObjectValueControlHolder.Value = value;
            }
        }

        #endregion Properties 

        #region Methods (3) 

        // Public Methods (3) 

        public override Expression BuildExpression()
        {
            object value = _ObjectValueControlHolder.Value;
            if (value is DS.OID)
            {
                // The expression carries both the identifier and the text shown for it.
                return new FormattedPrimitiveValueExpression(value, _ObjectValueControlHolder.FormattedValue);
            }

            // When the control produced no value, its raw text becomes the value, so such input is
            // searched as a string. That string may itself be null or empty.
            value = value ?? _ObjectValueControlHolder.FormattedValue;

            if (value is DateTime)
            {
                // Without an attribute the format stays null, and ToDatabaseTime gets no format.
                AttributeFormat? format = null;
                if (Attribute != null) 
                    format = Attribute.Format;
                return new PrimitiveValueExpression(ExpressionTranslator.ToDatabaseTime((DateTime)value, format));
            }
            return new PrimitiveValueExpression(value);
        }

        public override void LoadExpressionValue(Expression expression)
        {
            // The cast throws for any expression that is not a PrimitiveValueExpression.
            object value = ((PrimitiveValueExpression)expression).Value;

            var attribute = this.Attribute;
            if (attribute != null)
            {
                switch (attribute.Format)
                {
                    case AttributeFormat.ObjectReference:
                    case AttributeFormat.ObjectReferencesSingleLine:
                        // For reference attributes, a value that is not an identifier is text
                        // saved by BuildExpression's fallback, so it is restored as display text.
                        // The string cast throws for any other type.
                        if(!(value is DS.OID))
                        {
                            _ObjectValueControlHolder.FormattedValue = (string)value;
                            return;
                        }
                        // An identifier falls through and is set as Value like any other type.
                        break;
                }
            }

            // A DateTime is loaded as stored, without undoing the database-time conversion made in
            // BuildExpression.
            _ObjectValueControlHolder.Value = value;
        }

        public override void ResetValue()
        {
            _ObjectValueControlHolder.Clear();
        }

        #endregion Methods 

        private void _ObjectValueControlHolder_OnValueChanged(object sender, EventArgs e)
        {
            OnValueChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the inner control to fill the adapter and subscribes to its change event. Both
        /// must happen before any property is used.
        /// </summary>
        private void InitializeComponent()
        {
            this._ObjectValueControlHolder = new ObjectValueControlHolder();
            this.SuspendLayout();
            // 
            // _ObjectValueControlHolder
            // 
            this._ObjectValueControlHolder.Dock = DockStyle.Fill;
            this._ObjectValueControlHolder.Location = new Point(0, 0);
            this._ObjectValueControlHolder.Name = "_ObjectValueControlHolder";
            this._ObjectValueControlHolder.Size = new Size(259, 21);
            this._ObjectValueControlHolder.TabIndex = 0;
            this._ObjectValueControlHolder.OnValueChanged += new EventHandler(this._ObjectValueControlHolder_OnValueChanged);
            // 
            // ObjectPropertyControlHolderAdapter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._ObjectValueControlHolder);
            this.Name = "ObjectPropertyControlHolderAdapter";
            this.Size = new Size(259, 21);
            this.ResumeLayout(false);
        }
    }
}
