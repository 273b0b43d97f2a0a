/*
 * Detects parameter edits on one tooth work of a full-jaw work type and copies them to other teeth
 * with the same work type string. The constructor picks the first template whose regex matches the
 * work type; if none matches, or the match has change detection disabled, _currentWorkTypeRecord
 * stays null and every method does nothing, with the prompt returning CurrentTooth. The intended
 * order is: construct with the edited tooth work, call DetectChanges to diff it against the tooth
 * work the container holds for the same tooth, call PromptForChangesTarget, then call
 * ApplyChangesToOtherTeeth with the answer. PropagateParametersToAllTeeth instead overwrites whole
 * parameter lists on the sibling teeth.
 */
using DentalConfig;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using solverenScanManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace SylaNex.DentalObjects.Utils
{
	internal class FullJawRestoHelper
	{
		/// <summary>
		/// Container that supplies the comparison tooth work and the sibling teeth to update.
		/// </summary>
		private readonly IToothWorkContainer _workingCopy;
		private readonly ToothWork _currentToothWork;
		private readonly Jaws _currentJaw;

		/// <summary>
		/// Null means this tooth work takes no part in change propagation.
		/// </summary>
		private WorkTypeRecord _currentWorkTypeRecord = null;
		/// <summary>
		/// Stays null until DetectChanges runs; ApplyChangesToOtherTeeth skips a null list.
		/// </summary>
		private ICollection<AToothWorkParameter> _workParameterChanges = null;
		private ICollection<ValuedAbstractMaterialParameter> _materialParameterChanges = null;

		/// <summary>
		/// Both templates read their regex, exclusion lists and enable flag from application
		/// settings. Only FullDenture offers the current-tooth-only choice in the prompt.
		/// </summary>
		private static WorkTypeRecord[] CreateWorkTypeRecordTemplates()
		{
			var appSettings = Config.ApplicationSettings;
			return new WorkTypeRecord[]
			{
				new WorkTypeRecord(
					"FullDenture",
					appSettings.FullDentureToothWorkDetectChanges,
					appSettings.DentureTypeAutocompleteDialogRegex,
					appSettings.FullDentureToothWorkIgnoreChangesInThisWorkTypeParametersWhenApplyChangesToOther,
					appSettings.FullDentureToothWorkIgnoreChangesInThisMaterialParametersWhenApplyChangesToOther,
					true
				),
				new WorkTypeRecord(
					"BiteTemplate",
					appSettings.BiteTemplateToothWorkDetectChanges,
					appSettings.BiteTemplateAutocompleteDialogRegex,
					appSettings.BiteTemplateToothWorkIgnoreChangesInThisWorkTypeParametersWhenApplyChangesToOther,
					appSettings.BiteTemplateToothWorkIgnoreChangesInThisMaterialParametersWhenApplyChangesToOther,
					false
				)
			};
		}

		public FullJawRestoHelper(IToothWorkContainer workingCopy, ToothWork currentToothWork, WorkTypeRecord[] workTypeRecordTemplates)
		{
			if (workingCopy == null || currentToothWork == null || workTypeRecordTemplates == null)
			{
				// All three arguments are checked together, so the exception names no parameter.
				throw new ArgumentNullException();
			}
			_workingCopy = workingCopy;
			_currentToothWork = currentToothWork;
			// The jaw is computed once and used both for the same-jaw filter and for the prompt's
			// option keys.
			_currentJaw = ToothServices.GetJawForTooth(_currentToothWork.ToothId);

			foreach (WorkTypeRecord record in workTypeRecordTemplates)
			{
				if (record.IsMatch(_currentToothWork.WorkTypeString))
				{
					// A matching template with detection disabled ends the search, so later
					// templates are not tried even if they would match.
					if (!record.DetectChangesEnabled) { break; }

					_currentWorkTypeRecord = record;
					break;
				}
			}
		}

		public FullJawRestoHelper(IToothWorkContainer workingCopy, ToothWork currentToothWork) : this(workingCopy, currentToothWork, CreateWorkTypeRecordTemplates()) { }

		/// <summary>
		/// True only when a template is active and DetectChanges found at least one non-excluded
		/// change in either list.
		/// </summary>
		public bool HasParameterChanges
		{
			get
			{
				return
					_currentWorkTypeRecord != null &&
					(
						(_workParameterChanges != null && _workParameterChanges.Any())
						||
						(_materialParameterChanges != null && _materialParameterChanges.Any())
					);
			}
		}

		public void DetectChanges()
		{
			if (_currentWorkTypeRecord != null)
			{
				// The tooth work the container holds for the same tooth id is the base for the
				// diff. Excluded names are compared with ShortName exactly as they were split from
				// the setting.
				var prevWorkVersion = _workingCopy.GetToothWork(_currentToothWork.ToothId);

				_workParameterChanges = _currentToothWork
					.GetWorkParameterChanges(prevWorkVersion)
					.Where(x => !_currentWorkTypeRecord.ExcludedWorkTypeParameters.Contains(x.ShortName))
					.ToList();

				_materialParameterChanges = _currentToothWork
					.GetMaterialParameterChanges(prevWorkVersion)
					.Where(x => !_currentWorkTypeRecord.ExcludedMaterialParameters.Contains(x.ShortName))
					.ToList();
			}
		}

		/// <summary>
		/// Copies every non-excluded parameter value, not just the changes, to each other tooth
		/// with the same work type in both jaws. It does not use DetectChanges results, so it can
		/// be called without it.
		/// </summary>
		public void PropagateParametersToAllTeeth()
		{
			if (_currentWorkTypeRecord != null)
			{
				foreach (ToothWork toothWork in _workingCopy.ToothList)
				{
					if (toothWork.WorkTypeString == _currentToothWork.WorkTypeString && toothWork.ToothId != _currentToothWork.ToothId)
					{
						// The list is cleared before copying, so parameters excluded from copying
						// are removed from the target tooth instead of being kept.
						toothWork.Items.Clear();
						foreach (
							AToothWorkParameter workParameter in
								_currentToothWork
									.Items
									.Where(x => !_currentWorkTypeRecord.ExcludedWorkTypeParameters.Contains(x.ShortName))
						)
						{
							toothWork.Items.Add(workParameter.CreateCopy());
						}

						toothWork.MaterialParameterList.Clear();
						foreach (
							ValuedAbstractMaterialParameter materialParameter in
								_currentToothWork
									.MaterialParameterList
									.Where(x => !_currentWorkTypeRecord.ExcludedMaterialParameters.Contains(x.ShortName))
						)
						{
							toothWork.MaterialParameterList.Add(materialParameter.CreateCopy());
						}
					}
				}
			}
		}

		public void ApplyChangesToOtherTeeth(ChangesTarget target)
		{
			// CurrentTooth keeps the edit local, so nothing is copied.
			if (target == ChangesTarget.CurrentTooth) { return; }

			if (_currentWorkTypeRecord != null)
			{
				foreach(ToothWork toothWork in _workingCopy.ToothList)
				{
					if (toothWork.WorkTypeString == _currentToothWork.WorkTypeString && toothWork.ToothId != _currentToothWork.ToothId)
					{
						//check jaw
						if (target == ChangesTarget.BothJaws || ToothServices.GetJawForTooth(toothWork.ToothId) == _currentJaw)
						{
							if (_workParameterChanges != null)
							{
								// Each target tooth gets its own copies of the changed parameters,
								// while the material changes are passed to
								// ReplaceMaterialParameterValues as they are.
								toothWork.ReplaceParameters(_workParameterChanges.Select(x => x.CreateCopy()));
							}
							if (_materialParameterChanges != null)
							{
								toothWork.ReplaceMaterialParameterValues(_materialParameterChanges);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Offers at most three options in the fixed order BothJaws, current jaw, CurrentTooth, and
		/// maps the chosen index back to ChangesTarget.
		/// </summary>
		public ChangesTarget PromptForChangesTarget(Window parentWindow)
		{
			if (_currentWorkTypeRecord == null) { return ChangesTarget.CurrentTooth; }

			var options = new List<MultiMessageBoxItemData>();
			bool bothJawsOptionHidden = true;

			// The BothJaws option appears only if some tooth with the same work type lies in the
			// opposite jaw.
			if (
				_workingCopy
					.ToothList
					.Any(x => x.WorkTypeString == _currentToothWork.WorkTypeString && ToothServices.GetJawForTooth(x.ToothId) != _currentJaw)
			)
			{
				options.Add(new MultiMessageBoxItemData(
					ConfigBase.Translation[_currentWorkTypeRecord.Keyword + ".ChangesTarget.BothJaws"],
					null,
					ConfigBase.Icon[_currentWorkTypeRecord.Keyword + ".AutoSelect.BothJaws.Icon"]
				));
				bothJawsOptionHidden = false;
			}

			// Keys are built from the jaw's string form. For keyword "FullDenture" and a jaw that
			// renders as "Upper", the label key is "FullDenture.ChangesTarget.UpperJaw".
			options.Add(new MultiMessageBoxItemData(
				ConfigBase.Translation[_currentWorkTypeRecord.Keyword + ".ChangesTarget." + _currentJaw + "Jaw"],
				null,
				ConfigBase.Icon[_currentWorkTypeRecord.Keyword + ".AutoSelect." + _currentJaw + "Jaw" + ".Icon"]
			));

			if (_currentWorkTypeRecord.AllowSingleToothParameterChange)
			{
				options.Add(new MultiMessageBoxItemData(
					ConfigBase.Translation[_currentWorkTypeRecord.Keyword + ".ChangesTarget.CurrentTooth"],
					null,
					ConfigBase.Icon[_currentWorkTypeRecord.Keyword + ".AutoSelect.CurrentTooth.Icon"]
				));
			}

			// The result is treated as the index of the chosen option in the list order.
			int selectedOption = MultiMessageBox.Show(
				_currentWorkTypeRecord.Keyword + ".ChangesTarget.Title",
				_currentWorkTypeRecord.Keyword + ".ChangesTarget.Description",
				parentWindow,
				options
			);

			// Without the BothJaws entry, indexes shift down by one, so adding one restores the
			// enum order. For example, with options [current jaw, current tooth], choice 1 becomes
			// 2, which is CurrentTooth. Any index above 1 also falls to CurrentTooth.
			if (bothJawsOptionHidden) { selectedOption++; }
			switch(selectedOption)
			{
				case 0: return ChangesTarget.BothJaws;
				case 1: return ChangesTarget.CurrentJaw;
				default: return ChangesTarget.CurrentTooth;
			}
		}

		public enum ChangesTarget
		{
			BothJaws,
			CurrentJaw,
			CurrentTooth
		}

		/// <summary>
		/// Immutable template for one work type. Null exclusion settings become empty arrays, and
		/// non-null ones are split on commas.
		/// </summary>
		public record WorkTypeRecord
		{
			private readonly string _keyword;
			private readonly string _workTypeRegex;
			private readonly string[] _excludedWorkTypeParameters;
			private readonly string[] _excludedMaterialParameters;
			private readonly bool _allowSingleToothParameterChange;
			private readonly bool _detectChangesEnabled;

			public WorkTypeRecord(string keyword, bool detectChangesEnabled, string workTypeRegex, string excludedWorkTypeParameters, string excludedMaterialParameters, bool allowSingleToothParameterChange)
			{
				_keyword = keyword;
				_detectChangesEnabled = detectChangesEnabled;
				_workTypeRegex = workTypeRegex;
				_excludedWorkTypeParameters = excludedWorkTypeParameters != null ? excludedWorkTypeParameters.Split(',') : new string[] { };
				_excludedMaterialParameters = excludedMaterialParameters != null ? excludedMaterialParameters.Split(',') : new string[] { };
				_allowSingleToothParameterChange = allowSingleToothParameterChange;
			}

			/// <summary>
			/// A null or empty regex never matches. Regex.IsMatch is not anchored, so a match
			/// anywhere in the work type string counts.
			/// </summary>
			public bool IsMatch(string workTypeString)
			{
				return (!String.IsNullOrEmpty(WorkTypeRegex) && Regex.IsMatch(workTypeString, WorkTypeRegex));
			}

			public string Keyword => _keyword;
			public string WorkTypeRegex => _workTypeRegex;
			public string[] ExcludedWorkTypeParameters => _excludedWorkTypeParameters;
			public string[] ExcludedMaterialParameters => _excludedMaterialParameters;
			public bool AllowSingleToothParameterChange => _allowSingleToothParameterChange;
			public bool DetectChangesEnabled => _detectChangesEnabled;
		}
	}
}
