/*
 * Deploys the WorkStatistics schema and its settings object into the object store. DeploySchema
 * first checks licensing, then imports when the schema loader asks for it or when the settings
 * object or the operators group is absent. The import loads two XML resources embedded in the
 * executing assembly. It then creates the settings object through a data validator in two passes,
 * first with the activity timeout at creation and then with its display name.
 */
namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics
{
	using System;
	using System.Reflection;

	internal class Deployer
	{
		#region Private data members
		private Dravodor.JalmeZo.ApplicationServer.ISession	_Session;
		private const string		_SCHEMA_NAMESPACE = "Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.";
		#endregion

		#region Constructors
		public Deployer(Dravodor.JalmeZo.ApplicationServer.ISession session)
		{
			// Throws ArgumentNullException when no session is given.
			_Session = session ?? throw new System.ArgumentNullException("session");
		}
		#endregion

		#region Public methods
		public void DeploySchema(bool fromSchemaLoader)
		{
			// An unlicensed module returns before any check, so even a schema-loader request
			// deploys nothing.
			var licensing = new Dravodor.JalmeZo.ExternalModules.BusinessLogic.Licensing.WorkStatistics.Licensing(_Session);
			if (!licensing.Allowed)
				return;

			var om = this._Session.ObjectDataManager;

			var deploySchema = false;
			// GetExistance answers index-aligned with the OIDs passed in: [0] is the settings
			// object and [1] the operators group, and either one missing triggers a deployment.
			var existance = om.GetExistance(
				new[] { Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID,
						Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.OperatorsGroup.OID });

			if (!existance[0] || !existance[1])
				deploySchema = true;

			if (fromSchemaLoader || deploySchema)
				_DeploySchema();
		}
		#endregion

		#region Private methods
		private void _DeploySchema()
		{
			// The imports run in a fixed order, the group-read statistic object before the main
			// schema, and the settings object is written only after both.
			Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance.TraceInformation("WorkStatistics deploy schema...");

			// Resource names are looked up in the assembly that holds this code, so the XML files
			// must be embedded there.
			var assembly = Assembly.GetExecutingAssembly();
			var om = this._Session.ObjectDataManager;
			Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.SchemaVersionUpdater.ImportXMLData(om, assembly, "Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Object.GroupReadStatistic.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Object.GroupReadStatistic", false);
			Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.SchemaVersionUpdater.ImportXMLData(om, assembly, "Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Schema.xml", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Schema", true);

			this._DeployObjectSchema(om);

			Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources.Main.Instance.TraceInformation("WorkStatistics deploy schema done");
		}

		private void _DeployObjectSchema(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj)
		{
			using (var validator = obj.CreateDataValidator())
			{
				// first of all - we must set the category validation mode to val.DontValidate, 
				// in order to allow to set the needed attributes for the nonexistant settings object
				validator.CategoryValidationMode = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation.CategoryValidationMode.EqualityOrInheritance;

				// now - we could set necessary attributes without category information
				validator.PropertiesValidationMode = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation.PropertiesValidationMode.AtObjectCreation;

				// The first pass creates the settings object under the service dictionaries in the
				// object hierarchy, carrying the Controller's default activity timeout.
				validator.AddValidatableObjects(new[] { new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation.ObjectData(
															Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID,
															Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectHierarchy,
															Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID,
															Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Category.OID,
															new[] {	Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Controller.DefaultCheckUserActivityTimeout, Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Attributes.CheckUserActivityTimeout.Tag)}
													)
											});

				validator.Validate();

				// now - we could deploy other attributes without category information - the settings object already exists
				validator.PropertiesValidationMode = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation.PropertiesValidationMode.Always;

				validator.AddValidatableObjects(new[] { new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation.ObjectData(
															Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.ServiceDictionariesOID,
															Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectHierarchy,
															Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Object.OID,
															Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Settings.Category.OID,
															new[] {	Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources.StatisticsSettingsObjectName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName)}
													)
											});

				// The second Validate writes the display name onto the object that the first pass
				// created.
				validator.Validate();
			}
		}
		#endregion // Private methods
	}
}
