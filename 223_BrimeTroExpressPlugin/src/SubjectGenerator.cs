/*
 * Builds a mail subject for a message by formatting the document's registration number,
 * registration date and annotation into a resource template, then cutting the result to a fixed
 * maximum length.
 */
#region

using System;
using System.Runtime.InteropServices;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;

#endregion

namespace BrimeTro.Express.Plugin {
    [ComVisible(false)]
    internal class SubjectGenerator {
        #region Constants

        /// <summary>
        /// This is the upper bound on subject length in characters; longer subjects are truncated,
        /// not rejected.
        /// </summary>
        private const int _MAX_SUBJECT_LENGTH = 400;

        #endregion

        #region Public methods

        /// <summary>
        ///     Создание темы сообщения
        /// </summary>
        /// <param name="msg">Документ</param>
        /// <returns>Тема сообщения</returns>
        public static string CreateSubjectForMail(Header msg) {
            RegNumber regNumber = msg.Document.RegNumber;
            string num = regNumber.Value;
            DateTime date = regNumber.regdate;
            string unknownName = msg.Document.annotation;
            string subject = string.Format(Resource.SubjectForDocumentMail, num, date, unknownName);
            if (subject.Length > _MAX_SUBJECT_LENGTH) {
                // This is plain truncation: a 450-character subject keeps its first 400
                // characters, so the annotation can be cut mid-word.
                subject = subject.Substring(0, _MAX_SUBJECT_LENGTH);
            }
            return subject;
        }

        #endregion
    }
}
