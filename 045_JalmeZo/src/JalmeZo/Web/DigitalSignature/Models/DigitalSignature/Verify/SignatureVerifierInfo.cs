/*
 * Holds the check result for one signature OID and maps its state to an image file name and a
 * description. SignatureVerifier's background job writes State and Description, and its getters
 * read them.
 */
using System;

using Dravodor.JalmeZo.DigitalSignature;


namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature.Verify
{
    internal class SignatureVerifierInfo
    {
        /// <summary>
        /// ObjectOID is fixed here, and State starts at the enum's default value.
        /// </summary>
        public SignatureVerifierInfo(DS.OID objectOID)
        {
            ObjectOID = objectOID;
        }


        /// <summary>
        /// Идентификатор ЭЦП.
        /// </summary>
        public DS.OID ObjectOID { get;private set; }


        /// <summary>
        /// Статус ЭЦП.
        /// </summary>
        public SignatureState State { get; set; }
        

        /// <summary>
        /// Имя файла картинки.
        /// </summary>
        public string ImegeState
        {
            get
            {
                // None and any value outside the named cases map to Unknown.png, the same name
                // SignatureVerifier returns when no entry exists.
                switch (State)
                {
                    case SignatureState.Valid: 
                        return "Valid.png";
                    case SignatureState.Invalid:
                        return "Invalid.png";
                    case SignatureState.CheckProcessing:
                        return "Checking.png";
                    case SignatureState.None:
                    default:
                        return "Unknown.png";
                }
            }
        }


        /// <summary>
        /// Описание статуса ЭЦП.
        /// </summary>
        public string Description
        {
            get
            {
                // A stored non-blank text, such as the exception message set on failure, wins over
                // the state text; null, empty or whitespace falls back to the resource for State.
                if (!String.IsNullOrWhiteSpace(_Description))
                {
                    return _Description;
                }

                switch (State)
                {
                    case SignatureState.Valid:
                        return Resource.SignatureValid;
                    case SignatureState.Invalid:
                        return Resource.SignatureInvalid;
                    case SignatureState.CheckProcessing:
                        return Resource.SignatureChecking;
                    case SignatureState.None:
                    default:
                        return Resource.SignatureNotChecked;
                }
            }
            set { _Description = value; }
        }
        private string _Description;



    }
}
