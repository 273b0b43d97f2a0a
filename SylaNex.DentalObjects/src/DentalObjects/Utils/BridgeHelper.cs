using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model.Treatment;
using System;
using System.Collections.Generic;
using System.Linq;
using DentalConfig;
using SylaNex.DataAccess;
using System.Text.RegularExpressions;

namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// Chain handler driven by one AutoCompleteTemplate. Whether a tooth work is handled, and which
    /// 14- or 28-tooth dialogs are offered, all come from the template's patterns.
    /// </summary>
    public class SimpleAutoCompleteHandler : AutoCompleteHandler
    {
        protected AutoCompleteTemplate _template;

        public SimpleAutoCompleteHandler(AutoCompleteTemplate template)
        {
            _template = template;
        }

        protected override int PromptUserSelection(System.Windows.Window parentWindow, Boolean isUpper)
        {
            // The option order is fixed: both jaws first, then the jaw given by isUpper. All
            // dialog keys are built from the template keyword.
            return MultiMessageBox.Show(_template.Keyword + ".AutoSelect.Title", _template.Keyword + ".AutoSelect", parentWindow, new String[] { _template.Keyword + ".AutoSelect.BothJaws", _template.Keyword + ".AutoSelect." + (isUpper ? "Upper" : "Lower") + "Jaw"});
        }

        protected override Boolean CanHandleThis(ToothWork tw) {
            // An inactive template or an empty pattern means it never handles the work. This match
            // is case-sensitive, unlike IsNotMatchingRegex.
            return _template.IsActive && !String.IsNullOrEmpty(_template.RecoTypeAutoCompleteDialogRegex) && Regex.IsMatch(tw.WorkTypeString, _template.RecoTypeAutoCompleteDialogRegex);
        }

        protected override Boolean Is14UserAutoCompleteDialogAvailableForMaterial(String? material) 
        {
            return IsNotMatchingRegex(_template.AutoComplete14IncompatibleMaterials, material);
        }

        protected override Boolean Is28UserAutoCompleteDialogAvailableForMaterial(String? material)
        {
            return IsNotMatchingRegex(_template.AutoComplete28IncompatibleMaterials, material);
        }

        protected override Boolean Is28UserAutoCompleteDialogAvailableForRecoType(String? recoType)
        {
            return IsNotMatchingRegex(_template.AutoComplete28IncompatibleRecoTypes, recoType);
        }

        protected override Boolean Is14UserAutoCompleteDialogAvailableForRecoType(String? recoType) 
        {
            return IsNotMatchingRegex(_template.AutoComplete14IncompatibleRecoTypes, recoType);
        }

        protected override Boolean IsShowAutocompleteDialog14RecoTypesWithAntagonist(String? recoType)
        {
            // Returns true unless the work type matches the without-antagonist pattern.
            return IsNotMatchingRegex(_template.ShowAutocompleteDialog14RecoTypesWithoutAntagonist, recoType);
        }

        /// <summary>
        /// A null input or an empty pattern counts as available. Only a case-insensitive match
        /// returns false.
        /// </summary>
        protected static Boolean IsNotMatchingRegex(String regex, String? string2test)
        {
            if (string2test != null && !String.IsNullOrEmpty(regex) && Regex.IsMatch(string2test, regex, RegexOptions.IgnoreCase))
            {
                return false;
            }
            return true;
        }
    }
    public class ToothWorkSelectionHandler
    {
        /// <summary>
        /// Stores tw in the working copy and may change other teeth and bridges along with it. The
        /// returned list always starts with tw and holds every work that was set or touched. It can
        /// hold the same work more than once.
        /// </summary>
        public static List<ToothWork> HandleToothSelection(IToothWorkContainer _workingCopy, ToothWork tw, bool checkForBridges, IWorkTypeDAO dao, System.Windows.Window parentWindow, Func<string, WorkDefinition, ToothWork> CreateToothWorkFromWorkDefinition)
        {
            List<ToothWork> addedTW = new List<ToothWork>();
            addedTW.Add(tw);
            ToothBridge? bridge = null;

            SimpleAutoCompleteHandler fullDentureHandler = new SimpleAutoCompleteHandler(AutoCompleteTemplate.CreateForFullDentures(Config.ApplicationSettings));
            SimpleAutoCompleteHandler applianceHandler = new SimpleAutoCompleteHandler(AutoCompleteTemplate.CreateForAppliances(Config.ApplicationSettings));
            // Only fullDentureHandler is called below, so the appliance and bite template handlers
            // are reached only through Next, in this order.
            fullDentureHandler.Next = applianceHandler;
            SimpleAutoCompleteHandler biteTemplateHandler = new SimpleAutoCompleteHandler(AutoCompleteTemplate.CreateForBiteTemplates(Config.ApplicationSettings));
            applianceHandler.Next = biteTemplateHandler;

            // do we have already a work on this tooth?
            if (_workingCopy.ContainsToothWork(tw.ToothId))
            {
                string newMaterial = tw.MaterialString;
                string oldMaterial = _workingCopy.GetToothWork(tw.ToothId).MaterialString;
                string oldRecoType = _workingCopy.GetToothWork(tw.ToothId).WorkTypeString;
                // Used below: if the old material has NoBridgeConnectors and the new one does not,
                // similar work on other teeth is not marked old work.
                bool oldMaterialConnectorRule = _workingCopy.GetToothWork(tw.ToothId).Material != null && _workingCopy.GetToothWork(tw.ToothId).Material.NoBridgeConnectors;
                bool newMaterialConnectorRule = tw.Material != null && tw.Material.NoBridgeConnectors;

                Dictionary<string, WorkDefinition> otherToothWithSameOldMaterialOrAlreadySetMaterial = new Dictionary<string, WorkDefinition>();

                // Case-insensitive. The same material skips the dialog and only detects parameter
                // changes.
                bool showFullDialog = !newMaterial.Equals(oldMaterial, StringComparison.InvariantCultureIgnoreCase);
                bool keepBridge = false;
                bool isOldWorkCheckToolTipRequired = true;

                // Created before tw replaces the existing work on this tooth.
                FullJawRestoHelper fjrh = new FullJawRestoHelper(_workingCopy, tw);

                if (showFullDialog)
                {
                    // are we part of a bridge?
                    if (checkForBridges)
                    {
                        bridge = BridgeHelper.GetTeethInBridge(_workingCopy, tw.ToothId, false);
                    }

                    List<ToothBridge> bridgesToChange = new List<ToothBridge>();
                    // more bridge work except the actual bridge, because this is one of them
                    List<ToothBridge> bridgesWhereNewMaterialCanBeSetInTreatment = new List<ToothBridge>();
                    if (checkForBridges)
                    {
                        // are there other bridges?
                        foreach (ToothBridge b in BridgeHelper.GetBridgesInTreatment(_workingCopy, true))
                        {
                            // The tooth's own bridge is left out here; the
                            // "ChangeMaterialInBridge" option covers it.
                            if (bridge == null || bridge.BridgeId != b.BridgeId)
                            {
                                // are there bridges that are not the bridge of the actual tooth and have both the new and old material?
                                if (b.IsMaterialSupported(newMaterial) && b.IsMaterialSet(oldMaterial))
                                {
                                    bridgesWhereNewMaterialCanBeSetInTreatment.Add(b);
                                }
                            }
                        }
                    }

                    // other teeth with old work
                    foreach (ToothWork work in BridgeHelper.GetLooseTeeth(_workingCopy))
                    {
                        // Only loose teeth whose material string equals the old one exactly
                        // (case-sensitive). A tooth is skipped when its work type is unknown or
                        // has no definition for the new material.
                        if (work.ToothId != tw.ToothId && work.MaterialString == oldMaterial)
                        {
                            WorkType workType = dao.GetItem(work.WorkTypeString);
                            if (workType != null)
                            {
                                WorkDefinition wd = workType.GetWorkDefinition(newMaterial);
                                if (wd != null)
                                {
                                    otherToothWithSameOldMaterialOrAlreadySetMaterial.Add(work.ToothId, wd);
                                }
                            }
                        }
                    }

                    // in case that we are in a bridge, the new material can be set for a tooth but can also save it
                    int changeMaterialOnlyForActualToothOrInAddition = 1; // for actual tooth
                    // Bit flags, combined with OR below. A value above 1 means the bridge or
                    // similar-work option was chosen.
                    int changeMaterialInBridge = 2; // in bridge (if applicable); this will overwrite the normal tw
                    int changeMaterialForSimilarWork = 4; // also for similar work

                    List<string> dialogMessageStrings = new List<string>();
                    dialogMessageStrings.Add("ChangeMaterialForThisToothOnly");
                    // The bridge option is offered only when the bridge supports the new material
                    // and the old work type is not the missing-tooth type.
                    if (bridge != null && bridge.IsMaterialSupported(newMaterial) && oldRecoType != Config.ApplicationSettings.MissingToothId)
                    {
                        dialogMessageStrings.Add("ChangeMaterialInBridge");
                    }
                    if (otherToothWithSameOldMaterialOrAlreadySetMaterial.Count > 0 || bridgesWhereNewMaterialCanBeSetInTreatment.Count > 0)
                    {
                        dialogMessageStrings.Add("ChangeMaterialForRecosWithSameMaterial");
                    }

                    // do not show full dialog if only one option is possible
                    int dialogMaterialFlags = 0;
                    // With only one option no dialog is shown and the flags stay 0. Only this
                    // tooth then changes, as with flag 1.
                    if (dialogMessageStrings.Count > 1)
                    {   
                        // only allow changing material of teeth to accept that some old work will get lost
                        int idx = MultiMessageBox.Show("MaterialReplaceForPreparations", parentWindow, dialogMessageStrings);
                        
                        // idx indexes dialogMessageStrings, so the order the keys were added sets
                        // the button order.
                        switch (dialogMessageStrings[idx])
                        {
                            case "ChangeMaterialForThisToothOnly":
                                dialogMaterialFlags = changeMaterialOnlyForActualToothOrInAddition;
                                break;
                            case "ChangeMaterialInBridge":
                                dialogMaterialFlags = changeMaterialInBridge;
                                break;
                            case "ChangeMaterialForRecosWithSameMaterial":
                                dialogMaterialFlags = changeMaterialForSimilarWork;
                                // Choosing similar work also rewrites the tooth's own bridge when
                                // that bridge supports the new material.
                                if (bridge != null && bridge.IsMaterialSupported(newMaterial))
                                {
                                    dialogMaterialFlags |= changeMaterialInBridge;
                                }
                                break;
                        }
                    }

                    bool changeMaterialForTeethInBridge = (dialogMaterialFlags & changeMaterialInBridge).Equals(changeMaterialInBridge);
                    if (changeMaterialForTeethInBridge)
                    {
                        // Flag 2 is only ever set when bridge is non-null, so the null-forgiving
                        // operator holds.
                        bridgesToChange.Add(bridge!);
                    }

                    // user did not like the keep bridge, that's why we have to remove it and reset it to the new material
                    keepBridge = dialogMessageStrings.Contains("ChangeMaterialInBridge") && !changeMaterialForTeethInBridge;

                    if ((dialogMaterialFlags & changeMaterialForSimilarWork).Equals(changeMaterialForSimilarWork))
                    {
                        // change the material for unchanged (meaning old work) preparations on other teeth to the same material
                        foreach (string toothId in otherToothWithSameOldMaterialOrAlreadySetMaterial.Keys)
                        {
                            // create work for this tooth and replace the old one
                            ToothWork _tw = CreateToothWorkFromWorkDefinition(toothId, otherToothWithSameOldMaterialOrAlreadySetMaterial[toothId]);
                            // The working copy's entry for that tooth is replaced.
                            if (oldMaterialConnectorRule && !newMaterialConnectorRule)
                            {
                                _tw.IsOldWork = false;
                            }
                            else
                            {
                                _tw.IsOldWork = true;
                            }
                            _workingCopy.ReplaceToothWork(_tw);
                            addedTW.Add(_tw);
                        }

                        bridgesToChange.AddRange(bridgesWhereNewMaterialCanBeSetInTreatment);
                    }

                    // replace bridge work with the new work
                    foreach (ToothBridge b in bridgesToChange)
                    {
                        // A bridge tooth whose work type has no definition for the new material
                        // keeps its current work.
                        foreach (string toothId in b.ToothIdList)
                        {
                            WorkType workType = dao.GetItem(b.GetToothWork(toothId).WorkTypeString);
                            if (workType != null)
                            {
                                WorkDefinition wd = workType.GetWorkDefinition(newMaterial);
                                if (wd != null)
                                {
                                    ToothWork? _tw = null;
                                    // create bridge work for every tooth and replace tooth in working copy and bridge
                                    if (b.Equals(bridge) && tw.ToothId == toothId)
                                    {
                                        _tw = tw;
                                    }
                                    else
                                    {
                                        _tw = CreateToothWorkFromWorkDefinition(toothId, wd);
                                    }
                                    _tw.IsOldWork = true;
                                    b.ReplaceToothWork(_tw);
                                    addedTW.Add(_tw);

                                    b.ReplaceToothWork(_tw);
                                    _workingCopy.ReplaceToothWork(_tw);

                                }
                            }
                        }
                        // fill MesialConnector and DistalConnector
                        BridgeHelper.ProceedConnectorsInBridge(b);
                    }

                    if (bridge != null)
                    {
                        // if we do not have to change all preparations in the bridge, then replace the normal tw with the bridge tw
                        if (bridgesToChange == null || !bridgesToChange.Contains(bridge))
                        {
                            // The bridge was not rewritten, so tw goes into it alone. The
                            // connectors are redone because tw may be a missing-tooth work.
                            bridge.ReplaceToothWork(tw);
                            // need to adjust bridge parts, because of MissingTooth work
                            BridgeHelper.ProceedConnectorsInBridge(bridge);
                            addedTW.AddRange(bridge);
                        }
                    }

                    // we have to selected (set) the teeth, since if we propagate attribute/parameter changes this can involve more than just the actual tooth
                    if (dialogMaterialFlags > changeMaterialOnlyForActualToothOrInAddition)
                    {
                        fjrh.PropagateParametersToAllTeeth();
                    }
                }
                else
                {
                    // Same material: no material dialog. A bridge holding this tooth is kept and
                    // its other teeth are returned too.
                    fjrh.DetectChanges();

                    // if no dialog (tw.asBridge) is requested we need to find out if this tw (revised) is part of a bridge
                    if (BridgeHelper.IsToothInBridge(_workingCopy, tw.ToothId))
                    {
                        bridge = BridgeHelper.GetTeethInBridge(_workingCopy, tw.ToothId, false);
                        keepBridge = true;

                        // add all teeth except the one we have just changed as these need to be kept (and only to 'adjust' the already present instance of the tooth work)
                        addedTW.AddRange(bridge.Where(t => t.ToothId != tw.ToothId));
                    }
                }
                
                // tw always replaces the existing work, after any bridge and similar-work
                // handling.
                _workingCopy.ReplaceToothWork(tw);

                // The bridge option was offered but not taken, or the material did not change. tw
                // enters the existing bridge and all its works become old work.
                if (keepBridge)
                {
                    // add the distal/mesial connector flags like the old ones
                    bridge!.ReplaceToothWork(tw);
                    foreach(ToothWork _tw in bridge)
                    {
                        _tw.IsOldWork = true;
                    }
                    BridgeHelper.ProceedConnectorsInBridge(bridge);
                }
                // as a non-default target, we assume this work to be 'old work'
                tw.IsOldWork = isOldWorkCheckToolTipRequired;

                // After movinng tooth work / bridge, we need to change various props and we have to decide, if this refers to all teeth of the arch
                if (fjrh.HasParameterChanges)
                {
                    // Asked only when parameter changes were detected.
                    FullJawRestoHelper.ChangesTarget changesTarget = fjrh.PromptForChangesTarget(parentWindow);
                    fjrh.ApplyChangesToOtherTeeth(changesTarget);
                }
            }
            else
            {
                // check for possibility to automatically select two upper or lower jaw teeth if this will a full denture
                if (!_workingCopy.ContainsToothWorkInSameJaw(tw.ToothId) && fullDentureHandler.CanHandle(tw))
                {
                    // if one tooth of this jaw is already present -> there are already preparations on this jaw -> do not proceed
                    fullDentureHandler.Handle(_workingCopy, tw, addedTW, dao, parentWindow, CreateToothWorkFromWorkDefinition); // do not add tw to _workingcopy, since this is done in the dialog when the teeth are set
                }
                else
                {
                    _workingCopy.AddToothWork(tw);
                }
            }
            return addedTW;
        }

        /// <summary>
        /// Null material or an empty pattern counts as applicable. Only a case-insensitive match
        /// returns false.
        /// </summary>
        private static bool Is28UserFullDentureAutocompleteDialogApplicableForMaterial(string? material)
        {
            string regex = Config.ApplicationSettings.FullDentureShowAutocompleteDialog28IncompatibleMaterials;
            
            if (material != null && !String.IsNullOrEmpty(regex) && Regex.IsMatch(material, regex, RegexOptions.IgnoreCase))
            {
                return false;
            }
            return true;
        }
        private static bool Is14UserFullDentureAutocompleteDialogApplicableForMaterial(string? material)
        {
            string regex = Config.ApplicationSettings.FullDentureShowAutocompleteDialog14IncompatibleMaterials;

            if (material != null && !String.IsNullOrEmpty(regex) && Regex.IsMatch(material, regex, RegexOptions.IgnoreCase))
            {
                return false;
            }
            return true;
        }

        private static Boolean IsFullDentureShowAutocompleteDialog14RecoTypesWithAntagonist(String? recoType)
        {
            // Uses the without-antagonist pattern. A null type or empty pattern gives true.
            return IsUserFullDentureAutocompleteDialogApplicableForRecoType(recoType, Config.ApplicationSettings.FullDentureShowAutocompleteDialog14RecoTypesWithoutAntagonist);
        }

        private static Boolean IsUserFullDentureAutocompleteDialogApplicableForRecoType(String? recoType, String regex)
        {
            if (recoType != null && !String.IsNullOrEmpty(regex) && Regex.IsMatch(recoType, regex, RegexOptions.IgnoreCase))
            {
                return false;
            }
            return true;
        }
    }
}
