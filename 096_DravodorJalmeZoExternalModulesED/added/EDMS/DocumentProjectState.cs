// No part defined this namespace's DocumentProjectState; written from its callers (001 DocumentProjectStateHelper,
// 112 DocumentProjectForm/DocumentProjectExt/DocumentRegistrationContainerForm, 152 web EDMS models), which test it bit by bit.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS
{
	/// <summary>
	/// State of a document with respect to its project (draft) stage, as the EDMS module reports it.
	/// </summary>
	[Flags]
	public enum DocumentProjectState
	{
		/// <summary>The document is not a project.</summary>
		NotInProject = 0,
		/// <summary>The document is being created as a project.</summary>
		CreatingProject = 0x1,
		/// <summary>The project was created by the current user.</summary>
		ProjectIsCreatedByMe = 0x2,
		/// <summary>The project has been sent along a route.</summary>
		SendHasRoute = 0x4,
		/// <summary>The project is registered.</summary>
		Registered = 0x8,
		/// <summary>The project is completed.</summary>
		Completed = 0x10
	}
}
