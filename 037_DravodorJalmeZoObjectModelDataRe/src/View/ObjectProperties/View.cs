using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties
{
	/// <summary>
	/// Inplace form listing every property of an object in a property grid, where the values can
	/// be edited. Its context menu turns on the advanced features (hidden properties, unique names,
	/// tags).
	/// </summary>
	public class View : BasePropertiesControl
	{
		public const string UniqueName = "Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties.View";

		private readonly PropertyGrid _PropertyGrid;
		private AdvancedFeaturesEnum _AdvancedFeatures;
		private ObjectDescriptor _ObjectDescriptor;

		public View()
		{
			_PropertyGrid = new PropertyGrid();
			_PropertyGrid.Name = "_PropertyGrid";
			_PropertyGrid.Dock = DockStyle.Fill;

			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Items.Add(_CreateFeatureItem(Resource.ActionShowAll_Name, Resource.ActionShowAll_Desc, AdvancedFeaturesEnum.ShowHiddenProperties));
			menu.Items.Add(_CreateFeatureItem(Resource.ActionShowNames, null, AdvancedFeaturesEnum.ShowUniqueNames));
			menu.Items.Add(_CreateFeatureItem(Resource.ActionShowTags, null, AdvancedFeaturesEnum.ShowTags));
			_PropertyGrid.ContextMenuStrip = menu;

			Controls.Add(_PropertyGrid);
			FontApplier.ApplyFont(this);
		}

		private ToolStripMenuItem _CreateFeatureItem(string text, string toolTip, AdvancedFeaturesEnum feature)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text);
			item.ToolTipText = toolTip;
			item.CheckOnClick = true;
			item.CheckedChanged += delegate
			{
				_AdvancedFeatures = item.Checked ? _AdvancedFeatures | feature : _AdvancedFeatures & ~feature;
				_ShowObject();
			};
			return item;
		}

		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			base.Init(objectHolder, objectSite, creation);
			_ShowObject();
		}

		private void _ShowObject()
		{
			_SubscribeProperties(false);
			_ObjectDescriptor = ObjectHolder == null ? null : new ObjectDescriptor(ObjectHolder, _AdvancedFeatures);
			_SubscribeProperties(true);
			_PropertyGrid.SelectedObject = _ObjectDescriptor;
		}

		private void _SubscribeProperties(bool subscribe)
		{
			if (_ObjectDescriptor == null)
				return;
			foreach (ObjectPropertyDescriptor property in _ObjectDescriptor.GetProperties())
			{
				if (subscribe)
					property.ShouldSerializeValueChanged += _Property_ShouldSerializeValueChanged;
				else
					property.ShouldSerializeValueChanged -= _Property_ShouldSerializeValueChanged;
			}
		}

		private void _Property_ShouldSerializeValueChanged(object sender, EventArgs e)
		{
			RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The grid writes into the object itself, so the object's own changes count too.
		/// </summary>
		public override bool Dirty
		{
			get { return base.Dirty || (ObjectHolder != null && ObjectHolder.Dirty); }
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();
			_PropertyGrid.Refresh();
		}
	}
}
