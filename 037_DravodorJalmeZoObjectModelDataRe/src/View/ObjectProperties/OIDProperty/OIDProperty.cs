/*
 * Lets a property grid show and edit a property that refers to another object by OID. OIDProperty
 * only carries the ObjectPropertyDescriptor of that property. The nested Editor opens a selection
 * dialog, writes the chosen OID back through that descriptor's SetValue, and then returns the
 * value it was given, so the change never travels through the editor's return value. The nested
 * Convertor parses strings into OIDs. For display it shows either the holder's own text for the
 * object's own OID tag, or the display name of the referenced object, which it opens only long
 * enough to read.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Globalization;

using DS;

using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties.OIDProperty
{
    public class OIDProperty
    {
        public readonly ObjectPropertyDescriptor ObjectPropertyDescriptor;

        public OIDProperty(ObjectPropertyDescriptor objectPropertyDescriptor)
        {
            ObjectPropertyDescriptor = objectPropertyDescriptor;
        }

        [XmlRoot("OIDPropertyEditor"), XmlType("OIDPropertyEditor")]
        public class Editor : UITypeEditor
        {
            /// <summary>
            /// Set on each EditValue call from the incoming value. A null value leaves it null, so
            /// no selection is written, and a value of any other type makes the cast throw
            /// InvalidCastException.
            /// </summary>
            private OIDProperty _OIDProperty;

            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                ObjectPropertyDescriptor propertyDescriptor = context.PropertyDescriptor as ObjectPropertyDescriptor;
                // Only the object's own OID tag gets no edit button. Every other property gets a
                // modal dialog, including when the descriptor is not an ObjectPropertyDescriptor.
                if (propertyDescriptor != null && propertyDescriptor.ObjectPropertyHolder.Tag.IsEquals(PropertyTags.ObjectOID))
                {
                    return UITypeEditorEditStyle.None;
                }
                return UITypeEditorEditStyle.Modal;
            }
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                ObjectDescriptor objectDescriptor = context.Instance as ObjectDescriptor;
                ObjectPropertyDescriptor propertyDescriptor = context.PropertyDescriptor as ObjectPropertyDescriptor;
                // Outside an ObjectDescriptor and ObjectPropertyDescriptor context, the base
                // editor handles the value.
                if (objectDescriptor == null || propertyDescriptor == null)
                {
                    return base.EditValue(context, provider, value);
                }
                _OIDProperty = (OIDProperty)value;
                IJalmeZoSession session = objectDescriptor.Object.Session;
                if (session == null) return null;

                // Both selection paths need an attribute. Its absence is reported by throwing with
                // a resource message, before the view site is checked.
                if (propertyDescriptor.ObjectPropertyHolder.Attribute == null)
                {
                    throw new Exception(Resource.CannotEditThisProperty);
                }
                DataRepresentation.IViewSite2 viewSite = session.ViewSite as DataRepresentation.IViewSite2;
                if (viewSite == null) return value;

                if (propertyDescriptor.ObjectPropertyHolder.Attribute == null) return value;

                // Two dialogs are possible: the object-model selection form when the helper says
                // the attribute calls for it, otherwise the view site's browser form. Both are
                // seeded with the current OID when the holder has one, so the dialog opens on the
                // present value.
                if (ObjectModelSelectionFormHelper.UseObjectModelForm(propertyDescriptor.ObjectPropertyHolder.Attribute))
                {
                    ObjectModelSelectionFormHelper form = new ObjectModelSelectionFormHelper(propertyDescriptor.ObjectPropertyHolder.Attribute);
                    form.SelectionMode = SelectionModeEnum.SingleSelect;
                    form.SelectedOIDs = propertyDescriptor.ObjectPropertyHolder.Exists ? new OID[] { propertyDescriptor.ObjectPropertyHolder.OID } : null;
                    form.Text = Resource.PropsEditor;
                    OID[] OIDs = form.ShowForm();
                    // A cancelled or empty selection leaves the property untouched. Otherwise only
                    // the first OID is taken, which under single selection is the chosen one.
                    if (OIDs == null || _OIDProperty == null || OIDs.Length == 0) return value;
                    // The choice is written through the descriptor with a null component, and the
                    // original value is returned, so the grid receives no replacement object.
                    _OIDProperty.ObjectPropertyDescriptor.SetValue(null, OIDs[0]);
                    return value;
                }
                else
                {
                    // The using block disposes the selection helper when it ends, including after
                    // an exception caught inside it.
                    using (ISelectionHelper selectionHelper = viewSite.CreateSelectionHelper())
                    {
                        try
                        {
                            // When the browser form persists its settings, they are keyed by this
                            // editor's full type name. They are loaded before the dialog and saved
                            // after it, so the form's stored settings are shared by every use of
                            // this editor.
                            if (selectionHelper.BrowserForm is System.Configuration.IPersistComponentSettings)
                            {
                                (selectionHelper.BrowserForm as System.Configuration.IPersistComponentSettings).SettingsKey = this.GetType().FullName;
                                (selectionHelper.BrowserForm as System.Configuration.IPersistComponentSettings).LoadComponentSettings();
                            }
                            // The dialog title comes from the SelectPropValue format, filled with
                            // the attribute's display name, the owning object's display name and
                            // the session's unique name, in that order.
                            OID[] OIDs = AttributeSelectionHelper.SelectObjectsAccordingAttribute(selectionHelper, propertyDescriptor.ObjectPropertyHolder.Attribute, string.Format(Resource.SelectPropValue, propertyDescriptor.ObjectPropertyHolder.Attribute.DisplayName, propertyDescriptor.ObjectDescriptor.Object.DisplayName, propertyDescriptor.ObjectDescriptor.Object.Session.UniqueName), null, propertyDescriptor.ObjectPropertyHolder.Exists ? new OID[] { propertyDescriptor.ObjectPropertyHolder.OID } : null);

                            if (selectionHelper.BrowserForm is System.Configuration.IPersistComponentSettings)
                            {
                                (selectionHelper.BrowserForm as System.Configuration.IPersistComponentSettings).SaveComponentSettings();
                            }
                            if (OIDs == null || _OIDProperty == null) return value;
                            _OIDProperty.ObjectPropertyDescriptor.SetValue(null, OIDs[0]);
                            return value;
                        }
                        catch (Exception exception)
                        {
                            // A failure during selection is shown to the user instead of reaching
                            // the grid. Execution then falls through and returns the unchanged
                            // value.
                            ExceptionForm.ShowException(exception, Resource.PropsEditor);
                        }
                    }
                }
                return value;
            }

        }

        [XmlRoot("OIDPropertyConvertor"), XmlType("OIDPropertyConvertor")]
        public class Convertor : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                bool retval = base.CanConvertFrom(context, sourceType);

                // Strings are always accepted, in addition to whatever the base converter allows.
                if (sourceType.Equals(typeof(string)))
                {
                    return true;
                }
                return retval;
            }
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // The input is cast to string unconditionally, so a non-string value throws
                // InvalidCastException here.
                return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString((string)value);
            }
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                ObjectPropertyDescriptor propDescriptor = context.PropertyDescriptor as ObjectPropertyDescriptor;
                // Only an OIDProperty converted to string in an ObjectPropertyDescriptor context
                // is handled here. Anything else goes to the base converter.
                if (destinationType != typeof(string) || !(value is OIDProperty) || propDescriptor == null) return base.ConvertTo(context, culture, value, destinationType);
                // Stays empty when the holder is not the OID tag and refers to no object.
                string retVal = string.Empty;
                if (propDescriptor.ObjectPropertyHolder.Tag.IsEquals(PropertyTags.ObjectOID))
                {
                    retVal = propDescriptor.ObjectPropertyHolder.ToString();
                }
                else if (propDescriptor.ObjectPropertyHolder.Exists)
                {
                    // The referenced object is opened only to read its name, and the using block
                    // releases it.
                    using (IObjectHolder holdr = propDescriptor.ObjectPropertyHolder.OpenObject())
                    {
                        // Asks the holder to fetch the category's display attribute before
                        // DisplayName is read.
                        holdr.ReSetFetchedAttributes(holdr.Category.DisplayAttribute);
                        retVal = holdr.DisplayName;
                    }
                }
                return retVal;
            }
        }
    }
}
