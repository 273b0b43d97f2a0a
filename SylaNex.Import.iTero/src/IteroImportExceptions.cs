/*
 * Exceptions that the iTero import raises for a case it cannot take: a practice that is not
 * unique, a material that is not unique, or a case that already exists. Each carries the
 * identifiers in read-only properties rather than in its message text.
 */
using System;
using DentalConfig;

namespace SylaNex.Import.iTero
{
    public class IteroImportNonUniquePracticeException : Exception
    {
        public string PracticeName { get; private set; }
        public string ImportedId { get; private set; }
        public string CaseId { get; private set; }

        /// <summary>
        /// Sets only the properties. The base Exception gets no message, so Message holds the
        /// framework default.
        /// </summary>
        public IteroImportNonUniquePracticeException(string caseId, string practiceName, string importedId)
        {
            CaseId = caseId;
            PracticeName = practiceName;
            ImportedId = importedId;
        }
    }

    public class IteroImportNonUniqueMaterialException : Exception
    {
        public string CaseId { get; private set; }

        public IteroImportNonUniqueMaterialException(string caseId)
        {
            CaseId = caseId;
        }
    }

    public class IteroImportCaseExistsException : iTeroException
    {
        public string CaseId { get; private set; }
        public string ImportedOrderId { get; private set; }

        /// <summary>
        /// Passes an empty message to iTeroException, so the ids can only be read through the
        /// properties.
        /// </summary>
        public IteroImportCaseExistsException(string caseId, string importedOrderId) : base("")
        {
            CaseId = caseId;
            ImportedOrderId = importedOrderId;
        }
    }
}
