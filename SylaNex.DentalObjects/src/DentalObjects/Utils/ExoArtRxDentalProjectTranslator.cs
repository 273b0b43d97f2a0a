/*
 * Maps values from the Rx form's JSON model enums to the string identifiers used for work types,
 * ortho arch treatment, video requests and material short names. Each method is a standalone
 * switch expression with no shared state, so the methods can be called in any order. An unknown
 * tooth integrity value throws in the work type mapping, while the other mappings fall back to a
 * default string or to the passed material.
 */
using DentalConfig;
using log4net;
using System;
using System.Xml.Xsl;
using RxForm = DentalConfig.RxForm;

namespace SylaNex.DentalObjects.Utils
{
	public static class ExoArtRxDentalProjectTranslator
	{
		/// <summary>
		/// Any value outside the five listed members, such as an integer cast to the enum, throws
		/// ArgumentOutOfRangeException carrying that value.
		/// </summary>
		public static string GetWorkTypeIdForToothIntegrity(RxForm.JsonSerialization.Model.ToothIntegrity rxToothIntegrity)
		{
			return rxToothIntegrity switch
			{
				RxForm.JsonSerialization.Model.ToothIntegrity.HealthyTooth => "HealthyTooth",
				RxForm.JsonSerialization.Model.ToothIntegrity.PreviouslyReconstructedTooth => "PreviouslyReconstructedTooth",
				RxForm.JsonSerialization.Model.ToothIntegrity.SmilePlanningPontic => "SmilePlanningPontic",
				RxForm.JsonSerialization.Model.ToothIntegrity.MissingTooth => "MissingTooth",
				RxForm.JsonSerialization.Model.ToothIntegrity.SmilePlanningTooth => "SmilePlanningTooth",
				_ => throw new ArgumentOutOfRangeException(nameof(rxToothIntegrity), rxToothIntegrity, null),
			};
		}

		/// <summary>
		/// Any arch type other than the three listed yields "NoTreatmentAtAll" instead of throwing.
		/// </summary>
		public static string GetOrthoArchTreatmentTypeForRxArchType(RxForm.JsonSerialization.Model.ArchType rxArchType)
		{
			return rxArchType switch
			{
				RxForm.JsonSerialization.Model.ArchType.Complete => "TreatmentOnBothArches",
				RxForm.JsonSerialization.Model.ArchType.UpperOnly => "TreatmentOnOnlyUpper",
				RxForm.JsonSerialization.Model.ArchType.LowerOnly => "TreatmentOnOnlyLower",
				_ => "NoTreatmentAtAll",
			};
		}

		/// <summary>
		/// Any selection other than the three request values yields "NoTruSmileVideoAtAll", so an
		/// absent or unknown choice means no video is requested.
		/// </summary>
		public static string GetRequestTruSmileVideoValueForRxVideoSelection(RxForm.JsonSerialization.Model.VideoSelection rxVideoSelection)
		{
			return rxVideoSelection switch
			{
				RxForm.JsonSerialization.Model.VideoSelection.request_initial_plan => "TruSmileVideoForInitialPlan",
				RxForm.JsonSerialization.Model.VideoSelection.request_alignment_plan => "TruSmileVideoForAlignmentPlan",
				RxForm.JsonSerialization.Model.VideoSelection.request_initial_plan_and_alignment_plan => "TruSmileVideoForInitialAndAlignmentPlan",
				_ => "NoTruSmileVideoAtAll",
			};
		}

		/// <summary>
		/// Healthy and previously reconstructed teeth both become "Healthy" and missing teeth
		/// become "None", ignoring rxMaterial. Only the smile planning cases and unknown values
		/// return rxMaterial, so a null rxMaterial comes back as null only in those cases.
		/// </summary>
		public static string GetMaterialShortNameForToothIntegrity(RxForm.JsonSerialization.Model.ToothIntegrity rxToothIntegrity, string rxMaterial)
		{
			return rxToothIntegrity switch
			{
				RxForm.JsonSerialization.Model.ToothIntegrity.HealthyTooth => "Healthy",
				RxForm.JsonSerialization.Model.ToothIntegrity.PreviouslyReconstructedTooth => "Healthy",
				RxForm.JsonSerialization.Model.ToothIntegrity.SmilePlanningPontic => rxMaterial,
				RxForm.JsonSerialization.Model.ToothIntegrity.MissingTooth => "None",
				RxForm.JsonSerialization.Model.ToothIntegrity.SmilePlanningTooth => rxMaterial,
				_ => rxMaterial,
			};
		}
	}
}
