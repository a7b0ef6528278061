using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
	/// @stable
	public interface IRegistrationManager: IDisposable
	{
        /// <summary>
        /// The method is used to retrieve the registration information including 
        /// the generated sequential number and the registration date taking into
        /// consideration the rules established for the monitored container using
        /// the optionally locked numerator object belonging to it, provided there
        /// is one with the specified category OID.
        /// <note type="implement">
        /// If <paramref name="lockNumerator"/> is true, it is necessary to release the lock
        /// using <see cref="IRegistrationManager.UnlockNumerator"/> after the registration
        /// has been done. If the <see cref="IRegistrationManager.RegisterDocuments(DS.OID[],RegistrationInfo[])"/> or
        /// <see cref="IRegistrationManager.RegisterDocuments(DS.OID[])"/> method has been
        /// used, the lock will be released inside.
        /// </note>
        /// </summary>
        /// <param name="categoryOID">The category OID used to identify the monitored container to
        /// which the registration rules are applied.</param>
        /// <param name="lockNumerator">If true, it is necessary to release the lock
        /// using <see cref="IRegistrationManager.UnlockNumerator"/> after the registration
        /// has been done. If the <see cref="IRegistrationManager.RegisterDocuments(DS.OID[],RegistrationInfo[])"/> or
        /// <see cref="IRegistrationManager.RegisterDocuments(DS.OID[])"/> method has been
        /// used, the lock will be released inside.</param>
        /// <returns>Returns the generated sequential number.</returns>
        /// @stable
        Int32 GetNewRegistrationInfo(DS.OID categoryOID, bool lockNumerator);

        /// <summary>
        /// Releases the lock from the numerator object belonging to the monitored container.
        /// </summary>
        /// <param name="categoryOID">The category OID used to identify the monitored container to
        /// which the numerator object belongs.</param>
        /// <param name="incrementNumerator">Indicates whether it is necessary to increment the numerator object values.</param>
        /// @stable
        void UnlockNumerator(DS.OID categoryOID, bool incrementNumerator);

        /// <summary>
        /// The method is used to save the information on the date and time of the documents
        /// entry in register and the register number.
        /// </summary>
        /// <param name="docOIDs">An array of OIDs, document OIDs.</param>
        /// <param name="regInfos">An array of objects of the type <see cref="RegistrationInfo"/>, the registration information.</param>
        /// @stable
        void RegisterDocuments(DS.OID[] docOIDs, RegistrationInfo[] regInfos);

        /// <summary>
        /// The method is used to automatically generate the documents registration number and date
        /// taking into consideration the rules established for the monitored container using
        /// the optionally locked numerator object belonging to it, provided there
        /// is one with the specified category OID, and save the information on
        /// the date and time of the documents entry in register and the register number.
        /// </summary>
        /// <param name="docOIDs">An array of OIDs, document OIDs.</param>
        /// <returns>Returns an array of the auto-generated registration information for
        /// the specified documents.</returns>
        /// @stable
        RegistrationInfo[] RegisterDocuments(params DS.OID[] docOIDs);

        /// <summary>
        /// Retrieves the registration information in the optionally specified fields
        /// for the specified documents.
        /// </summary>
        /// <param name="docOIDs">An array of OIDs, document OIDs.</param>
        /// <param name="fields">An array of flags indicating for which documents it is
        /// required to retrieve the registration information.</param>
        /// <returns>Returns an array of the registration information for the specified documents.</returns>
        /// @stable
        RegistrationInfo[] GetDocumentRegistrationInfo(DS.OID[] docOIDs, RegistrationInfoFields[] fields);

        /// <summary>
        /// The method is used to change and save the information on the date and time of the documents
        /// entry in register and the register number.
        /// </summary>
        /// <param name="docOIDs">An array of OIDs, document OIDs.</param>
        /// <param name="regInfos">An array of objects of the type
        /// <see cref="RegistrationInfo"/>, the registration information.</param>
        /// @stable
        void ChangeDocumentRegistration(DS.OID[] docOIDs, RegistrationInfo[] regInfos);

        /// <summary>
        /// Retrieves the OIDs of the documents with the specified registration number within the specified
        /// monitored container.
        /// </summary>
        /// <param name="categoryOID">The category OID used to identify the monitored container to
        /// which the registration rules are applied.</param>
        /// <param name="regNumber">The registration number of the documents to be retrieved.</param>
        /// <param name="regDate">The registration date.</param>
        /// <returns>Retrieves the OIDs of the documents with the specified registration number.</returns>
        /// @stable
        DS.OID[] GetRegisteredDocuments(DS.OID categoryOID, String regNumber, DateTime regDate);

        /// <summary>
        /// The method to check availability of the registration number of the documents in
        /// the monitored container within the specified folder.
        /// </summary>
        /// <param name="categoryOID">The category OID used to identify the monitored container to
        /// which the associated numerator object belongs.</param>
        /// <param name="folderOID">The folder OID within which the specified registration number
        /// should be checked and the documents having it should be retrieved.</param>
        /// <param name="regNumber">The registration number to be checked.</param>
        /// <param name="regDate">The registration date.</param>
        /// <returns>Retrieves the OIDs of the documents with the specified registration number.</returns>
        /// @stable
        DS.OID[] CheckRegNumberInSpecifiedFolder(DS.OID categoryOID, DS.OID folderOID, String regNumber, DateTime regDate);

        /// <summary>
        /// The method is used to retrieve the registration information including 
        /// the generated sequential number and the registration date taking into
        /// consideration the rules established for the monitored container and the optionally locked
        /// numerator object belonging to it, provided there is one with the specified category OID.
        /// <note type="implement">
        /// If <paramref name="lockNumerator"/> is true, it is necessary to release the lock
        /// using <see cref="IRegistrationManager.UnlockNumerator"/> after the registration
        /// has been done.
        /// </note>
        /// </summary>
        /// <param name="categoryOID">The category OID used to identify the monitored container to
        /// which the registration rules are applied.</param>
        /// <param name="documentOID">The document OID to get information about the document type.</param>
        /// <param name="lockNumerator">If true, it is necessary to release the lock
        /// using <see cref="IRegistrationManager.UnlockNumerator"/> after the registration
        /// has been done.</param>
        /// <param name="formattedRegNumber">Retrieves the formatted registration number.</param>
        /// <returns>Returns the generated sequential number.</returns>
        /// @stable
        Int32 GetNewRegistrationInfoEx(DS.OID categoryOID, DS.OID documentOID, bool lockNumerator, out String formattedRegNumber);

        /// <summary>
        /// Creates a default script object with the specified name.
        /// </summary>
        /// <param name="nameScript">The name of the script object.</param>
        /// <returns>Returns the OID of the created default script.</returns>
        /// <exception cref="Dravodor.JalmeZo.ApplicationServer.Interfaces.ApplicationServerException">The <c>errcUserAlreadyExists</c>
        /// exception is thrown if a script with the specified name already exists.
        /// Check the error code <see cref="Dravodor.JalmeZo.ApplicationServer.Interfaces.ApplicationServerException.ErrorCode"/>
        /// <example>
        /// catch (Dravodor.JalmeZo.ApplicationServer.Interfaces.ApplicationServerException asEx)
        /// {
        ///     MessageBox.Show(this, String.Format("Database error code: 0x{0:X8}", asEx.ErrorCode), "Database error");
        ///     switch ((ERROR_CODE)asEx.ErrorCode)
        ///     {
        ///     case ERROR_CODE.errcUserAlreadyExists:
        ///         {
        ///             MessageBox.Show(this, "The script with this name already exists.", "Error");
        ///             break;
        ///         }
        ///     }
        /// }
        /// </example>
        /// </exception>
        /// @stable
        DS.OID CreateDefaultScript(String nameScript);
	}
}
