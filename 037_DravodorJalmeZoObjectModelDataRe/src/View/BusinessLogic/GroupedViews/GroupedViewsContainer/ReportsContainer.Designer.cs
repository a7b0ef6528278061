namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer
{
    using System;
    using System.Diagnostics;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	using DS;

	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

	using Dravodor.JalmeZo.ObjectModel.Data;

	using Attributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.GrouppedViewContainer.Attributes;

	using GroupedViewControlAttributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.GropedView.Attributes;

	using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.GroupedViews.GroupedViewsContainer;

	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer.SettingsManager;

    using FUIS = Dravodor.FUIS;
	using Dravodor.TemplateLibrary;

	using static Dravodor.JalmeZo.ApplicationServer.Converters.OID;
	using Dravodor.JalmeZo.ThreadManagement;

	[System.ComponentModel.DesignerCategory("Code")]
    public class ReportsContainer
		: FlowLayoutPanel
		, FUIS.IInputSpyMouseListener
    {
        private System.ComponentModel.IContainer components;

        Label _Label = new Label();

		ReportContainerSelectionContext _SelectionContext;
		public ReportsContainer()
		{
			InitializeComponent();
			AllowDrop = true;

			_Label.Text = Resource.LoadingDataText;
			_Label.Font = new Font(_Label.Font.FontFamily, 12F);
			_Label.AutoSize = false;
			_Label.TextAlign = ContentAlignment.MiddleCenter;
		}

		internal ReportContainerSelectionContext SelectionContext
		{
			get
			{
				if (_SelectionContext == null)
					_SelectionContext = new ReportContainerSelectionContext();
				return _SelectionContext;
			}
		}

        public void Activate()
        {
      
            FUIS.InputSpy.RegisterListener(this);
        }

        public void ShutDown()
        {

            WelcomeViewMode=false;
   
            FUIS.InputSpy.UnregisterListener(this);
            foreach (Control control in Controls)
            {
                GroupedViewControl.GroupedViewControl groupedViewControl = control as GroupedViewControl.GroupedViewControl;
                if (groupedViewControl != null)
                    groupedViewControl.ShutDown();
            }

            if (_ChildrenToParent != null)
            {
                _ChildrenToParent.Clear();
                _ChildrenToParent = null;
            }
        }


		internal bool WelcomeViewMode
		{
			set;
			get;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			if (WelcomeViewMode)
			{
				if (Controls.Count > 0)
				{
					Controls[0].Bounds = ClientRectangle;
				}
			}
			else
			{
				base.OnLayout(levent);
			}	
		}

		protected override Point ScrollToControl(Control activeControl)
		{
			return new Point(-HorizontalScroll.Value, -VerticalScroll.Value);
		}

		public void Load(IObjectHolder objectHolder, ItemsCollection itemsCollection)
		{
            WelcomeViewMode = true;
            Controls.Add(_Label);
            Invalidate();

            MonitoredThreadPoolLocalized.QueueUserWorkItem(delegate(object a) {
                try
                {
                    SortedDictionary<int, GroupedViewControlInfo> controlInfosSortedList = _LoadGroupedViewControlInfos(objectHolder, itemsCollection);

                    SynchronizeInvoker.Invoke(this, () => _LoadInternal(controlInfosSortedList));
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                    try
                    {
                        SynchronizeInvoker.Invoke(this, () =>
                        {
                            if (WelcomeViewMode)
                                _LoadInternal(new SortedDictionary<int, GroupedViewControlInfo>());
                        });
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.ToString());
                    }
                }
            }, "Load");
        }

        public void _LoadInternal(SortedDictionary<int, GroupedViewControlInfo> controlInfosSortedList)
        {
            _Loading = true;
            
            List<Control> controls = new List<Control>();
            SuspendLayout();
            try
            {
				foreach (KeyValuePair<int, GroupedViewControlInfo> pairs in controlInfosSortedList)
                {
                    GroupedViewControl.GroupedViewControl groupedViewControl = new GroupedViewControl.GroupedViewControl(pairs.Value);
                    controls.Add(groupedViewControl);


					groupedViewControl.SelectedRowChanged += new EventHandler(SelectedRowChanged);

					foreach (OID oid in groupedViewControl.ContainedOIDs)
					{
						HashSet<IGroupedViewControl> set = null;
						if (!ChildrenToParent.TryGetValue(oid, out set))
						{
							set = new HashSet<IGroupedViewControl>();
							ChildrenToParent[oid] = set;
						}
						set.Add(groupedViewControl);
					}					
                }
            }
            finally
            {
                WelcomeViewMode = false;
                Controls.Clear();
                Controls.AddRange(controls.ToArray());
                
                ResumeLayout(true);
                _Loading = false;


                if (LoadCompleted != null)
                    LoadCompleted(this, EventArgs.Empty);
            }	
        }

        public event EventHandler LoadCompleted;

        SortedDictionary<int, GroupedViewControlInfo> _LoadGroupedViewControlInfos(IObjectHolder objectHolder, ItemsCollection itemsCollection)
		{
            SortedDictionary<int, GroupedViewControlInfo> controlInfosSortedList = new SortedDictionary<int,GroupedViewControlInfo>();
			using (IObjectContainer groupedViews = objectHolder[Attributes.GroupedViews.Tag].OpenChildrenObjectsContainer())
			{
                groupedViews.AutoDisposeQueryObjects = false;
                ((IFetchedAttributes)groupedViews).ReSetFetchedAttributes(new TPropertyTag[] {
					GroupedViewControlAttributes.GroupByTags.Tag, 
					GroupedViewControlAttributes.Image.Tag,
					GroupedViewControlAttributes.Restriction.Tag,
					GroupedViewControlAttributes.SourceObjectsWithChildrenProcessing.Tag,
					GroupedViewControlAttributes.SourceObjectsWithoutChildrenProcessing.Tag,
					GroupedViewControlAttributes.VirtualContainerTag.Tag,
					GroupedViewControlAttributes.DisplaySourceObject.Tag,
					GroupedViewControlAttributes.ShowUnreaded.Tag,
					PropertyTags.DisplayName
				});
				if (groupedViews != null)
				{
					IObjectHolder[] groupedViewObjects = groupedViews.QueryObjects(0, true);

					int count = itemsCollection == null ? 0 : itemsCollection.Items.Length;

                    if (count < groupedViewObjects.Length)
                        count = groupedViewObjects.Length;

                    for (int i = 0; i < groupedViewObjects.Length; i++)
                    {
                        GroupedViewControlInfo groupedViewControlInfo = new GroupedViewControlInfo(groupedViewObjects[i]);
						int index = i;
						if (itemsCollection != null)
						{
							index = itemsCollection.GetIndex(groupedViewObjects[i].Id);
					
                            if (index == -1)
                                index = count++;

						}
						controlInfosSortedList[index] = groupedViewControlInfo;
					}
				}
			}
			return controlInfosSortedList;
		}

		public event EventHandler SelectedGroupedViewChanged;

		protected virtual void OnSelectedGroupedViewChanged()
		{
			if (SelectedGroupedViewChanged != null)
			{
				SelectedGroupedViewChanged(this, System.EventArgs.Empty);
			}
		}

		internal Dictionary<OID, HashSet<IGroupedViewControl>> ChildrenToParent
		{
			get
			{
				if (_ChildrenToParent == null)
					_ChildrenToParent = new Dictionary<OID,HashSet<IGroupedViewControl>>(EqualityComparer.Instance);
				return _ChildrenToParent;
			}
		}

		Dictionary<OID, HashSet<IGroupedViewControl>> _ChildrenToParent;


		#region SelectedGroupedView
		void SelectedRowChanged(object sender, EventArgs e)
		{
			if (_Loading)
				return;

			var control = sender as GroupedViewControl.GroupedViewControl;
			if (control == null)
				return;

			if(_RollBackSellection)
				return;

			if (!SelectionContext.OnBeforeSelect())
			{
				_RollBackSellection = true;
				try
				{
					SelectedGroupedView = SelectionContext.SelectedGroupedView;
					SelectedGroupedView.SelectedRowIndex = SelectionContext.SelectedIndex;
				}
				finally
				{
					_RollBackSellection = false;
				}
				return;
			}

			SelectionContext.SelectedGroupedView = control;
			SelectionContext.SelectedIndex = control.SelectedRowIndex;

			if (control.TotalRowsCount==1)
			{
				return;
			}
			
			SelectionContext.OnAfterSelect();
		}
		#endregion

		#region SelectedGroupedViewControl
		IGroupedViewControl _SelectedGroupedView;

		bool _RollBackSellection;

		internal IGroupedViewControl SelectedGroupedView
		{
			get
			{
				return _SelectedGroupedView;
			}
			set
			{
				if (_Loading)
					return;

				if (value == null)
				{
					_SelectedGroupedView = value;
					OnSelectedGroupedViewChanged();
					return;
				}
				
				if (_SelectedGroupedView == value)
					return;

				_SelectedGroupedView = value;

				OnSelectedGroupedViewChanged();

				if (Controls == null || Controls.Count == 0)
					return;

				foreach (object control in Controls)
				{
					GroupedViewControl.GroupedViewControl groupedViewControl = control as GroupedViewControl.GroupedViewControl;
					if (groupedViewControl == null)
						return;
					if (control == (object)value)
					{
						groupedViewControl.IsSelected = true;
						if (groupedViewControl.SelectedRowIndex == 0 || groupedViewControl.SelectedRowIndex == -1)
						{
							groupedViewControl.ClearSelection();
							groupedViewControl.SelectedRowIndex = 0;
						}
					}
					else
					{
						groupedViewControl.IsSelected = false;
						groupedViewControl.ClearSelection();
					}
					groupedViewControl.Invalidate();
				}
			}
		}
		#endregion

		#region MouseControl
		bool _Loading;
		#endregion

		internal void RemoveReport(OID objectOID)

		{
			if (InvokeRequired)
			{
				SynchronizeInvoker.Invoke(this,
					() => RemoveReport(objectOID)
					);
				return;
			}
			foreach (object control in Controls)
			{
				IGroupedViewControl groupedViewControl = control as IGroupedViewControl;
				if (groupedViewControl != null && objectOID.IsEquals(groupedViewControl.Object.Id))
				{
					foreach (var pair in ChildrenToParent)
					{
						pair.Value.Remove(groupedViewControl);
					}


					var groupedViewControlForms = groupedViewControl as Control;					
					if (groupedViewControlForms != null)
					{
						groupedViewControl.SelectedRowChanged -= new EventHandler(SelectedRowChanged);
						Controls.Remove(groupedViewControlForms);
						break;
					}
				}
			}
		}

		internal IGroupedViewControl AddReport(JalmeZo.ObjectModel.Data.IObjectHolder newObject)
		{
			if (InvokeRequired)
			{
				IGroupedViewControl control =  null;
				SynchronizeInvoker.Invoke(this,
					() => control = AddReport(newObject)
					);
				return control;
			}
            GroupedViewControlInfo controlInfo = new GroupedViewControlInfo(newObject);

			GroupedViewControl.GroupedViewControl report = new GroupedViewControl.GroupedViewControl(controlInfo);
			foreach (OID oid in report.ContainedOIDs)
			{
				HashSet<IGroupedViewControl> set = null;
				if (!ChildrenToParent.TryGetValue(oid, out set))
				{
					set = new HashSet<IGroupedViewControl>();
					ChildrenToParent[oid] = set;
				}
				set.Add(report);
			}

			report.SelectedRowChanged += new EventHandler(SelectedRowChanged);
			this.Controls.Add(report);
			
			return report;
		}

        #region IInputSpyMouseListener Members

        public bool OnInputSpyMouseUp(FUIS.InputSpyMouseEventArgs e)
        {
            return false;
        }

        public bool OnInputSpyMouseDown(FUIS.InputSpyMouseEventArgs e)
        {
            return false;
        }

        public bool OnInputSpyMouseMove(FUIS.InputSpyMouseEventArgs e)
        {
            #region Видичення, чи знаходиться курсор миші над контейнером!
            IntPtr ptr = FUIS.WinApi.WindowFromPoint(FUIS.WinApi.POINT.FromPoint(e.Location));

            if (ptr == IntPtr.Zero)
                return false;

            
            Control control = Control.FromHandle(ptr);

            if (control == null)
                return false;

            GroupedViewControl.GroupedViewControl groupedViewControlLight = control as GroupedViewControl.GroupedViewControl;

            if (groupedViewControlLight == null)
            {
                int i = 0;
                for (Control parentObject = control.Parent; parentObject != null && i < 3; parentObject = parentObject.Parent, i++)
                {
                    if (parentObject is GroupedViewControl.GroupedViewControl)
                    {
                        groupedViewControlLight = parentObject as GroupedViewControl.GroupedViewControl;
                        break;
                    }
                }
            }

            foreach (object controlOfContrainer in Controls)
            {
                GroupedViewControl.GroupedViewControl groupedViewControl = controlOfContrainer as GroupedViewControl.GroupedViewControl;
                if (groupedViewControl != null)
                    groupedViewControl.MouseHovered = groupedViewControl == groupedViewControlLight;
            }           

            #endregion

            return false;
        }

        public bool OnInputSpyMouseWheel(FUIS.InputSpyMouseEventArgs e)
        {
            return false;
        }

        #endregion


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}


	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resource
	{
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resource()
		{
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer.Resource", typeof(Resource).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}
		
		internal static global::System.Drawing.Bitmap BottomBorder
		{
			get
			{
				object obj = ResourceManager.GetObject("BottomBorder", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Count.
		/// </summary>
		internal static string CountColumnHeaderText
		{
			get
			{
				return ResourceManager.GetString("CountColumnHeaderText", resourceCulture);
			}
		}
		
		internal static global::System.Drawing.Bitmap CreateNew
		{
			get
			{
				object obj = ResourceManager.GetObject("CreateNew", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to New grouped view.
		/// </summary>
		internal static string CreateNewGrouping
		{
			get
			{
				return ResourceManager.GetString("CreateNewGrouping", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Create.
		/// </summary>
		internal static string CreateNewText
		{
			get
			{
				return ResourceManager.GetString("CreateNewText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Delete the selected grouped view.
		/// </summary>
		internal static string DeleteDesc
		{
			get
			{
				return ResourceManager.GetString("DeleteDesc", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Delete the selected grouped view?.
		/// </summary>
		internal static string DeleteQuestionText
		{
			get
			{
				return ResourceManager.GetString("DeleteQuestionText", resourceCulture);
			}
		}
		
		internal static global::System.Drawing.Bitmap DeleteReportImage
		{
			get
			{
				object obj = ResourceManager.GetObject("DeleteReportImage", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Delete.
		/// </summary>
		internal static string DeleteText
		{
			get
			{
				return ResourceManager.GetString("DeleteText", resourceCulture);
			}
		}
		
		internal static global::System.Drawing.Bitmap EditImage
		{
			get
			{
				object obj = ResourceManager.GetObject("EditImage", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap ExportReportImage
		{
			get
			{
				object obj = ResourceManager.GetObject("ExportReportImage", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Friday.
		/// </summary>
		internal static string FridayText
		{
			get
			{
				return ResourceManager.GetString("FridayText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Last month.
		/// </summary>
		internal static string LastMounthText
		{
			get
			{
				return ResourceManager.GetString("LastMounthText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Last week.
		/// </summary>
		internal static string LastWeekText
		{
			get
			{
				return ResourceManager.GetString("LastWeekText", resourceCulture);
			}
		}
		
		internal static global::System.Drawing.Bitmap LeftBorder
		{
			get
			{
				object obj = ResourceManager.GetObject("LeftBorder", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap LeftBottomCorner
		{
			get
			{
				object obj = ResourceManager.GetObject("LeftBottomCorner", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap LeftTopCorner
		{
			get
			{
				object obj = ResourceManager.GetObject("LeftTopCorner", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Loading data....
		/// </summary>
		internal static string LoadingDataText
		{
			get
			{
				return ResourceManager.GetString("LoadingDataText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Loading....
		/// </summary>
		internal static string LoadingText
		{
			get
			{
				return ResourceManager.GetString("LoadingText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Monday.
		/// </summary>
		internal static string MondayText
		{
			get
			{
				return ResourceManager.GetString("MondayText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to No objects.
		/// </summary>
		internal static string NoObjectsText
		{
			get
			{
				return ResourceManager.GetString("NoObjectsText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Older.
		/// </summary>
		internal static string OldTetx
		{
			get
			{
				return ResourceManager.GetString("OldTetx", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to (not set).
		/// </summary>
		internal static string PropertyNotSetText
		{
			get
			{
				return ResourceManager.GetString("PropertyNotSetText", resourceCulture);
			}
		}
		
		internal static global::System.Drawing.Bitmap RightBorder
		{
			get
			{
				object obj = ResourceManager.GetObject("RightBorder", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap RightBottomCorner
		{
			get
			{
				object obj = ResourceManager.GetObject("RightBottomCorner", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap RightTopCorner
		{
			get
			{
				object obj = ResourceManager.GetObject("RightTopCorner", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Saturday.
		/// </summary>
		internal static string SaturdayText
		{
			get
			{
				return ResourceManager.GetString("SaturdayText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Show container.
		/// </summary>
		internal static string ShowContainerMenuItemText
		{
			get
			{
				return ResourceManager.GetString("ShowContainerMenuItemText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Sunday.
		/// </summary>
		internal static string SundayText
		{
			get
			{
				return ResourceManager.GetString("SundayText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Three weeks ago.
		/// </summary>
		internal static string ThreeWeeksAgoText
		{
			get
			{
				return ResourceManager.GetString("ThreeWeeksAgoText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Thursday.
		/// </summary>
		internal static string ThursdayText
		{
			get
			{
				return ResourceManager.GetString("ThursdayText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Today.
		/// </summary>
		internal static string ToDayText
		{
			get
			{
				return ResourceManager.GetString("ToDayText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Tomorrow.
		/// </summary>
		internal static string TomorrowText
		{
			get
			{
				return ResourceManager.GetString("TomorrowText", resourceCulture);
			}
		}
		
		internal static global::System.Drawing.Bitmap TopBorder
		{
			get
			{
				object obj = ResourceManager.GetObject("TopBorder", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Total.
		/// </summary>
		internal static string TotalContText
		{
			get
			{
				return ResourceManager.GetString("TotalContText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Tuesday.
		/// </summary>
		internal static string TuesdayText
		{
			get
			{
				return ResourceManager.GetString("TuesdayText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Two weeks ago.
		/// </summary>
		internal static string TwoWeeksAgoText
		{
			get
			{
				return ResourceManager.GetString("TwoWeeksAgoText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Wednesday.
		/// </summary>
		internal static string WednesdayText
		{
			get
			{
				return ResourceManager.GetString("WednesdayText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to There are no grouped views yet. Create one.
		/// </summary>
		internal static string WelcomeViewText
		{
			get
			{
				return ResourceManager.GetString("WelcomeViewText", resourceCulture);
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Yesterday.
		/// </summary>
		internal static string YesterdayText
		{
			get
			{
				return ResourceManager.GetString("YesterdayText", resourceCulture);
			}
		}
	}
}
