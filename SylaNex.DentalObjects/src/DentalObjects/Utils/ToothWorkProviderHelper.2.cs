/*
 * Answers three questions about tooth work on a treatment. A settings-driven check reports whether
 * the treatment's antagonist type differs from the enforced intraoral-scanner type. A staged
 * comparison detects tooth work changes between an original treatment and its working copy. Two
 * lookups fetch the work on the mesial or distal neighbour of a tooth from any tooth work
 * provider.
 */
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;

namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// Provides helpfull functions for toothworkproviders
    /// </summary>
    public static class ToothWorkProviderHelper
    {
        /// <summary>
        /// Returns true only when enforcement is switched on and the treatment has a textual
        /// parameter under the configured antagonist name whose value differs from the enforced
        /// type. A missing parameter, or one of another type (where the as-cast gives null), yields
        /// false.
        /// </summary>
        public static bool AntagonistNeedsToBeChangedOnSave(Treatment treatment)
        {
            bool antagonistNeedsToBeChanged = false;
            if (Config.ApplicationSettings.IsIntraoralScannerAntagonistTypeEnforced)
            {
                ValuedTextualTreatmentParameter antagonistType = treatment.GetTreatmentParam(Config.ApplicationSettings.AntagonistTypeString) as ValuedTextualTreatmentParameter;
                if (antagonistType != null)
                {
                    antagonistNeedsToBeChanged = (antagonistType.ValueString != Config.ApplicationSettings.EnforcedIntraoralScannerAntagonistType);
                }
            }
            return antagonistNeedsToBeChanged;
        }

        /// <summary>
        /// The cheap checks run first: a different tooth count, then a tooth id in the copy that is
        /// absent from the original. Only when both lists hold the same teeth does the loop compare
        /// each pair with IsSameToothWork, stopping at the first difference.
        /// </summary>
        public static bool AnyToothWorkChanges(Treatment original, Treatment workingCopy)
        {
            if (workingCopy.ToothList.Count != original.ToothList.Count)
            {
                return true; // Tooth count was changed
            }

            bool allTeethFound = true;
            foreach (ToothWork tw in workingCopy.ToothList)
            {
                if (!original.ContainsToothWork(tw.ToothId))
                {
                    allTeethFound = false;
                    break;
                }
            }

            if (!allTeethFound)
            {
                return true; // Not all teeth found, we must have changed a tooth
            }

            // Check in detail
            foreach (ToothWork tw in workingCopy.ToothList)
            {
                // Reaching this loop means every tooth id in the copy is also in the original, so
                // each lookup has a counterpart to compare against.
                if (!tw.IsSameToothWork(original.GetToothWork(tw.ToothId)))
                {
                    return true; // Found a change in tooth work tooth
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the mesial of the tooth at toothId
        /// </summary>
        /// <param name="toothWorkContainer"></param>
        /// <param name="toothId"></param>
        /// <returns></returns>
        public static ToothWork GetMesialToothWork(IToothWorkProvider toothWorkContainer, string toothId)
        {
            // A null neighbour id from ArchHelper skips the container lookup, and null is
            // returned.
            string mesialToothId = ArchHelper.GetMesialToothIdForTooth(toothId);
            ToothWork mesialToothWork = null;
            if (mesialToothId != null)
            {
                mesialToothWork = toothWorkContainer.GetToothWork(mesialToothId);
            }
            return mesialToothWork;
        }

        /// <summary>
        /// Gets the distal of the tooth at toothId
        /// </summary>
        /// <param name="toothWorkContainer"></param>
        /// <param name="toothId"></param>
        /// <returns></returns>
        public static ToothWork GetDistalToothWork(IToothWorkProvider toothWorkContainer, string toothId)
        {
            // As for the mesial case, a null id returns null without querying the container.
            string distalToothId = ArchHelper.GetDistalToothIdForTooth(toothId);
            ToothWork distalToothWork = null;
            if (distalToothId != null)
            {
                distalToothWork = toothWorkContainer.GetToothWork(distalToothId);
            }
            return distalToothWork;
        }

    }
}
