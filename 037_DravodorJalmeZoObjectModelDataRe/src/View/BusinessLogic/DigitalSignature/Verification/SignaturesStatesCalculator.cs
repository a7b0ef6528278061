using System;
using System.Collections.Generic;
using System.Drawing;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification
{
	/// <summary>
	/// Keeps the latest check state and its description per signature; a signature not yet
	/// checked reports None. Verifier locks the instance around SetState.
	/// </summary>
	public class SignaturesStatesCalculator : ISignatureStateCalculator
	{
		private readonly Dictionary<DS.OID, KeyValuePair<SignatureState, string>> _States =
			new Dictionary<DS.OID, KeyValuePair<SignatureState, string>>(OIDConverter.EqualityComparer.Instance);

		public void SetState(DS.OID objId, SignatureState state, String descriptionText)
		{
			_States[objId] = new KeyValuePair<SignatureState, string>(state, descriptionText);
		}

		public SignatureState GetState(DS.OID objId, out string descriptionText)
		{
			KeyValuePair<SignatureState, string> entry;
			if (_States.TryGetValue(objId, out entry))
			{
				descriptionText = entry.Value;
				return entry.Key;
			}
			descriptionText = string.Empty;
			return SignatureState.None;
		}

		public Image GetStateImage(SignatureState state)
		{
			switch (state)
			{
				case SignatureState.Valid:
					return Resource.ImageValid;
				case SignatureState.Invalid:
					return Resource.ImageInvalid;
				case SignatureState.CheckProcessing:
					return Resource.ImageChecking;
				default:
					return Resource.ImageUnknown;
			}
		}
	}
}
