/*
 * Reads the iTero watch settings and publishes the resulting pattern helpers: a process-wide
 * default, two keyed helpers and an RX version selector, all registered in SimpleIoc for other
 * code to resolve. Calling Initialize again replaces what an earlier call registered.
 */
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using SylaNex.Import.Common;
using SylaNex.Import.iTero;

namespace SylaNex.ScanImport01.Plugin
{
    /// <summary>
    /// Start of the iTero import: builds the RX file patterns from the settings, sets the default
    /// pattern helper and registers the per-kind helpers and the RX version selector in SimpleIoc.
    /// </summary>
    public static class ScanImport01Plugin
    {
        public const string CASE_TYPE_GROUP = "CaseTypeRX";

        public static void Initialize()
        {
            var settings = Config.ApplicationSettings;
            string template = settings.ScanImport01WatchFilterTemplate;

            // A blank template leaves no default helper at all, while the keyed helpers below are
            // still built, with an empty template.
            WildcardTemplateExpanderHelper.Default = string.IsNullOrWhiteSpace(template)
                ? null
                : new WildcardTemplateExpanderHelper(template, settings.ScanImport01WatchFilterTemplateSubstitute);

            var procedureRXHelper = new WildcardTemplateExpanderHelper(template ?? "", settings.ScanImport01WatchFilterTemplateSubstituteProcedureRX);
            var caseTypeValues = settings.ScanImport01WatchFilterTemplateGroups.TryGetValue(CASE_TYPE_GROUP, out var values) ? values : new System.Collections.Generic.List<string>();
            // Each case-type value becomes a group/value pair: values A and B give
            // "CaseTypeRX|A|CaseTypeRX|B". With no such group the substitute string is empty.
            var caseTypeRXHelper = new WildcardTemplateExpanderHelper(template ?? "", string.Join("|", caseTypeValues.Select(v => CASE_TYPE_GROUP + "|" + v)));
            var preferredRXType = settings.ScanImport01PreferredRXType;

            var ioc = SimpleIoc.Default;
            // Unregistered first, so that a repeated Initialize puts the new helpers in under the
            // same keys.
            ioc.Unregister<WildcardTemplateExpanderHelper>(WildcardTemplateExpanderHelper.KEY_PROCEDURE_RX_ONLY);
            ioc.Unregister<WildcardTemplateExpanderHelper>(WildcardTemplateExpanderHelper.KEY_CASE_TYPE_ONLY);
            // The factories return the captured instances, and the selector receives the same two,
            // so every user shares them.
            ioc.Register(() => procedureRXHelper, WildcardTemplateExpanderHelper.KEY_PROCEDURE_RX_ONLY);
            ioc.Register(() => caseTypeRXHelper, WildcardTemplateExpanderHelper.KEY_CASE_TYPE_ONLY);
            if (ioc.IsRegistered<iTeroRXVersionSelector>())
                ioc.Unregister<iTeroRXVersionSelector>();
            // The selector is created when first resolved, from the values read above.
            ioc.Register(() => new iTeroRXVersionSelector(preferredRXType, procedureRXHelper, caseTypeRXHelper));
        }
    }
}
