// Replacement for the EDI provider's exchange service: one package the service keeps after /ptn/send, addressed to the
// recipient's EDRPOU (and department, when one is given), until the recipient acknowledges it with /ptn/rcvdocok.
using System;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;

namespace EdiExchangeService
{
	public sealed class Package
	{
		/// <summary>The service's unique name of the package (the FileName of the answers).</summary>
		public string FileName;
		/// <summary>The service's version counter when the package was taken in.</summary>
		public long DocVer;
		public DateTime Received;
		public string Edrpou;
		public string Name;
		public string Dept;
		public string RcvEdrpou;
		public string RcvDept;
		/// <summary>The signed XML body (Base64 of the single pack: the body with its signatures).</summary>
		public string MedocBody;
		public File ImageBody;
		public File[] AttachmentBody;
		/// <summary>The XML body taken out of the signed pack.</summary>
		public byte[] Xml;
		/// <summary>Set once the recipient acknowledged the package (/ptn/rcvdocok): the receipt's name and version.</summary>
		public string AnsFileName;
		public long? AnsDocVer;
	}
}
