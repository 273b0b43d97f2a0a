/*
 * Decides how one tooth work entered by the user is copied across its own jaw or both jaws,
 * through a chain of handlers in which each subclass supplies the rules for one category. A caller
 * asks the first handler through CanHandle and Handle. Each link either takes the work itself or
 * passes it to Next, so only the first matching link acts. HandleCoreTemplate combines the
 * subclass's material and reco-type checks, may ask the user through PromptUserSelection, queues
 * cloned works in teeth2SetInView, and then adds each queued work to the working copy.
 * AutoCompleteTemplate bundles the settings values for one category under a keyword.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SylaNex.DataAccess.Model.Treatment;
using System.Windows;
using System.Windows.Controls;
using DentalConfig;
using SylaNex.DataAccess.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.DAO;

namespace SylaNex.DentalObjects.Utils
{
    /// <summary>
    /// Groups one category's autocomplete settings: a regex, the on/off flag, and the
    /// incompatibility and antagonist lists for the 14 and 28 dialog variants. Each factory below
    /// copies the matching ApplicationSettingsDB properties under a fixed keyword.
    /// </summary>
    public record AutoCompleteTemplate(
        string Keyword,
        string RecoTypeAutoCompleteDialogRegex,
        bool IsActive,
        string AutoComplete14IncompatibleMaterials,
        string AutoComplete28IncompatibleMaterials,
        string AutoComplete14IncompatibleRecoTypes,
        string AutoComplete28IncompatibleRecoTypes,
        string ShowAutocompleteDialog14RecoTypesWithoutAntagonist)
    {
        public static AutoCompleteTemplate CreateForFullDentures(ApplicationSettingsDB settings) =>
            new AutoCompleteTemplate(
                "FullDenture",
                settings.DentureTypeAutocompleteDialogRegex,
                settings.FullDentureShowAutocompleteDialog,
                settings.FullDentureShowAutocompleteDialog14IncompatibleMaterials,
                settings.FullDentureShowAutocompleteDialog28IncompatibleMaterials,
                settings.FullDentureShowAutocompleteDialog14IncompatibleRecoTypes,
                settings.FullDentureShowAutocompleteDialog28IncompatibleRecoTypes,
                settings.FullDentureShowAutocompleteDialog14RecoTypesWithoutAntagonist
            );

        public static AutoCompleteTemplate CreateForAppliances(ApplicationSettingsDB settings) =>
            new AutoCompleteTemplate(
                "Appliances",
                settings.ApplianceAutocompleteDialogRegex,
                settings.AppliancesShowAutocompleteDialog,
                settings.ApplianceShowAutocompleteDialog14IncompatibleMaterials,
                settings.ApplianceShowAutocompleteDialog28IncompatibleMaterials,
                settings.ApplianceShowAutocompleteDialog14IncompatibleRecoTypes,
                settings.ApplianceShowAutocompleteDialog28IncompatibleRecoTypes,
                settings.ApplianceShowAutocompleteDialog14RecoTypesWithoutAntagonist
            );

        public static AutoCompleteTemplate CreateForBiteTemplates(ApplicationSettingsDB settings) =>
            new AutoCompleteTemplate(
                "BiteTemplate",
                settings.BiteTemplateAutocompleteDialogRegex,
                settings.BiteTemplateShowAutocompleteDialog,
                settings.BiteTemplateShowAutocompleteDialog14IncompatibleMaterials,
                settings.BiteTemplateShowAutocompleteDialog28IncompatibleMaterials,
                settings.BiteTemplateShowAutocompleteDialog14IncompatibleRecoTypes,
                settings.BiteTemplateShowAutocompleteDialog28IncompatibleRecoTypes,
                settings.BiteTemplateShowAutocompleteDialog14RecoTypesWithoutAntagonist
            );
    }

    public interface IAutoCompleteHandler
    {
        bool CanHandle(ToothWork tw);
        void Handle(IToothWorkContainer _workingCopy, ToothWork tw, List<ToothWork> teeth2SetInView, IWorkTypeDAO dao, Window parentWindow, Func<string, WorkDefinition, ToothWork> CreateToothWorkFromWorkDefinition);
    }

    public abstract class AutoCompleteHandler : IAutoCompleteHandler
    {
        /// <summary>
        /// Following link in the chain. When it is null the chain ends, so CanHandle reports false
        /// and Handle does nothing.
        /// </summary>
        public AutoCompleteHandler Next { get; set; }

        public bool CanHandle(ToothWork tw)
        {
            if (!CanHandleThis(tw))
            {
                return Next?.CanHandle(tw) ?? false;
            }
            return true;
        }

        protected abstract bool CanHandleThis(ToothWork tw);

        public void Handle(IToothWorkContainer _workingCopy, ToothWork tw, List<ToothWork> teeth2SetInView, IWorkTypeDAO dao, Window parentWindow, Func<string, WorkDefinition, ToothWork> CreateToothWorkFromWorkDefinition)
        {
            // Only the first link whose CanHandleThis accepts tw runs the template. Later links
            // never see the work, even if they would also accept it.
            if (CanHandleThis(tw))
            {
                HandleCoreTemplate(_workingCopy, tw, teeth2SetInView, dao, parentWindow, CreateToothWorkFromWorkDefinition);
                return;
            }
            
            Next?.Handle(_workingCopy, tw, teeth2SetInView, dao, parentWindow, CreateToothWorkFromWorkDefinition);
        }

        protected void HandleCoreTemplate(IToothWorkContainer _workingCopy, ToothWork tw, List<ToothWork> teeth2SetInView, IWorkTypeDAO dao, Window parentWindow, Func<string, WorkDefinition, ToothWork> CreateToothWorkFromWorkDefinition)
        {
            // Makes one clone of the template for each tooth id, skipping the template's own tooth
            // so it is not duplicated. A clone differs from the template only in ToothId. The
            // sequence is lazy, so the clones are created when AddRange enumerates it.
            var fTwSetter = new Func<IEnumerable<string>, ToothWork, IEnumerable<ToothWork>>((teeth, twTemplate) =>
                teeth
                    .Where(t => t != twTemplate.ToothId)
                    .Select(t => 
                    {
                        ToothWork newTw = twTemplate.Clone() as ToothWork;
                        newTw.ToothId = t;
                        return newTw;
                    })
            );

            // A tooth id starting with 1 or 2 counts as the upper jaw and anything else as the
            // lower jaw. ToothId must be non-empty, or this indexing throws.
            bool isUpper = tw.ToothId[0] == '1' || tw.ToothId[0] == '2';
            var uppers = solverenScanManager.ToothServices.GetTeethInJaw(solverenScanManager.Jaws.Upper, true);
            var lowers = solverenScanManager.ToothServices.GetTeethInJaw(solverenScanManager.Jaws.Lower, true);

            (int UpOnlyChoice, int DoNothingChoice) choices = (0, 1);

            // Each dialog variant is offered only when both the material and the reco type pass
            // the subclass check for that variant.
            bool isAutocompleteDialog14UserAvailableForMaterialAndRecotype = Is14UserAutoCompleteDialogAvailableForMaterial(tw.MaterialString) && Is14UserAutoCompleteDialogAvailableForRecoType(tw.WorkTypeString);
            bool isAutocompleteDialog28UserAvailableForMaterialAndRecotype = Is28UserAutoCompleteDialogAvailableForMaterial(tw.MaterialString) && Is28UserAutoCompleteDialogAvailableForRecoType(tw.WorkTypeString);

            // Copying across both jaws happens only while the working copy holds no tooth work
            // yet. Otherwise the work is at most spread over its own jaw.
            if (_workingCopy.ToothList.Count == 0)
            {
                int userSelection = -1;
                // If exactly one variant is available, its choice is made without asking: 28 alone
                // gives choice 0 and 14 alone gives choice 1. If both are available the user is
                // asked. If neither is, the selection stays -1 and tw is added by itself.
                if (isAutocompleteDialog28UserAvailableForMaterialAndRecotype ^ isAutocompleteDialog14UserAvailableForMaterialAndRecotype)
                {
                    userSelection = isAutocompleteDialog28UserAvailableForMaterialAndRecotype ? choices.UpOnlyChoice : choices.DoNothingChoice;
                }
                else if (isAutocompleteDialog28UserAvailableForMaterialAndRecotype && isAutocompleteDialog14UserAvailableForMaterialAndRecotype)
                {
                    userSelection = PromptUserSelection(parentWindow, isUpper);
                }

                if (userSelection > -1)
                {
                    ToothWork twAntagonist = null;
                    // The opposing jaw gets a "Healthy" work of the "Antagonist" work type. If
                    // either lookup fails, the user sees a message and no copies are queued.
                    var wtAntagonist = dao.GetItem("Antagonist");
                    if (wtAntagonist != null)
                    {
                        var wdHealthy = wtAntagonist.GetWorkDefinition("Healthy");
                        if (wdHealthy != null)
                        {
                            twAntagonist = CreateToothWorkFromWorkDefinition(wtAntagonist.ShortName, wdHealthy);
                        }
                        else
                        {
                            SolverenMessageBox.Show("antagonist wd not found");
                        }
                    }
                    else
                    {
                        SolverenMessageBox.Show("antagonist wt not found");
                    }

                    if (twAntagonist != null)
                    {
                        // Under choice 1 the antagonist is kept only for reco types the subclass
                        // accepts for it. When it is dropped, the opposite jaw stays empty.
                        if (!IsShowAutocompleteDialog14RecoTypesWithAntagonist(tw.WorkTypeString) && userSelection == choices.DoNothingChoice)
                            twAntagonist = null;

                        // Example: tw sits on tooth 14, which is upper. Choice 0 fills both jaws
                        // with tw. Choice 1 fills the upper teeth with tw and the lower teeth with
                        // the antagonist, or leaves the lower teeth empty when the antagonist was
                        // dropped.
                        ToothWork tw2Set4Uppers = (userSelection == choices.UpOnlyChoice || isUpper) ? tw : twAntagonist;
                        ToothWork tw2Set4Lowers = (userSelection == choices.UpOnlyChoice || !isUpper) ? tw : twAntagonist;

                        if (tw2Set4Uppers != null)
                            teeth2SetInView.AddRange(fTwSetter(uppers, tw2Set4Uppers));
                        if (tw2Set4Lowers != null)
                            teeth2SetInView.AddRange(fTwSetter(lowers, tw2Set4Lowers));
                    }
                }
                else
                    _workingCopy.AddToothWork(tw);
            }
            else if (isAutocompleteDialog14UserAvailableForMaterialAndRecotype)
            {
                // The working copy already has entries here. If the 14 variant is allowed, tw is
                // copied only to the other teeth of its own jaw, with no antagonist and no prompt.
                teeth2SetInView.AddRange(fTwSetter(isUpper ? uppers : lowers, tw));
            }

            // Runs on every path and also adds entries the caller passed in, except a tooth that
            // was already added above.
            teeth2SetInView.ForEach(tw2add =>
            {
                if (!_workingCopy.ContainsToothWork(tw2add.ToothId))
                {
                    _workingCopy.AddToothWork(tw2add);
                }
            });
        }

        /// <summary>
        /// These are subclass rules over the work's material and reco-type strings. The material
        /// and reco-type checks for each variant are ANDed together above.
        /// </summary>
        protected abstract bool Is14UserAutoCompleteDialogAvailableForMaterial(string material);
        protected abstract bool Is28UserAutoCompleteDialogAvailableForMaterial(string material);
        protected abstract bool Is14UserAutoCompleteDialogAvailableForRecoType(string recoType);
        protected abstract bool Is28UserAutoCompleteDialogAvailableForRecoType(string recoType);
        protected abstract bool IsShowAutocompleteDialog14RecoTypesWithAntagonist(string workType);
        /// <summary>
        /// Must return -1 to add tw alone, 0 to copy tw to both jaws, or 1 to copy it to its own
        /// jaw with an antagonist opposite. Any other non-negative value acts like 1, except that
        /// the antagonist is always kept.
        /// </summary>
        protected abstract int PromptUserSelection(Window parentWindow, bool isUpper);
    }
}
