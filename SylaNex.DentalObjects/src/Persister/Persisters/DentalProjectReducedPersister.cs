/*
 * Writes the reduced project format through the base Save path. The base wrapper is
 * ReducedJobXMLWrapper, and the decorator chain adds treatment options and, when a patient exists,
 * the patient name. The vendor product name and version fill the base's product name and build
 * date fields, and no database GUID is set.
 */
using System;
using NHibernate;
using System.Xml.Serialization;
using DentalConfig;
using static DentalConfig.ConfigBase;
using SylaNex.Persister.Common.FilePersister.XML;
using SylaNex.DataAccess.Model.Treatment;

namespace SylaNex.Persister.Persisters
{
	public class DentalProjectReducedPersister : DentalProjectPersisterBase
    {
        public bool EnforceUseRicipientMaterialConfigurationFlag { get; set; }

        public DentalProjectReducedPersister(Treatment treatment, string vendorProductName, string vendorProductVersion)
		{
			TreatmentInstance = treatment;
            this.SylaNexBuildDate = vendorProductVersion;
            this.SylaNexProductName = vendorProductName;
		}

        protected override Type GetBaseSerializationType()
        {
            return typeof(ReducedJobXMLWrapper);
        }

        protected override AXMLWrapperCreatorDecorator AddRequiredInfos(AXMLWrapperCreatorDecorator dec)
		{
            // The flag is copied when the chain is built, so it must be set before Save.
            dec = new TreatmentOptionsXMLWrapper(dec) {
                EnforceUseRecipientMaterialConfigurationFlag = this.EnforceUseRicipientMaterialConfigurationFlag
            };
            if (TreatmentInstance.Patient != null)
            {
                dec = new XMLWrapperPatientNameDecorator(dec);
            }
			return dec;
		}
	}
}
