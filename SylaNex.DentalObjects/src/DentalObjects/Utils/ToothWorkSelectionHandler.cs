/*
 * Applies a tooth work the user picked to a working copy of a treatment and returns every tooth
 * work it created or changed. An existing tooth whose material changes can offer to carry the new
 * material over to its bridge, to other bridges and to loose teeth with the same old material; a
 * dialog selects the scope. Connectors are recomputed for every bridge that was touched.
 * Full-denture work types can also have parameter changes spread to other teeth. A tooth placed in
 * a jaw that has no work yet, with a work type matching the denture regex, can be cloned across
 * that jaw or both jaws, with an antagonist in the opposite jaw. The static predicates compare
 * materials and work types against regex exclusion lists from the settings.
 */
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.DataAccess.Model.Treatment;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

using solverenScanManager;
using DentalConfig;

namespace SylaNex.DentalObjects.Utils
{
    public class ToothWorkSelectionHandler
    {
        /// <summary>
        /// CreateToothWorkFromWorkDefinition builds a fresh work for a tooth id and definition. The
        /// returned list always starts with tw; tw can appear again when it is rewritten as part of
        /// its own bridge.
        /// </summary>
        public static List<ToothWork> HandleToothSelection(IToothWorkContainer _workingCopy, ToothWork tw, bool checkForBridges, IWorkTypeDAO dao, Window parentWindow, Func<String, WorkDefinition, ToothWork> CreateToothWorkFromWorkDefinition)
        {
            List<ToothWork> updatedTeeth = new List<ToothWork>();
            updatedTeeth.Add(tw);
            ToothBridge twBridge = null;
            if (_workingCopy.ContainsToothWork(tw.ToothId))
            {

                String newMaterial = tw.MaterialString;
                // The work stored in the working copy is the old state. tw carries the new
                // selection.
                String oldMaterial = _workingCopy.GetToothWork(tw.ToothId).MaterialString;
                String oldWorkType = _workingCopy.GetToothWork(tw.ToothId).WorkTypeString;
                // Both flags read NoBridgeConnectors from the materials; together they decide
                // IsOldWork for the loose teeth that get the new material.
                bool oldWorkWasNoBridgeConnectorWork = _workingCopy.GetToothWork(tw.ToothId).Material != null && _workingCopy.GetToothWork(tw.ToothId).Material.NoBridgeConnectors;
                bool currentWorkIsNoBridgeConnectorWork = tw.Material != null && tw.Material.NoBridgeConnectors;
                Dictionary<string, WorkDefinition> looseTeethToReplaceMaterial = new Dictionary<string, WorkDefinition>();
                // material has changed
                bool materialChanged = !newMaterial.Equals(oldMaterial, StringComparison.InvariantCultureIgnoreCase);
                bool bridgeToProceed = false;
                bool oldWork = true;
                // Created ahead of any ReplaceToothWork call on the working copy; later it
                // receives DetectChanges or PropagateParametersToAllTeeth and is asked
                // HasParameterChanges.
                FullDentureHelper fdHelper = new FullDentureHelper(_workingCopy, tw,
                    Config.ApplicationSettings.FullDentureToothWorkIgnoreChangesInThisWorkTypeParametersWhenApplyChangesToOther,
                    Config.ApplicationSettings.FullDentureToothWorkIgnoreChangesInThisMaterialParametersWhenApplyChangesToOther);

                // check for current bridge
                if (materialChanged)
                {
                    if (checkForBridges)
                    {
                        // The bridge holding this tooth, or null; it stays null when bridge checks
                        // are off.
                        twBridge = BridgeHelper.GetTeethInBridge(_workingCopy, tw.ToothId, false);
                    }
                    List<ToothBridge> bridgesToChange = new List<ToothBridge>();
                    List<ToothBridge> relatedBridges = new List<ToothBridge>();
                    if (checkForBridges)
                    {
                        foreach (ToothBridge tb in BridgeHelper.GetBridgesInTreatment(_workingCopy, true))
                        {
                            // The tooth's own bridge is left out here, because it is handled by
                            // the separate "ChangeMaterialInBridge" option.
                            if (twBridge == null || twBridge.BridgeId != tb.BridgeId)
                            {
                                // A bridge qualifies only if it already uses the old material and
                                // also supports the new one.
                                if (tb.IsMaterialSupported(newMaterial) && tb.IsMaterialSet(oldMaterial))
                                {
                                    relatedBridges.Add(tb);
                                }
                            }
                        }
                    }
                    foreach (ToothWork looseTooth in BridgeHelper.GetLooseTeeth(_workingCopy))
                    {
                        if (looseTooth.ToothId != tw.ToothId)
                        {
                            // Uses exact, case-sensitive equality, unlike the case-insensitive
                            // change test above. A tooth qualifies only if its work type has a
                            // definition for the new material.
                            if (looseTooth.MaterialString == oldMaterial)
                            {
                                WorkType workType = dao.GetItem(looseTooth.WorkTypeString);
                                if (workType != null)
                                {
                                    WorkDefinition wd = workType.GetWorkDefinition(newMaterial);
                                    if (wd != null)
                                    {
                                        // Keyed by tooth id; Add throws if the same id comes up
                                        // twice.
                                        looseTeethToReplaceMaterial.Add(looseTooth.ToothId, wd);
                                    }
                                }
                            }
                        }
                    }
                    const int BRIDGE_CURRENT_TOOTH_ONLY = 1;
                    const int BRIDGE_CURRENT_BRIDGE_ONLY = 2;
                    const int BRIDGE_ALL_LOOSE_AND_RELATED_ONLY = 4;
                    // Stays 0 when no dialog is shown. That acts like BRIDGE_CURRENT_TOOTH_ONLY,
                    // because later code only tests bits or compares with 1.
                    int replaceMaterialFlags = 0;
                    List<String> listOfPossibleReplaceMaterialActions = new List<string>();
                    listOfPossibleReplaceMaterialActions.Add("ChangeMaterialForThisToothOnly");
                    // Offered only when the tooth sits in a bridge that supports the new material
                    // and its old work type is not the configured missing-tooth id.
                    if (twBridge != null && twBridge.IsMaterialSupported(newMaterial) && oldWorkType != Config.ApplicationSettings.MissingToothId)
                    {
                        listOfPossibleReplaceMaterialActions.Add("ChangeMaterialInBridge");
                    }
                    if (looseTeethToReplaceMaterial.Count != 0 || relatedBridges.Count != 0)
                    {
                        listOfPossibleReplaceMaterialActions.Add("ChangeMaterialForRecosWithSameMaterial");
                    }
                    // With only the this-tooth option there is nothing to ask, so no dialog
                    // appears.
                    if (listOfPossibleReplaceMaterialActions.Count > 1)
                    {
                        // The returned index points into the option list, so the chosen key is
                        // read back from that list.
                        int selectedIndex = MultiMessageBox.Show("MaterialReplaceForPreparations", parentWindow, listOfPossibleReplaceMaterialActions);
                        String selMsg = listOfPossibleReplaceMaterialActions[selectedIndex];
                        switch (selMsg)
                        {
                            case "ChangeMaterialForThisToothOnly":
                                replaceMaterialFlags = BRIDGE_CURRENT_TOOTH_ONLY;
                                break;
                            case "ChangeMaterialInBridge":
                                replaceMaterialFlags = BRIDGE_CURRENT_BRIDGE_ONLY;
                                break;
                            case "ChangeMaterialForRecosWithSameMaterial":
                                replaceMaterialFlags = BRIDGE_ALL_LOOSE_AND_RELATED_ONLY;
                                // For example, picking the third option while in a supporting
                                // bridge gives 4 | 2 = 6: loose teeth, related bridges and the own
                                // bridge all change.
                                if (twBridge != null && twBridge.IsMaterialSupported(newMaterial))
                                {
                                    replaceMaterialFlags |= BRIDGE_CURRENT_BRIDGE_ONLY;
                                }
                                break;
                        }
                    }
                    bool replaceMaterialForBridge = ((replaceMaterialFlags & BRIDGE_CURRENT_BRIDGE_ONLY) == BRIDGE_CURRENT_BRIDGE_ONLY);
                    if (replaceMaterialForBridge)
                    {
                        bridgesToChange.Add(twBridge);
                    }
                    // True when the bridge option was offered but not chosen; then the bridge
                    // keeps its other works, and only tw goes in with connectors recomputed.
                    bridgeToProceed = listOfPossibleReplaceMaterialActions.Contains("ChangeMaterialInBridge") && !replaceMaterialForBridge;
                    if ((replaceMaterialFlags & BRIDGE_ALL_LOOSE_AND_RELATED_ONLY) == BRIDGE_ALL_LOOSE_AND_RELATED_ONLY)
                    {
                        foreach (String t in looseTeethToReplaceMaterial.Keys)
                        {
                            ToothWork tww = CreateToothWorkFromWorkDefinition(t, looseTeethToReplaceMaterial[t]);
                            // Replaced loose teeth count as new work only when moving from a
                            // material without bridge connectors to one with them; in every other
                            // case they are marked old.
                            if (oldWorkWasNoBridgeConnectorWork && !currentWorkIsNoBridgeConnectorWork)
                            {
                                tww.IsOldWork = false;
                            }
                            else
                            {
                                tww.IsOldWork = true;
                            }
                            _workingCopy.ReplaceToothWork(tww);
                            updatedTeeth.Add(tww);
                        }
                        bridgesToChange.AddRange(relatedBridges);
                    }
                    // Each tooth whose work type has a definition for the new material is
                    // rewritten; the others keep their work. The bridge is written to both the
                    // bridge and the working copy, and its connectors are recomputed afterwards.
                    foreach (ToothBridge bridge in bridgesToChange)
                    {
                        foreach (String toothId in bridge.ToothIdList)
                        {
                            WorkType wt = dao.GetItem(bridge.GetToothWork(toothId).WorkTypeString);
                            if (wt != null)
                            {
                                WorkDefinition wd = wt.GetWorkDefinition(newMaterial);
                                if (wd != null)
                                {
                                    ToothWork tWork = null;

                                    // In the tooth's own bridge, the user's tw is reused for its
                                    // tooth so that its selection is kept; other teeth get fresh
                                    // works.
                                    if (bridge.Equals(twBridge) && tw.ToothId == toothId)
                                    {
                                        tWork = tw;
                                    }
                                    else
                                    {
                                        tWork = CreateToothWorkFromWorkDefinition(toothId, wd);
                                    }
                                    tWork.IsOldWork = true;
                                    bridge.ReplaceToothWork(tWork);
                                    updatedTeeth.Add(tWork);
                                    bridge.ReplaceToothWork(tWork);
                                    _workingCopy.ReplaceToothWork(tWork);
                                }
                            }
                        }
                        BridgeHelper.ProceedConnectorsInBridge(bridge);
                    }
                    // If the own bridge was not rewritten, tw still replaces its member,
                    // connectors are recomputed, and the whole bridge is reported as updated.
                    if (twBridge != null)
                    {
                        if ((bridgesToChange == null) || !bridgesToChange.Contains(twBridge))
                        {
                            twBridge.ReplaceToothWork(tw);
                            BridgeHelper.ProceedConnectorsInBridge(twBridge);
                            updatedTeeth.AddRange(twBridge);
                        }
                    }
                    // Greater than 1 means a bridge or bulk option was chosen (2, 4 or 6); only
                    // then is a full-denture prosthetic tooth propagated to all teeth.
                    if (replaceMaterialFlags > BRIDGE_CURRENT_TOOTH_ONLY)
                    {
                        if (Config.ApplicationSettings.FullDentureToothWorkDetectChanges && tw.WorkTypeString == "ProstheticTooth")
                        {
                            fdHelper.PropagateParametersToAllTeeth();
                        }
                    }
                }
                else
                {
                    // Same material: full-denture tracking only looks for parameter changes on the
                    // prosthetic tooth.
                    if (Config.ApplicationSettings.FullDentureToothWorkDetectChanges && tw.WorkTypeString == "ProstheticTooth")
                    {
                        fdHelper.DetectChanges();
                    }

                    if (BridgeHelper.IsToothInBridge(_workingCopy, tw.ToothId))
                    {
                        // The other bridge members are reported too, because their connectors are
                        // recomputed below.
                        twBridge = BridgeHelper.GetTeethInBridge(_workingCopy, tw.ToothId, false);
                        bridgeToProceed = true;
                        updatedTeeth.AddRange(twBridge.Where(t => t.ToothId != tw.ToothId));
                    }
                }
                _workingCopy.ReplaceToothWork(tw);

                // twBridge is non-null here: the bridge option needs it, and the
                // unchanged-material branch sets it together with the flag.
                if (bridgeToProceed)
                {
                    twBridge.ReplaceToothWork(tw);
                    foreach (ToothWork tWork in twBridge)
                    {
                        tWork.IsOldWork = true;
                    }

                    BridgeHelper.ProceedConnectorsInBridge(twBridge);
                }

                // oldWork is true on this path, so tw ends flagged as old work.
                tw.IsOldWork = oldWork;

                if (fdHelper.HasParameterChanges)
                {
                    // CurrentTooth leaves the other teeth alone; CurrentJaw limits propagation to
                    // the jaw, and any other target applies it to all teeth.
                    FullDentureHelper.ChangesTarget changesTarget = fdHelper.PromptForChangesTarget(parentWindow);
                    if (changesTarget != FullDentureHelper.ChangesTarget.CurrentTooth)
                    {
                        fdHelper.ApplyChangesToAllTeeth(changesTarget == FullDentureHelper.ChangesTarget.CurrentJaw);
                    }
                }
            }
            else if (!_workingCopy.ContainsToothWorkInSameJaw(tw.ToothId) && Config.ApplicationSettings.FullDentureShowAutocompleteDialog
                     && !string.IsNullOrEmpty(Config.ApplicationSettings.DentureTypeAutocompleteDialogRegex) && Regex.IsMatch(tw.WorkTypeString, Config.ApplicationSettings.DentureTypeAutocompleteDialogRegex))
            {
                // Reached only when tw's jaw has no work yet, autocomplete is on and the work type
                // matches the configured denture regex. The lambda clones the template onto every
                // listed tooth except the template's own, setting each clone's ToothId.
                Func<IEnumerable<string>, ToothWork, IEnumerable<ToothWork>> GetFullDentureToothWorks = (IEnumerable<string> teeth, ToothWork twTemplate) =>
                    {
                        var cloneTemplateToOtherJaw = teeth
                            .Where(t => t != twTemplate.ToothId)
                            .Select(t =>
                            {
                                ToothWork el = twTemplate.Clone() as ToothWork;
                                el.ToothId = t;
                                return el;
                            });
                        return cloneTemplateToOtherJaw;
                    };
                // Tooth ids follow FDI numbering, where quadrants 1 and 2 are upper; e.g. "14" is
                // upper and "36" is lower. The id must be non-empty.
                bool twInUpperJaw = (tw.ToothId[0] == '1' || tw.ToothId[0] == '2');
                var upperTeeth = ToothServices.GetTeethInJaw(Jaws.Maxilla, true);
                var lowerTeeth = ToothServices.GetTeethInJaw(Jaws.Mandibula, true);
                (int Upper, int Lower) autoSelectDialogSelectionState = (0, 1);
                // The tuple holds dialog button indices: 0 stands for both jaws and 1 for tw's jaw
                // only. Either material check returns false when the material matches that
                // setting's exclusion regex.
                bool is14UserFDAutocompleteDialogApplicableForMaterial = Is14UserFullDentureAutocompleteDialogApplicableForMaterial(tw.MaterialString);
                bool is28UserFDAutocompleteDialogApplicableForMaterial = Is28UserFullDentureAutocompleteDialogApplicableForMaterial(tw.MaterialString);
                if (_workingCopy.ToothList.Count == 0) // recommend both jaws initially
                {
                    var selectedButton = -1;
                    // If exactly one check passes, the choice is made without a dialog: only the
                    // 28 check gives 0 (both jaws), only the 14 check gives 1. Both ask the user;
                    // neither leaves -1.
                    if (is28UserFDAutocompleteDialogApplicableForMaterial ^ is14UserFDAutocompleteDialogApplicableForMaterial)
                    {
                        selectedButton = is28UserFDAutocompleteDialogApplicableForMaterial ? autoSelectDialogSelectionState.Item1 : autoSelectDialogSelectionState.Item2;
                    }
                    else if (is28UserFDAutocompleteDialogApplicableForMaterial && is14UserFDAutocompleteDialogApplicableForMaterial)
                    {
                        selectedButton = MultiMessageBox.Show("FullDenture.AutoSelect.Title", "FullDenture.AutoSelect", parentWindow,
                            new string[] { "FullDenture.AutoSelect.BothJaws", $"FullDenture.AutoSelect.{(twInUpperJaw ? "Upper" : "Lower")}Jaw" });
                    }
                    if (selectedButton > -1) // option was valid for any of both
                    {
                        ToothWork antagonist = null;
                        // The antagonist is built from the "Antagonist" work type with its
                        // "Healthy" definition. If either is missing, a message is shown and no
                        // clones are made, so only tw gets added below.
                        var antagonistWorktype = dao.GetItem("Antagonist");
                        if (antagonistWorktype is not null)
                        {
                            var antagonistWorkDef = antagonistWorktype.GetWorkDefinition("Healthy");
                            if (antagonistWorkDef is not null)
                            {
                                // The first argument is only provisional, since every clone
                                // overwrites ToothId.
                                antagonist = CreateToothWorkFromWorkDefinition(antagonistWorktype.ShortName, antagonistWorkDef);
                            }
                            else SolverenMessageBox.Show("antagonist wd not found");
                        }
                        else SolverenMessageBox.Show("antagonist wt not found");
                        if (antagonist != null)
                        {
                            // When the user chose tw's jaw only and the work type matches the
                            // without-antagonist list, the opposite jaw stays empty.
                            if (!IsFullDentureShowAutocompleteDialog14RecoTypesWithAntagonist(tw.WorkTypeString) && selectedButton == autoSelectDialogSelectionState.Lower)
                            {
                                antagonist = null;
                            }
                            // Button 0 fills both jaws with tw. Button 1 with tw in the upper jaw
                            // puts tw above and the antagonist below. With tw in the lower jaw it
                            // is the reverse; a null antagonist leaves that jaw out.
                            var successorMaxilla = (selectedButton == autoSelectDialogSelectionState.Upper || twInUpperJaw) ? tw : antagonist;
                            var successorMandibula = (selectedButton == autoSelectDialogSelectionState.Upper || !twInUpperJaw) ? tw : antagonist;
                            if (successorMaxilla != null)
                            {
                                updatedTeeth.AddRange(GetFullDentureToothWorks(upperTeeth, successorMaxilla));
                            }
                            if (successorMandibula != null)
                            {
                                updatedTeeth.AddRange(GetFullDentureToothWorks(lowerTeeth, successorMandibula));
                            }
                        }
                    }
                    else
                    {
                        _workingCopy.AddToothWork(tw);
                    }
                }
                else if (is14UserFDAutocompleteDialogApplicableForMaterial)
                {
                    // Other work already exists but not in this jaw, so the 14-tooth autocomplete
                    // fills only tw's own jaw.
                    updatedTeeth.AddRange(GetFullDentureToothWorks(twInUpperJaw ? upperTeeth : lowerTeeth, tw));
                }
                else
                {
                    _workingCopy.AddToothWork(tw);
                }

                // Adds tw itself too, since it heads the list, unless it was already added above,
                // plus every clone. The clone sequences run here, when the list was filled.
                updatedTeeth.ForEach(tw2add =>
                {
                    // Ids already in the working copy are skipped, so a tw added just above is not
                    // added twice.
                    if (!_workingCopy.ContainsToothWork(tw2add.ToothId))
                    {
                        _workingCopy.AddToothWork(tw2add);
                    }
                });
            }
            else
            {
                _workingCopy.AddToothWork(tw);
            }

            return updatedTeeth;
        }

