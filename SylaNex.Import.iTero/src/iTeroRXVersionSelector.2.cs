/*
 * Picks one RX file name from a list of candidates. It finds the first name matching the procedure
 * pattern and the first matching the case-type pattern. It returns the one of the configured
 * preferred type, falling back to the other.
 */
using SylaNex.Import.Common;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.Import.iTero
{
    public class iTeroRXVersionSelector
    {
        private WildcardTemplateExpanderHelper _procedureRXHelper;
        private WildcardTemplateExpanderHelper _caseTypeRXHelper;
        /// <summary>
        /// Decides which match wins when names of both kinds are present.
        /// </summary>
        private ScanImport01RXType _preferredRXType;

        public iTeroRXVersionSelector(ScanImport01RXType preferredRXType, WildcardTemplateExpanderHelper procedureRXHelper,
            WildcardTemplateExpanderHelper caseTypeRXHelper)
        {
            if (procedureRXHelper == null)
            {
                throw new ArgumentNullException(nameof(procedureRXHelper));

            }

            if (caseTypeRXHelper == null)
            {
                throw new ArgumentNullException(nameof(caseTypeRXHelper));
            }

            _preferredRXType = preferredRXType;

            _procedureRXHelper = procedureRXHelper;
            _caseTypeRXHelper = caseTypeRXHelper;
        }

        /// <summary>
        /// Returns null for a null list or when nothing matches. With entries "a" (case-type match)
        /// and "b" (procedure match), a ProcedureAndCaseType preference returns "b" and
        /// CaseTypeOnly returns "a".
        /// </summary>
        public string GetRXFileToUse(IEnumerable<string> filesToPickFrom)
        {
            if (filesToPickFrom == null) return null;

            // The sequence is enumerated twice, once per pattern, taking the first match in
            // enumeration order each time.
            var procedureRXName = filesToPickFrom.FirstOrDefault(f => _procedureRXHelper.IsFileMatching(f));
            var caseTypeRXName = filesToPickFrom.FirstOrDefault(f => _caseTypeRXHelper.IsFileMatching(f));

            switch (_preferredRXType)
            {
                case ScanImport01RXType.CaseTypeOnly:
                    return caseTypeRXName ?? procedureRXName;
                case ScanImport01RXType.ProcedureAndCaseType:
                    return procedureRXName ?? caseTypeRXName;
            }

            // Reached only for enum values other than the two handled cases.
            throw new NotSupportedException($"Unknown value {_preferredRXType} for {nameof(ScanImport01RXType)}");
        }
    }
}
