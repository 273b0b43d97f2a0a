/*
 * Writes the full project format by supplying the two hooks the base Save calls: the base wrapper
 * type DefaultJobXMLWrapper and a decorator chain built from this object's flags. Technician,
 * patient and practice data are written either as names and details or only as identifiers,
 * depending on the Store and Technician flags, so every flag must be set before Save. After the
 * wrapper instance is created, it is told to always write the default tray number.
 */
using System;
using System.Xml.Serialization;
using static DentalConfig.ConfigBase;
using SylaNex.Persister.Persisters;
using SylaNex.Persister.Common.FilePersister.XML.Utils;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.Persister.Common.FilePersister.XML;

namespace SylaNex.Persister.Persisters
{
	/// <summary>
	/// Handling storage of dentalProject files with full range of data. 
	/// This format can be read by DentalCenter.
	/// </summary>
	public class DentalProjectPersister : DentalProjectPersisterBase
	{
        /// <summary>
        /// All three default to false, so an unconfigured persister writes patient and practice
        /// identifiers rather than names.
        /// </summary>
        private bool _storeTechnicianInfos=false;
        private bool _storePatientInfos= false;
        private bool _storePracticeInfos = false;

        public bool TechnicianSelectionRequired {
            get; set;
        }

        public bool TechnicianSelectionEnabled {
            get ; set;
        }

        public bool StoreTechnicianInfos
        {
            get { return _storeTechnicianInfos; }
            set { _storeTechnicianInfos = value; }
        }

        public bool StorePatientInfos
        {
            get { return _storePatientInfos; }
            set { _storePatientInfos = value; }
        }

        public bool StorePracticeInfos
        {
            get { return _storePracticeInfos; }
            set { _storePracticeInfos = value; }        
        }

		public DentalProjectPersister(Treatment treatment)
		{
			TreatmentInstance = treatment;
		}

        public DentalProjectPersister(Treatment treatment, string BuildDate, string ProductName, string databaseGUID)
            :this(treatment)
        {
            SylaNexBuildDate = BuildDate;
            SylaNexProductName = ProductName;
            DatabaseGUID = databaseGUID;
        }

        protected override Type GetBaseSerializationType()
        {
           return typeof(DefaultJobXMLWrapper);
        }

        protected override AXMLWrapperCreatorDecorator AddRequiredInfos(AXMLWrapperCreatorDecorator dec)
		{
            // Each check wraps the chain built so far, so the decorators apply in the order
            // written here.
            if (TechnicianSelectionRequired) // Technicians::Required is true => TechnicianId should be stored 
            {
                dec = new XMLWrapperTechnicianIdDecorator(dec);
            }
            // Both flags are needed; with selection enabled but storing off, no technician details
            // are added.
            if (TechnicianSelectionEnabled && StoreTechnicianInfos) // Technicians::Enabled is true and Technicians::StoreInformation is true => additional info should be stored
            {
                dec = new XMLWrapperTechnicianInfoDecorator(dec);
            }
            if (StorePatientInfos) // StorePersonsInformation Privacy switch
            {
                dec = new XMLWrapperPatientNameDecorator(dec);
            }
            else //let's store the id if there
            {
                // The patient ID decorator is added even when Patient is null; the GUID decorator
                // needs a patient whose GUID has a value.
                dec = new XMLWrapperPatientIdDecorator(dec);
                Patient patient = TreatmentInstance.Patient;
                if (patient != null)
                {
                    if (patient.PatientGuid!=null&&patient.PatientGuid.HasValue)
                    {
                        dec = new XMLWrapperPatientGuidDecorator(dec);
                    }
                }                
            }
            // Exactly one practice decorator is added: the name when storing is on, otherwise the
            // ID.
            if (StorePracticeInfos) // StorePersonsInformation Privacy switch
            {
                dec = new XMLWrapperPracticeNameDecorator(dec);
            }
            else
            {
                dec = new XMLWrapperPracticeIdDecorator(dec);
            }
			return dec;
		}

        protected override void ConfigureJobXmlWrapperInstance(IJobXMLWrapper instance)
        {
 	        base.ConfigureJobXmlWrapperInstance(instance);
            // The cast yields null for any other wrapper type, and the tray flag is then left
            // untouched.
            DefaultJobXMLWrapper jobWrapper = instance as DefaultJobXMLWrapper;
            if (jobWrapper != null) {
                jobWrapper.ForceWriteDefaultTrayNo = true;
            }
        }
	}
}
