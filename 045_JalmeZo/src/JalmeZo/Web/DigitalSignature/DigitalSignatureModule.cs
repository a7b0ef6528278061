using System;
using System.Collections.Generic;
using JalmeZo.Web.DigitalSignature.Models.DigitalSignature;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Notify.Models.NotifyObject;

namespace JalmeZo.Web.DigitalSignature
{
	/// <summary>
	/// The module class of this assembly (the part holds none; PreApplicationInit loads an assembly only through its
	/// first IModule type). Written after the other modules (EDIModule, ObjectContainerModule): it registers this
	/// assembly's form infos and its notify object type.
	/// </summary>
	public class DigitalSignatureModule : BaseModule
	{
		public override string Title
		{
			get { return "DigitalSignatureModule"; }
		}

		public override Version Version => new Version(1, 0, 0, 0);

		public override void RegisterFormInfos(IList<Type> registeredFormInfos)
		{
			registeredFormInfos.Add(typeof(DigitalSignatureButtonActionFormInfo));
			registeredFormInfos.Add(typeof(MobileDigitalSignatureButtonActionFormInfo));
			registeredFormInfos.Add(typeof(CheckDigitalSignatureButtonActionFormInfo));
			registeredFormInfos.Add(typeof(DigitalSignatureDialogFormInfo));
			registeredFormInfos.Add(typeof(DigitalSignaturePartialContainerInfo));
			base.RegisterFormInfos(registeredFormInfos);
		}

		public override void RegisterAdditionalContent(IList<string> contentLists)
		{
			// The images that this assembly's buttons and partial container show from Content/Temp.
			_AddToList(contentLists, "Content.Images.DigitalSign.png");
			_AddToList(contentLists, "Content.Images.CheckDigitalSignature.png");
			_AddToList(contentLists, "Content.Images.lock_extract.png");
			// The signature vendor's browser library, which signDialogManager loads when it signs.
			_AddToList(contentLists, "Content.lib.eu.euscp.js");
			base.RegisterAdditionalContent(contentLists);
		}

		public override void InitializeModule()
		{
			// One notify object per watched document: it reports the checked signatures of that document only.
			NotifyObjectBuilder.AddNotiyfObjectType(DigitalSignatureContainerNotifyObject.Name, typeof(DigitalSignatureContainerNotifyObject), false);
			base.InitializeModule();
		}
	}
}