        /// <summary>
        /// Returns false only when the material is non-null, the 28 exclusion setting is non-empty,
        /// and the material matches it ignoring case; otherwise true.
        /// </summary>
        static bool Is28UserFullDentureAutocompleteDialogApplicableForMaterial(String material)
        {
            string nonApplicableMaterials = Config.ApplicationSettings.FullDentureShowAutocompleteDialog28IncompatibleMaterials;
            if (material is not null && !string.IsNullOrEmpty(nonApplicableMaterials) && Regex.IsMatch(material,
                nonApplicableMaterials, RegexOptions.IgnoreCase))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Same test as the 28 variant, against the 14 exclusion setting.
        /// </summary>
        static bool Is14UserFullDentureAutocompleteDialogApplicableForMaterial(String material)
        {
            string nonApplicableMaterials = Config.ApplicationSettings.FullDentureShowAutocompleteDialog14IncompatibleMaterials;
            if (material is not null && !string.IsNullOrEmpty(nonApplicableMaterials) && Regex.IsMatch(material,
                nonApplicableMaterials, RegexOptions.IgnoreCase))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Passes the without-antagonist setting, so it returns false when the work type matches
        /// that list and true otherwise.
        /// </summary>
        static bool IsFullDentureShowAutocompleteDialog14RecoTypesWithAntagonist(string recoType) =>
            IsUserFullDentureAutocompleteDialogApplicableForRecoType(recoType, Config.ApplicationSettings.FullDentureShowAutocompleteDialog14RecoTypesWithoutAntagonist);
        /// <summary>
        /// A null work type or an empty regex always yields true; only a case-insensitive match
        /// yields false.
        /// </summary>
        static bool IsUserFullDentureAutocompleteDialogApplicableForRecoType(string recoType, string regex)
        {
            if (recoType is not null && !string.IsNullOrEmpty(regex) && Regex.IsMatch(recoType,
                regex, RegexOptions.IgnoreCase))
            {
                return false;
            }

            return true;
        }
    }
}
