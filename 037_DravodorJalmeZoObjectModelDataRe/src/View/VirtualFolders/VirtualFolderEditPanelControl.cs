using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.TemplateLibrary;
using DS;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders
{
	/// <summary>
	/// Панель управления редактированием виртуального контейнера.
	/// </summary>
	public partial class VirtualFolderEditPanelControl: UserControl, IPersistObject
	{
		#region constructors

		/// <summary>
		/// Конструктор класса панели управления редактированием виртуального контейнера.
		/// </summary>
		public VirtualFolderEditPanelControl ()
		{
			this.InitializeComponent();
			FontApplier.ApplyFont(this);
		} // VirtualFolderEditPanelControl()
		#endregion

		#region properties

		/// <summary>
		/// Поставщик службы пользовательского интерфейса.
		/// Описывает среду использования общих данных при создании нового представления.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public IServiceProvider ServiceProvider { get; set; }

		/// <summary>
		/// Сессия объектно--ориентированного представления данных JalmeZoObjectModel.
		/// </summary>
		public IJalmeZoSession Session { get; set; }
		#endregion

		#region implementation of IPersistObject

		#region properties

		/// <summary>
		/// Признак показывает, создается ли новый объект, или открешивается существующий.
		/// </summary>
		public Boolean IsNewObject { get { return false; } }

		/// <summary>
		/// Признак, показывающий, что объект, который представляется в данный момент, был изменен и его сохранение имеет смысл.
		/// </summary>
		public Boolean Dirty
		{
			get
			{
				return m_CachedDirty;
			}
			private set
			{
				// DirtyChanged is raised only when the value actually changes.
				if (value != m_CachedDirty)
				{
					m_CachedDirty = value;
					OnDirtyChanged();
				} // if
			} // Dirty.set
		} // Dirty
		#endregion

		#region methods

		/// <summary>
		/// Инициализирует вновь созданный объект новым значением.
		/// </summary>
		/// <param name="newObject">Вновь созданный объект, который собираются представлять с помощью данного пользовательского элемента управления.</param>
		/// <param name="contextContainerAttribute">Контекст, в которм планируется вставка нового объекта.</param>
		/// <param name="objectSite">Контейнер выбранного пользовательского элемента управления.</param>
		public void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
		} // InitNewObject(newObject, contextContainerAttribute, objectSite)

		/// <summary>
		/// Заполняет свойства объекта значениями, полученными из указанного объекта объектно -- ориентированного представления JalmeZoObjectModel.
		/// </summary>
		/// <param name="loadedObject">Объект, из которого выполняется загрузка. Объект объектно --ориентированного представления JalmeZoObjectModel.</param>
		/// <param name="contextContainerAttribute">Контекст внутри которого открывается показываемый объект.</param>
		/// <param name="objectSite">Контейнер, в котором представлен данный управляющий элемент.</param>
		public void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			m_LoadedObject = loadedObject;
			m_ContextContainerAttribute = contextContainerAttribute;
			m_ObjectSite = objectSite;
			_LoadFilter();
			// This is read after _LoadFilter, so any control enabling done during the load sees
			// the previous value. OnLoad calls _UpdateVirtualContainerControls again, which uses
			// this flag to enable the whole-database check box.
			m_IsAdministrator = loadedObject.Session.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0];
		} // LoadObject(loadedObject, contextContainerAttribute, objectSite)

		/// <summary>
		/// Признак, показывающий возможность сохранения объекта в текущем состоянии.
		/// </summary>
		public Boolean CanSave
		{
			get
			{
				// This getter has a side effect: it shows a message when virtuality is on but no
				// source objects are selected. A whole-database filter needs no selection and
				// passes this check.
				if (UseVirtuality && !WholeDatabaseSearch && !_HasSelectedLocationStrings)
				{
					MessageBox.Show(Resource.DataSourceObjectsAreNotSelected, Resource.VirtualityManagement, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				return true;
			}
		} // CanSave

		/// <summary>
		/// Сохраняет изменения представления в объектно -- ориентированном представлении JalmeZoObjectModel.
		/// </summary>
		/// <returns>
		///		ActionStatus.Done - действие не выполнено, выполнение действия отложено;
		///		ActionStatus.Succeded - действие выполнено успешно;
		///		ActionStatus.Cancelled - действие не выполнено, пользователь отказался;
		///		ActionStatus.Failed - действие не выполнено.
		///	</returns>
		public ActionStatus Save()
		{
			// When nothing has changed, nothing is scheduled and Failed is returned.
			if (!Dirty) return ActionStatus.Failed;
			// The server write is deferred. The Action runs only when the saver attached to the
			// loaded object is saved, so this method always reports Deffered once something has
			// changed.
			var defferedSaver = new DefferedSaver
				{
					Action = delegate
						{
							IManager virtualContainersManager = Session.ObjectDataManager.VirtualContainersManager;
							if (UseVirtuality)
							{
								if (!m_OriginalFilterInfo.HasValue)
								{
									// A folder must have no documents before it becomes virtual.
									// The exception aborts the deferred save before any filter is
									// created.
									if (m_LoadedObject.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Category.OID))
									{
										if (m_LoadedObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag].Exists)
											throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(Resource.VirtualFolderMustBeEmpty);
									}
									var filterInfo = new FilterInfo();
									_SetFilterPropertiesFromControls(ref filterInfo);
									// The OID returned by the server is stored in the filter and
									// kept as the new original. Later saves then take the
									// ChangeFilter branch instead of creating a second filter.
									filterInfo.FilterOID = virtualContainersManager.CreateFilter(m_LoadedObject.Id, filterInfo);
									m_OriginalFilterInfo = filterInfo;
								}
								else
								{
									// FilterInfo is a value type (it is used as FilterInfo?). The
									// edits go to a local copy and must be assigned back to
									// m_OriginalFilterInfo, or the next save would send stale
									// values.
									FilterInfo filterInfo = m_OriginalFilterInfo.Value;
									_SetFilterPropertiesFromControls(ref filterInfo);
									virtualContainersManager.ChangeFilter(filterInfo);
									m_OriginalFilterInfo = filterInfo;
								}

								String locationString = null;
								if (_HasSelectedLocationStrings)
								{
									// The selected strings are stored as one newline-separated
									// text. For example, two strings A and B are saved as "A\nB".
									locationString = String.Join("\n", m_SelectedLocationStrings);
								}
								using (IObjectHolder filterObject = Session.OpenObject(m_OriginalFilterInfo.Value.FilterOID))
								{
									TPropertyTag binaryTag = _FilterLocationStringListTag;
									binaryTag.Type = _BinaryPropertyType;
									var binaryLocationStringListHolder = filterObject[binaryTag];
									// An empty selection deletes the binary value. A non-empty one
									// is written as UTF-8 bytes.
									if (binaryLocationStringListHolder.Exists && String.IsNullOrEmpty(locationString))
										binaryLocationStringListHolder.DeleteValue();
									else if (!String.IsNullOrEmpty(locationString))
									{
										binaryLocationStringListHolder.BinaryValue = Encoding.UTF8.GetBytes(locationString);
									} // if
									// The value under the tag's own type is always removed, so
									// after a save only the binary form remains. The loader reads
									// that form only when the binary value is missing or empty.
									IObjectPropertyHolder locationStringListHolder = filterObject[_FilterLocationStringListTag];
									if (locationStringListHolder.Exists)
										locationStringListHolder.DeleteValue();
									filterObject.SaveChanges();
								}
								// The saved selection becomes the new baseline for
								// _CalculateDirtyState.
								_DumpSelectedLocationStrings();
							} // if
							else if (m_OriginalFilterInfo.HasValue)
							{
								// Turning virtuality off removes the server filter and clears both
								// baselines, so the next check against the original sees no
								// filter.
								virtualContainersManager.RemoveFilter(m_LoadedObject.Id, m_OriginalFilterInfo.Value.FilterOID);
								m_OriginalFilterInfo = null;
								m_OriginalLocationStrings = null;
							} // else if
							// These fields are cleared directly instead of through Dirty, so
							// DirtyChanged is not raised after a deferred save.
							m_CachedDirty = false;
							m_TableRestrictionIsDirty = false;
						} // Action
				};
			defferedSaver.Attach(m_LoadedObject);
			return ActionStatus.Done;
		} // Save()

		/// <summary>
		/// Выполняет действия, необходимые при завершении процесса сохранения данных.
		/// </summary>
		public void SaveCompleted() { } // SaveCompleted()

		/// <summary>
		/// Признак, разрешено ли удаление представляемого объекта.
		/// </summary>
		public Boolean DeleteAllowed { get { return false; } }

		/// <summary>
		/// Удаляет представляемый объект.
		/// </summary>
		/// <returns>Признак удаления данных.</returns>
		public ActionStatus Delete()
		{ // Delete()
			return ActionStatus.Failed;
		} // Delete()

		/// <summary>
		/// Выполняет действия, необходимые при завершении процесса удаления данных.
		/// </summary>
		public void DeleteCompleted() { } // DeleteCompleted()
		#endregion

		#region events

		/// <summary>
		///	Событие изменения признака, что данные в управляющем элементе были изменены и его сохранение имеет смысл.
		/// </summary>
		public event EventHandler DirtyChanged;

		/// <summary>
		///	Метод обеспечивает генерирование события изменения признака, что данные в управляющем элементе были изменены и его сохранение имеет смысл.
		/// </summary>
		private void OnDirtyChanged()
		{ // OnDirtyChanged()
			if (DirtyChanged != null) DirtyChanged(this, EventArgs.Empty);
		} // OnDirtyChanged()
		#endregion
		#endregion

		#region interface

		/// <summary>
		/// Условие использования.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public TableRestriction? TableRestriction
		{
			get
			{
				return m_TableRestriction;
			}
			set
			{
				m_TableRestriction = value;
				// Recalculation is skipped while loading. The flag stays set until the next load
				// or save.
				m_TableRestrictionIsDirty = true;
				_UpdateDirtyState();
			}
		} // TableRestriction

		/// <summary>
		/// Признак использования виртуального контейнера.
		/// </summary>
		public Boolean UseVirtuality
		{
			get
			{
				return _VirtualContainerCheckBox.Checked;
			}
		} // UseVirtuality

		public Boolean WholeDatabaseSearch
		{
			get
			{
				return _WholeDatabaseSearchCheckBox.Checked;
			}
		} // WholeDatabaseSearch

		public CheckBox ProcessChildrenCheckBox
		{
			get
			{
				return _ProcessChildrenCheckBox;
			}
		} // ProcessChildrenCheckBox
		
		/// <summary>
		///	Событие возникает при изменении признака поиска по всей базе данных и позволяет отменить это изменение.
		/// </summary>
		public event CancelEventHandler WholeDatabaseSearchChanging;

		/// <summary>
		/// Returns false only for the three filter tags.
		/// </summary>
		public static bool IsContainerTagFeasible(TPropertyTag tag)
		{
			if (tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags.FilterContainer) || tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags.FilterSourcesToNotProcessChildren) || tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags.FilterSourcesToProcessChildren))
				return false;
			return true;
		} // IsContainerTagFeasible(tag)
		#endregion

		#region overrides

		/// <summary>
		/// Метод вызывается до наступления события загрузки данных управляющего элемента.
		/// </summary>
		/// <param name="e">Аргумент события.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Resources are not loaded and the state panel is not touched in the designer.
			if (this.DesignMode) return;
			_TitleLabel.Font = new System.Drawing.Font(_TitleLabel.Font, System.Drawing.FontStyle.Bold);
			_UpdateVirtualContainerControls();
			_VisualizeDataSources();
			if (ServiceProvider != null)
			{
				// The state panel comes from the service provider. While this editor is visible it
				// stays hidden and blocked from showing.
				m_VirtualFolderStateVisualizationPanel = (VirtualFolderStateVisualizationPanel)ServiceProvider.GetService(typeof(VirtualFolderStateVisualizationPanel));
				if (m_VirtualFolderStateVisualizationPanel != null && this.Visible)
				{
					m_VirtualFolderStateVisualizationPanel.Hide();
					m_VirtualFolderStateVisualizationPanel.DisableShowing = true;
				} // if
			} // if
		} // OnLoad(e)

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (m_VirtualFolderStateVisualizationPanel != null)
			{
				if (this.Visible)
				{
					m_VirtualFolderStateVisualizationPanel.Hide();
					m_VirtualFolderStateVisualizationPanel.DisableShowing = true;
				}
				else
				{
					// When this editor hides, the panel is shown only if virtuality is on, with
					// the title as its message. Showing is unblocked in either case.
					if (this.UseVirtuality)
					{
						m_VirtualFolderStateVisualizationPanel.SetMessage(_TitleTextBox.Text);
						m_VirtualFolderStateVisualizationPanel.Show();
					}
					m_VirtualFolderStateVisualizationPanel.DisableShowing = false;
				}
			} // if
		} // OnVisibleChanged(e)
		#endregion

		#region members

		private VirtualFolderStateVisualizationPanel m_VirtualFolderStateVisualizationPanel;

		/// <summary>
		/// Загруженный фильтр контейнера.
		/// </summary>
		private FilterInfo? m_OriginalFilterInfo = null;

		/// <summary>
		/// Загруженный список строк исходных объектов объектного представления.
		/// </summary>
		private String[] m_OriginalLocationStrings;

		/// <summary>
		/// Признак, что выполняется загрузка данных.
		/// </summary>
		private Boolean m_InLoad = false;

		/// <summary>
		/// Список строк исходных объектов объектного представления.
		/// </summary>
		private String[] m_SelectedLocationStrings = null;

		/// <summary>
		/// Признак, что виртуальный контейнер был изменен.
		/// </summary>
		Boolean m_CachedDirty;

		/// <summary>
		/// Загруженный объект.
		/// </summary>
		private IObjectHolder m_LoadedObject;

		/// <summary>
		/// Контекст, в котором был открыт текущий объект.
		/// </summary>
		private IAttributeDescriptionHolder m_ContextContainerAttribute;
		
		/// <summary>
		/// Контейнер выбранного пользовательского элемента управления.
		/// </summary>
		private IObjectSite m_ObjectSite;

		/// <summary>
		/// Признак, что пользователь является администратором системы.
		/// </summary>
		private Boolean m_IsAdministrator;

		/// <summary>
		/// Тип свойства, хранящего двоичные данные.
		/// </summary>
		private const Int16 _BinaryPropertyType = 258;

		/// <summary>
		/// Код ошибки значения свойства, при котором значение хранится в потоке.
		/// </summary>
		private const Int32 _ValueStoredInStreamErrorCode = unchecked((Int32)0x80040305);

		/// <summary>
		/// Имя свойства для хранения строки позиций объектов в фильтре - контейнере.
		/// </summary>
		private static readonly TPropertyTag _FilterLocationStringListTag = new TPropertyTag((Int16)30, (Int16)(-262));

		/// <summary>
		/// Условия применения контейнера.
		/// </summary>
		private TableRestriction? m_TableRestriction = null;

		/// <summary>
		/// Признак, что условие применения контейнера было изменено.
		/// </summary>
		Boolean m_TableRestrictionIsDirty = false;

		#region class DefferedSaver
		
		/// <summary>
		/// Runs the base save first, then the panel's Action, then disposes itself. Action must be
		/// set before Save is called, and the saver is used only once.
		/// </summary>
		private sealed class DefferedSaver: BaseObjectHolderDefferedSaver
		{
			public MethodInvoker Action { get; set; }

			public override void Save()
			{
				base.Save();
				Action();
				this.Dispose();
			} // Save()

		} // class DefferedSaver
		#endregion

		private void _UpdateDirtyState()
		{
			// Controls changed during loading must not mark the panel dirty.
			if (!m_InLoad)
			{
				Dirty = _CalculateDirtyState();
			} // if
		} // _UpdateDirtyState()

		private Boolean _CalculateDirtyState()
		{
			Boolean useVirtuality = UseVirtuality;
			// The order matters. A toggled check box differs from the loaded state regardless of
			// the other fields, and an unchecked box that matches the original means nothing to
			// save.
			if (useVirtuality != m_OriginalFilterInfo.HasValue) return true;
			if (!useVirtuality) return false;
			// A restriction set through the TableRestriction property counts as a change even if
			// it equals the old one. The flag is reset only by a load or a save.
			if (m_TableRestrictionIsDirty) return true;
			FilterInfo originalFilterInfo = m_OriginalFilterInfo.Value;
			FilterInfo currentFilterInfo = new FilterInfo();
			_SetFilterPropertiesFromControls(ref currentFilterInfo);
			if (originalFilterInfo.Name != currentFilterInfo.Name) return true;
			if (originalFilterInfo.EnableCreation != currentFilterInfo.EnableCreation) return true;
			Boolean originalSourcesNull = originalFilterInfo.Sources == null;
			Boolean currentSourcesNull = currentFilterInfo.Sources == null;
			// Null Sources means no objects are selected, and an empty array means the whole
			// database. The two are never treated as equal.
			if (originalSourcesNull != currentSourcesNull) return true;
			if (originalSourcesNull) return false;
			if (originalFilterInfo.Sources.Length != currentFilterInfo.Sources.Length) return true;
			// Equal empty source lists both mean whole-database search, so there is no difference.
			if (originalFilterInfo.Sources.Length == 0) return false;
			// Only the first source's flag is compared because _SetFilterSourcesFromControls
			// passes one ProcessChildren value for all sources.
			if (originalFilterInfo.Sources[0].ProcessChildren != currentFilterInfo.Sources[0].ProcessChildren) return true;
			var currentLocationStrings = new Dictionary<String, Object>();
			currentLocationStrings.FillDictionary(m_SelectedLocationStrings);
			var originalLocationStrings = new Dictionary<String, Object>();
			originalLocationStrings.FillDictionary(m_OriginalLocationStrings);
			if (!currentLocationStrings.IsFullIntersects(originalLocationStrings)) return true;
			return false;
		} // _CalculateDirtyState()
		
		private void _LoadFilterPropertiesToControls(FilterInfo? filterInfo)
		{ // _LoadFilterPropertiesToControls(filterInfo)
			if (!filterInfo.HasValue)
			{
				_VirtualContainerCheckBox.Checked = false;
				_TitleTextBox.Text = String.Empty;
				_EnableObjectCreationCheckBox.Checked = false;
				_ProcessChildrenCheckBox.Checked = false;
				_DataSourcesTextBox.Text = String.Empty;
				m_SelectedLocationStrings = null;
				_WholeDatabaseSearchCheckBox.Checked = false;
			} // if
			else
			{
				_VirtualContainerCheckBox.Checked = true;
				FilterInfo f = filterInfo.Value;
				_TitleTextBox.Text = f.Name;
				_EnableObjectCreationCheckBox.Checked = f.EnableCreation;
				FilterSource[] sources = f.Sources;
				Int32 sourcesLength = sources.Length;
				// An empty source list is read as a whole-database filter. A non-empty one is read
				// as explicit objects.
				if (sourcesLength == 0)
				{
					_ProcessChildrenCheckBox.Checked = false;
					m_SelectedLocationStrings = null;
					_WholeDatabaseSearchCheckBox.Checked = true;
				} // if
				else
				{
					_WholeDatabaseSearchCheckBox.Checked = false;
					_ProcessChildrenCheckBox.Checked = sources[0].ProcessChildren;
					m_SelectedLocationStrings = new String[sourcesLength];
					for (Int32 i = 0; i != sourcesLength; i++)
					{
						// The strings are first derived from the source OIDs. The stored text
						// list, when present, is then passed to MakeLocationStringsMoreExact
						// together with them.
						String locationString = LocationStringUtility.FromOID(sources[i].SourceOID);
						m_SelectedLocationStrings[i] = locationString;
					} // for
					using (var filterObject = Session.OpenObject(f.FilterOID))
					{
						// Any failure while reading the stored list leaves the strings derived
						// from the OIDs in place.
						try
						{
							TPropertyTag tag = _FilterLocationStringListTag;
							tag.Type = _BinaryPropertyType;
							var propertyHolder = filterObject[tag];
							String locationStrings = null;
							if (propertyHolder.Exists)
							{
								Byte[] value = null;
								// The binary value is either inline or, when the property reports
								// the stream error code, read from a stream. A non-seekable stream
								// yields no value.
								if (propertyHolder.Property.PropertyTag.Type == _BinaryPropertyType)
								{
									value = propertyHolder.Property.Value.GetbinVal();
								}
								else if (propertyHolder.Property.Value.GetlErr() == _ValueStoredInStreamErrorCode)
								{ // In this case value is stored in the stream
									using (var stream = propertyHolder.OpenStream(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, true))
									{
										if (stream.CanSeek)
										{
											value = new Byte[stream.Length];
											stream.Read(value, 0, (Int32)stream.Length);
										}
									} // using
								} // if
								if (value != null && value.Length > 0)
								{
									locationStrings = Encoding.UTF8.GetString(value);
								} // if
							} // if
							// When the binary value is missing or empty, the string-typed property
							// of the same tag is read instead.
							if (String.IsNullOrEmpty(locationStrings))
							{
								propertyHolder = filterObject[_FilterLocationStringListTag];
								if (propertyHolder.Exists)
								{
									locationStrings = propertyHolder.StringValue;
								} // if
							} // if
							if (!String.IsNullOrEmpty(locationStrings))
							{
								LocationStringUtility.MakeLocationStringsMoreExact(m_SelectedLocationStrings, locationStrings);
							} // if
						} // try
						catch (Exception) { } // catch
					} // using
				} // else
			} // else
			_UpdateVirtualContainerControls();
			_VisualizeDataSources();
		} // _LoadFilterPropertiesToControls(filterInfo)

		/// <summary>
		///	Метод выполняет загрузку фильтра, ассоциированного с загруженным объектом.
		/// </summary>
		private void _LoadFilter()
		{ // _LoadFilter()
			IManager virtualContainersManager = Session.ObjectDataManager.VirtualContainersManager;
			try
			{
				// While m_InLoad is set, the control events raised by filling the controls do not
				// recalculate Dirty or raise WholeDatabaseSearchChanging. The finally block clears
				// the flag even if loading throws.
				m_InLoad = true;
				OID containerOID = m_LoadedObject.Id;
				TPropertyTag containerTag = m_ContextContainerAttribute.Tag;
				// Only the first filter is used. When there are several, the user is warned but
				// loading goes on.
				FilterInfo[] filtersInfo = virtualContainersManager.GetFilterInfos(containerOID, containerTag);
				Int32 filtersInfoLength = filtersInfo.Length;
				if (filtersInfoLength > 0)
				{
					if (filtersInfoLength > 1)
					{
						MessageBox.Show(String.Format(Resource.ContainerObjectHasSeveralVirtualFilters, m_ContextContainerAttribute.DisplayName, m_LoadedObject.DisplayName), Resource.Attention, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					} // if 
					FilterInfo f = filtersInfo[0];
					m_OriginalFilterInfo = f;
					RestrictionContent ordinaryRestrictionContent = f.RestrictionContent;
					m_TableRestriction = virtualContainersManager.RestrictionFromContent(ordinaryRestrictionContent, Session.Session);
				} // if
				else
				{
					m_OriginalFilterInfo = null;
				} // else
				_LoadFilterPropertiesToControls(m_OriginalFilterInfo);
				if (m_OriginalFilterInfo.HasValue)
				{
					_DumpSelectedLocationStrings();
				} // if
				else
				{
					m_OriginalLocationStrings = null;
				} // else
				// If Dirty was true before a reload, this raises DirtyChanged.
				this.Dirty = false;
				m_TableRestrictionIsDirty = false;
			} // try
			finally
			{
				m_InLoad = false;
			} // finally
		} // _LoadFilter()

		private void _DumpSelectedLocationStrings()
		{ // _DumpSelectedLocationStrings()
			if (m_SelectedLocationStrings == null)
			{
				m_OriginalLocationStrings = null;
				return;
			} // if
			// The baseline is kept as a separate array, so replacing or changing the selection
			// does not alter it.
			m_OriginalLocationStrings = (String[])m_SelectedLocationStrings.Clone();
		} // _DumpSelectedLocationStrings()

		/// <summary>
		///Метод обеспечивает координированное обновление под управляющих элементов, связанных контейнерами, где хранятся объекты - контейнеры.
		/// </summary>
		private void _UpdateVirtualContainerControls()
		{ // _UpdateVirtualContainerControls()
			Boolean useVirtuality = _VirtualContainerCheckBox.Checked;
			// Whole-database search can be enabled only for administrators.
			_WholeDatabaseSearchCheckBox.Enabled = m_IsAdministrator && useVirtuality;
			_TitleTextBox.Enabled = useVirtuality;
			_SelectDataSourcesButton.Enabled = ( !_WholeDatabaseSearchCheckBox.Checked ) && useVirtuality;
			_ProcessChildrenCheckBox.Enabled = (!_WholeDatabaseSearchCheckBox.Checked) && useVirtuality;
			_EnableObjectCreationCheckBox.Enabled = useVirtuality;
			_UpdateDataSourcesTextBoxState();
			if (useVirtuality)
			{ // if
				// A default title is filled in only for a new filter with an empty title. It is
				// cleared again on uncheck only if it is unchanged and no sources are selected.
				if ((_TitleTextBox.Text.Length == 0) && !m_OriginalFilterInfo.HasValue)
				{ // if
					_TitleTextBox.Text = _GetDefaultFilterName();
				} // if
			} // if
			else if (!m_OriginalFilterInfo.HasValue )//if
			{ // if
				if (!_HasSelectedLocationStrings && (_TitleTextBox.Text == _GetDefaultFilterName()))
				{
					_TitleTextBox.Text = String.Empty;
				} // if
			} // if
			// This runs last and overrides the Enabled states set above for the source controls
			// and the object-creation box.
			_UpdateSearchEnableSource();
		} // _UpdateVirtualContainerControls()

		private String _GetDefaultFilterName()
		{ // _GetDefaultFilterName()
			if (m_ContextContainerAttribute != null)
			{ // if
				String attributeDisplayName = m_ContextContainerAttribute.DisplayName;
				if (!String.IsNullOrEmpty(attributeDisplayName))
				{ // if
					return String.Format(Resource.ContainerFilterX, attributeDisplayName);
				} // if
			} // if
			return String.Empty;
		} // _GetDefaultFilterName()

		private void _SelectDataSourcesButton_Click(object sender, EventArgs e)
		{ // _SelectDataSourcesButton_Click(sender, e)
			Cursor.Current = Cursors.WaitCursor;
			using (var form = new SourceObjectSelectionForm { Session = Session, SelectedLocationStrings = m_SelectedLocationStrings })
			{ // using
				// A cancelled dialog leaves the selection and the Dirty state unchanged.
				if (form.ShowDialog() != DialogResult.OK) return;
				m_SelectedLocationStrings = form.SelectedLocationStrings;
				_VisualizeDataSources();
				_UpdateDataSourcesTextBoxState();
				_UpdateDirtyState();
			} // using
		} // _SelectDataSourcesButton_Click(sender, e)

		private Boolean _HasSelectedLocationStrings
		{ // _HasSelectedLocationStrings
			get
			{
				return m_SelectedLocationStrings != null && m_SelectedLocationStrings.Length > 0;
			}
		} // _HasSelectedLocationStrings

		private void _UpdateDataSourcesTextBoxState()
		{ // _UpdateDataSourcesTextBoxState()
			Boolean useVirtuality = UseVirtuality;
			Boolean hasSelectedLocationStrings = _HasSelectedLocationStrings;
			// Object creation is allowed only when explicit source objects are selected. When
			// called from _UpdateVirtualContainerControls, this is followed by
			// _UpdateSearchEnableSource.
			_EnableObjectCreationCheckBox.Enabled = _DataSourcesTextBox.Enabled = useVirtuality && hasSelectedLocationStrings;
			if (!hasSelectedLocationStrings)
				_VisualizeDataSources();
		} // _UpdateDataSourcesTextBoxState()

		private void _VisualizeDataSources()
		{ // _VisualizeDataSources()
			if (!_HasSelectedLocationStrings)
			{ // if
				if (UseVirtuality)
				{ // 
					_DataSourcesTextBox.Text = Resource.SelectObjects;
				} // if
				else
				{
					_DataSourcesTextBox.Text = String.Empty;
				} // if
				return;
			} // if
			// The text shows the selected objects. When nothing is selected, it shows a prompt or
			// an empty string depending on virtuality.
			_DataSourcesTextBox.Text = SourceObjectsVisualizer.Visualize(Session, m_SelectedLocationStrings);
		} // _VisualizeDataSources()

		private void _SetFilterPropertiesFromControls(ref FilterInfo filterInfo)
		{ // _SetFilterPropertiesFromControls(filterInfo)
			filterInfo.Name = _TitleTextBox.Text;
			filterInfo.EnableCreation = _EnableObjectCreationCheckBox.Checked;
			filterInfo.ContainerTag = m_ContextContainerAttribute.Tag;
			if (_WholeDatabaseSearchCheckBox.Checked)
			{ // if
				// Whole-database search is stored as an empty array and no selection as null.
				// CanSave and _CalculateDirtyState rely on this difference.
				filterInfo.Sources = new FilterSource[0];
			} // if
			else if (_HasSelectedLocationStrings)
			{ // if
				OID[] sourceOIDs = LocationStringUtility.GetOIDs(m_SelectedLocationStrings);
				filterInfo.SetFilterSources(sourceOIDs, _ProcessChildrenCheckBox.Checked);
			} // if
			else
			{
				filterInfo.Sources = null;
			} // else
			// The format is always Table. The body is null when no restriction is set.
			if ( !m_TableRestriction.HasValue )
			{ // if
				filterInfo.RestrictionContent.Format = RestrictionContent.RestrictionFormat.Table;
				filterInfo.RestrictionContent.Body = null;
				return;
			} // if
			filterInfo.RestrictionContent.Format = RestrictionContent.RestrictionFormat.Table;
			filterInfo.RestrictionContent.Body = (TableRestriction)m_TableRestriction;
		} // _SetFilterPropertiesFromControls(filterInfo)

		#region events handlers

		private void _VirtualContainerCheckBox_CheckedChanged(object sender, EventArgs e)
		{ // _VirtualContainerCheckBox_CheckedChanged(sender, e)
			_UpdateVirtualContainerControls();
			_UpdateDirtyState();
		} // _VirtualContainerCheckBox_CheckedChanged(sender, e)

		private void _TitleTextBox_TextChanged(object sender, EventArgs e)
		{ // _TitleTextBox_TextChanged(sender, e)
			_UpdateDirtyState();
		} // _TitleTextBox_TextChanged(sender, e)

		private void _ProcessChildrenCheckBox_CheckedChanged(object sender, EventArgs e)
		{ // _ProcessChildrenCheckBox_CheckedChanged(sender, e)
			_UpdateDirtyState();
		} // _ProcessChildrenCheckBox_CheckedChanged(sender, e)

		private void _EnableObjectCreationCheckBox_CheckedChanged(object sender, EventArgs e)
		{ // _EnableObjectCreationCheckBox_CheckedChanged(sender, e)
			_UpdateDirtyState();
		} // _EnableObjectCreationCheckBox_CheckedChanged(sender, e)

		#endregion

		/// <summary>
		/// Признак, что в процессе отмены изменений.
		/// </summary>
		private Boolean m_WholeDatabaseSearchCanceling = false;

		private void _WholeDatabaseSearchCheckBox_CheckedChanged(object sender, EventArgs e)
		{ // _WholeDatabaseSearchCheckBox_CheckedChanged(sender, e)
			// Reverting the check box below raises CheckedChanged again. This flag makes that
			// second call return at once, without asking listeners again or changing Dirty.
			if (m_WholeDatabaseSearchCanceling)
			{ // if
				m_WholeDatabaseSearchCanceling = false;
				return;
			} // if
			// Listeners can cancel a user change. The box is then set back to its previous state.
			if (!m_InLoad && WholeDatabaseSearchChanging != null)
			{ // if
				var args = new CancelEventArgs();
				WholeDatabaseSearchChanging(this, args);
				if (args.Cancel)
				{ // if
					m_WholeDatabaseSearchCanceling = true;
					_WholeDatabaseSearchCheckBox.Checked = !_WholeDatabaseSearchCheckBox.Checked;
					return;
				} // if
			} // if
			_UpdateSearchEnableSource();
			_UpdateDirtyState();
		} // _WholeDatabaseSearchCheckBox_CheckedChanged(sender, e)

		private void _UpdateSearchEnableSource()
		{ // _UpdateSearchEnableSource()
			CheckBox objectCreationEnableCheckBox = _EnableObjectCreationCheckBox;
			CheckBox processChildrenCheckBox = _ProcessChildrenCheckBox;
			Button selectDataSourceButton = _SelectDataSourcesButton;
			_DataSourcesTextBox.Enabled = _DataSourcesLabel.Enabled = !_WholeDatabaseSearchCheckBox.Checked && _VirtualContainerCheckBox.Checked;
			bool enable = !_WholeDatabaseSearchCheckBox.Checked && _VirtualContainerCheckBox.Checked;
			selectDataSourceButton.Enabled = enable;
			bool b = enable;
			processChildrenCheckBox.Enabled = b;
			objectCreationEnableCheckBox.Enabled = b;
			// Whole-database search clears and disables object creation. Unchecking it later does
			// not restore the previous creation flag.
			if (_WholeDatabaseSearchCheckBox.Checked)
			{ // if
				_EnableObjectCreationCheckBox.Checked = false;
				_EnableObjectCreationCheckBox.Enabled = false;
				return;
			} // if
			if (_VirtualContainerCheckBox.Checked)
			{ // if
				_EnableObjectCreationCheckBox.Enabled = true;
			} // if
		} // _UpdateSearchEnableSource()
		#endregion
	} // class VirtualFolderEditPanelControl
} // namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders
