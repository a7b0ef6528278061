/*
 * Serializable data types for schema definitions: each SchemaInfo lists its XML files, each with a
 * load mode and priority, plus the ids of schemas it depends on.
 */
using System;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin
{
	[Serializable]
	public enum LoadMode
	{
		CategoryXmlDeployer,
		ObjectXmlDeployer
	}

	[Serializable]
	public struct SchemaFileDescription
	{
		public string FileName;
		public LoadMode LoadMode;
		public int Priority;
	}

	[Serializable]
	public struct SchemaInfo
	{
		public string DisplayName;
		public SchemaFileDescription[] XmlFiles;
		public string[] DependenceSchemaIds;
		public string Id;
	}
}
