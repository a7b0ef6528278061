namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
    using System;
    using System.Collections.Generic;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
    using OID = DS.OID;
    using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

    /// <summary>
    /// Check box column of CategorySelectionControl: ticking or unticking a row by the user (click
    /// or Space) raises ItemToggled with the row's object and its new state; setting the ticks
    /// from code (SetChecked) raises nothing. Written for the rebuild.
    /// </summary>
    internal class CategoryCheckBoxColumnValueProvider : CheckBoxColumnValueProvider
    {
        public CategoryCheckBoxColumnValueProvider(IObjectContainerView containerView, IColumnValueProvider columnValueProvider)
            : base(containerView, columnValueProvider)
        {
        }

        /// <summary>
        /// Raised after the user ticked or unticked a row.
        /// </summary>
        public event OnSelectItemDelegate ItemToggled;

        /// <summary>
        /// The ticked objects.
        /// </summary>
        public OID[] CheckedOIDs
        {
            get { return SelectionProviderHelper.GetSelectedOIDs(this).ToArray(); }
        }

        /// <summary>
        /// Ticks exactly the given objects (null: none).
        /// </summary>
        public void SetChecked(OID[] oids)
        {
            Dictionary<OID, object> wanted = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
            if (oids != null)
            {
                foreach (OID oid in oids)
                {
                    wanted[oid] = null;
                }
            }

            // The base toggles each OID it is given, so only the differences are passed.
            List<OID> toggle = new List<OID>();
            foreach (OID oid in this.CheckedOIDs)
            {
                if (!wanted.Remove(oid))
                {
                    toggle.Add(oid);
                }
            }
            toggle.AddRange(wanted.Keys);

            if (toggle.Count > 0)
            {
                this.SetSelection(toggle.ToArray());
                this.ContainerView.DataGridView.Invalidate();
            }
        }

        public bool IsChecked(OID oid)
        {
            foreach (OID checkedOID in this.CheckedOIDs)
            {
                if (OIDConverter.Equals(checkedOID, oid))
                {
                    return true;
                }
            }
            return false;
        }

        protected override void SelectItem(OID selectionOID)
        {
            base.SelectItem(selectionOID);

            if (this.ItemToggled != null)
            {
                this.ItemToggled(this, new SelectItemEventArgs(selectionOID, this.IsChecked(selectionOID)));
            }
        }
    }
}
