/*
 * Spreads parameter edits made on one tooth work to the other tooth works of the same work type in
 * a working copy. The constructor splits the comma-separated exclusion lists and finds the current
 * tooth's jaw. DetectChanges compares the current tooth work with its counterpart in the working
 * copy and stores the differing work and material parameters, minus excluded short names.
 * PromptForChangesTarget asks the user where the edits should go, and ApplyChangesToAllTeeth
 * pushes the stored changes; it changes nothing unless DetectChanges ran first.
 * PropagateParametersToAllTeeth instead replaces the whole parameter lists.
 */
using DentalConfig;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using solverenScanManager;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SylaNex.DentalObjects.Utils
{
    internal class FullDentureHelper
    {
        /// <summary>
        /// Result of PromptForChangesTarget, whose switch maps the adjusted choice index 0 to
        /// BothJaws, 1 to CurrentJaw and anything else to CurrentTooth.
        /// </summary>
        public enum ChangesTarget
        {
            BothJaws,
            CurrentJaw,
            CurrentTooth
        }

        private readonly IToothWorkContainer _workingCopy;
        private readonly ToothWork _currentToothWork;
        private readonly Jaws _currentJaw;

        /// <summary>
        /// Entries come from String.Split(',') without trimming, so short names must be listed with
        /// no spaces around the commas to match.
        /// </summary>
        private readonly string[] _excludedWorkTypeParameters;
        private readonly string[] _excludedMaterialParameters;

        /// <summary>
        /// Null until DetectChanges runs; afterwards each holds a materialized list of the filtered
        /// differences.
        /// </summary>
        private ICollection<AToothWorkParameter> _workParameterChanges;
        private ICollection<ValuedAbstractMaterialParameter> _materialParameterChanges;

        public FullDentureHelper(IToothWorkContainer workingCopy, ToothWork currentToothWork, string excludedWorkTypeParameters, string excludedMaterialParameters)
        {
            _workingCopy = workingCopy;
            _currentToothWork = currentToothWork;
            // A null list becomes an empty array, so the Contains filters below never see null.
            _excludedWorkTypeParameters = excludedWorkTypeParameters == null ? new string[] { } : excludedWorkTypeParameters.Split(',');
            _excludedMaterialParameters = excludedMaterialParameters == null ? new string[] { } : excludedMaterialParameters.Split(',');
            // Computed once and used both for the same-jaw filter and for choosing the
            // jaw-specific prompt texts.
            _currentJaw = ToothServices.GetJawForTooth(_currentToothWork.ToothId);
        }

        /// <summary>
        /// True only after DetectChanges has found at least one non-excluded difference of either
        /// kind.
        /// </summary>
        public bool HasParameterChanges => (_workParameterChanges != null && _workParameterChanges.Any()) || (_materialParameterChanges != null && _materialParameterChanges.Any());

        public void DetectChanges()
        {
            var source = _workingCopy.GetToothWork(_currentToothWork.ToothId);
            // ToList fixes the detected set now, so later edits to the tooth works do not change
            // what ApplyChangesToAllTeeth pushes.
            _workParameterChanges = _currentToothWork.GetWorkParameterChanges(source).Where(x => !_excludedWorkTypeParameters.Contains(x.ShortName)).ToList();
            _materialParameterChanges = _currentToothWork.GetMaterialParameterChanges(source).Where(x => !_excludedMaterialParameters.Contains(x.ShortName)).ToList();
        }

        public void PropagateParametersToAllTeeth()
        {
            foreach (ToothWork otherToothWork in _workingCopy.ToothList)
            {
                // Only teeth of the same work type are touched, the current tooth is skipped, and
                // there is no jaw filter here.
                if (otherToothWork.WorkTypeString != _currentToothWork.WorkTypeString || otherToothWork.ToothId == _currentToothWork.ToothId)
                {
                    continue;
                }

                // Clearing first means the other tooth ends with exactly the current tooth's
                // non-excluded parameters; its own excluded parameters are removed too, not kept.
                otherToothWork.Items.Clear();
                var currentParams = _currentToothWork.Items.Where(x => !_excludedWorkTypeParameters.Contains(x.ShortName));
                foreach (AToothWorkParameter param in currentParams)
                {
                    // Each tooth gets its own copies, so later edits to one tooth do not reach
                    // another through a shared parameter object.
                    otherToothWork.Items.Add(param.CreateCopy());
                }

                otherToothWork.MaterialParameterList.Clear();
                var currentMatParams = _currentToothWork.MaterialParameterList.Where(x => !_excludedMaterialParameters.Contains(x.ShortName));
                foreach (ValuedAbstractMaterialParameter matParam in currentMatParams)
                {
                    otherToothWork.MaterialParameterList.Add(matParam.CreateCopy());
                }
            }
        }

        public void ApplyChangesToAllTeeth(bool onTheSameJaw)
        {
            foreach (ToothWork otherToothWork in _workingCopy.ToothList)
            {
                if (otherToothWork.WorkTypeString != _currentToothWork.WorkTypeString || otherToothWork.ToothId == _currentToothWork.ToothId)
                {
                    continue;
                }

                // With onTheSameJaw false, teeth in both jaws receive the changes.
                if (onTheSameJaw && ToothServices.GetJawForTooth(otherToothWork.ToothId) != _currentJaw)
                {
                    continue;
                }

                if (_workParameterChanges != null)
                {
                    // Fresh copies are made per tooth so no two teeth receive the same parameter
                    // instances.
                    otherToothWork.ReplaceParameters(_workParameterChanges.Select(x => x.CreateCopy()));
                }

                if (_materialParameterChanges != null)
                {
                    // The stored material change collection is passed as is, without copying it
                    // here.
                    otherToothWork.ReplaceMaterialParameterValues(_materialParameterChanges);
                }
            }
        }

        public ChangesTarget PromptForChangesTarget(Window parentWindow)
        {
            var items = new List<MultiMessageBoxItemData>();
            // The both-jaws option is offered only if some tooth of the same work type lies in the
            // other jaw.
            if (_workingCopy.ToothList.Any(x => x.WorkTypeString == _currentToothWork.WorkTypeString && ToothServices.GetJawForTooth(x.ToothId) != _currentJaw))
            {
                items.Add(new MultiMessageBoxItemData(ConfigBase.Translation["FullDenture.ChangesTarget.BothJaws"], null, (ImageSource)ConfigBase.Icon["FullDenture.AutoSelect.BothJaws.Icon"]));
            }
            // Translation and icon keys are built from the jaw value's name, so each jaw needs its
            // own "FullDenture.ChangesTarget.{jaw}Jaw" text and matching icon entry.
            items.Add(new MultiMessageBoxItemData(ConfigBase.Translation[string.Format("FullDenture.ChangesTarget.{0}Jaw", _currentJaw)], null, (ImageSource)ConfigBase.Icon[string.Format("FullDenture.AutoSelect.{0}Jaw.Icon", _currentJaw)]));
            items.Add(new MultiMessageBoxItemData(ConfigBase.Translation["FullDenture.ChangesTarget.CurrentTooth"], null, (ImageSource)ConfigBase.Icon["FullDenture.AutoSelect.CurrentTooth.Icon"]));

            var selectedItem = MultiMessageBox.Show("FullDenture.ChangesTarget.Title", "FullDenture.ChangesTarget.Description", parentWindow, items);
            // Without the both-jaws option the list has two entries, so indices shift by one:
            // picking the jaw option (0) becomes 1, giving CurrentJaw, and picking the tooth
            // option (1) becomes 2, giving CurrentTooth.
            if (items.Count == 2)
            {
                selectedItem++;
            }

            switch (selectedItem)
            {
                case 0:
                    return ChangesTarget.BothJaws;
                case 1:
                    return ChangesTarget.CurrentJaw;
            }

            // Any index other than 0 or 1 falls back to changing only the current tooth.
            return ChangesTarget.CurrentTooth;
        }
    }
}
