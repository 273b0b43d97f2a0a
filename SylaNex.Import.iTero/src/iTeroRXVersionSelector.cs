/*
 * Picks one RX file name from a list of candidates according to a configured preferred RX type. It
 * finds the first name matching the procedure pattern and the first matching the case-type
 * pattern. It returns the preferred kind when present, otherwise the other kind, and null when
 * neither matches.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using SylaNex.Import.Common;

namespace SylaNex.Import.iTero
{
    /// <summary>
    /// Picks the correct RX file from multiple options
    /// </summary>
    public class iTeroRXVersionSelector
    {
        /// <summary>
        /// Both wildcard helpers are required because GetRXFileToUse calls them on every candidate;
        /// a null helper fails here instead of later during selection.
        /// </summary>
        public iTeroRXVersionSelector(ScanImport01RXType preferredRXType, WildcardTemplateExpanderHelper procedureRXHelper, WildcardTemplateExpanderHelper caseTypeRXHelper)
        {
            if(procedureRXHelper == null)
            {
                throw new ArgumentNullException(nameof(procedureRXHelper));
            }
            if(caseTypeRXHelper == null)
            {
                throw new ArgumentNullException(nameof(caseTypeRXHelper));
            }

            _preferredRXType = preferredRXType;
            _procedureRXHelper = procedureRXHelper;
            _caseTypeRXHelper = caseTypeRXHelper;
        }

        /// <summary>
        /// Prfers the detected RX type and falls back on another RX type if the preferred type cannot be detected
        /// </summary>
        public string GetRXFileToUse(IEnumerable<string> filesToPickFrom)
        {
            // A null list yields null, which the converter helper reports as having no usable RX
            // file.
            if(filesToPickFrom == null) return null;

            // Each search takes the first match in enumeration order and scans the sequence
            // separately, so a lazy sequence is enumerated twice.
            string procedureRxFile = filesToPickFrom.FirstOrDefault(f => _procedureRXHelper.IsFileMatching(f));
            string caseTypeRxFile = filesToPickFrom.FirstOrDefault(f => _caseTypeRXHelper.IsFileMatching(f));

            switch (_preferredRXType)
            {
                // With CaseType preferred and only a procedure match, the procedure name is
                // returned; with no match at all, null is returned.
                case ScanImport01RXType.CaseType:
                    if(caseTypeRxFile != null)
                    {
                        return caseTypeRxFile;
                    }
                    else
                    {
                        return procedureRxFile;
                    }

                case ScanImport01RXType.Procedure:
                    if (procedureRxFile != null)
                    {
                        return procedureRxFile;
                    }
                    else
                    {
                        return caseTypeRxFile;
                    }
            }

            // Only reached for an enum value that neither case above handles.
            throw new NotSupportedException($"Unknown value {_preferredRXType} for {nameof(ScanImport01RXType)}");
        }

        private WildcardTemplateExpanderHelper _procedureRXHelper;
        private WildcardTemplateExpanderHelper _caseTypeRXHelper;
        private ScanImport01RXType _preferredRXType;
    }
}
