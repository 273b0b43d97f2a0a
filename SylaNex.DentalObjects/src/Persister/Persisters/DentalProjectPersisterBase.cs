using SylaNex.Persister.Common.FilePersister.XML;
using SylaNex.Persister.Common.FilePersister.XML.Utils;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using DentalConfig;
using static DentalConfig.ConfigBase;
using DentalConfig.Utils;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SylaNex.Persister.Persisters
{
    public sealed class SerializationInfo
    {
        public List<Type> ExtraTypes { get; set; }
        public Type Type { get; set; }
        public object Instance { get; set; }
    }
	/// <summary>
	/// Handling storage of dentalProject files with full range of data. 
	/// This format can be read by DentalCenter.
	/// </summary>
	public abstract class DentalProjectPersisterBase
	{
        #region constants
        public const string DENTAL_PROJECT_EXTENSION = ".dentalProject";
        #endregion constants

		public Treatment TreatmentInstance {get;set;}
        public string LastError { get; protected set; }
        public string LastNotification { get; protected set; }
        /// <summary>
        /// Get or set the SylaNex build date.
        /// </summary>
        public string SylaNexBuildDate { get; protected set; }
        /// <summary>
        /// Get or set the productName including version
        /// </summary>
        public string SylaNexProductName { get; protected set; }
        /// <summary>
        /// Get or set the unique GUID used to store patient specific resources within.
        /// </summary>
        public string DatabaseGUID { get; protected set; }

        protected static OpResult CreateDirectory(string dirName)
        {
            // fail hard if an exception has been thrown
            if (!Directory.Exists(dirName))
            {
                try
                {
                    Directory.CreateDirectory(dirName);
                }
                catch (Exception x)
                {
                    return OpResult.FromError(ConfigBase.Translation["SylaNex.Messages.Treatment.StoragePathCreationError"]
                                            + Environment.NewLine + x.Message);
                }
            }
            return OpResult.FromSuccess();
        }

        /// <summary>
        /// Writes to the treatment's own project path.
        /// </summary>
        public OpResult<string> Save()
        {
            return Save(TreatmentInstance.GetProjectFullName());
        }

        /// <summary>
        /// allow external type(s) to be used (back into the serialization)
        /// </summary>
        /// <param name="instance"></param>
        protected virtual void ConfigureJobXmlWrapperInstance(IJobXMLWrapper instance) {
            // nothing appropriate here, descendant to take action
        }

        /// <summary>
        /// Store the sample (=treatment) using file name
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
		public OpResult<string> Save( string filename)
		{
			string dirname = Path.GetDirectoryName(filename);
            OpResult opResult = CreateDirectory(dirname);
            if (!opResult.Success)
            {
				return OpResult.FromError<string>(opResult.Errors);
			}
            // Checked up front so a permissions problem gives a clear message instead of a failure
            // partway through serialization.
            if(!ConfigBase.CheckDirectoryWritePermissions(dirname))
            {
                var message = "Insufficient user permissions to create project file in project directory {0}";
                ConfigBase.Translation.TryTranslate("SylaNex.Error.InsufficientAccessRights.Project", ref message);
                return OpResult.FromError<string>(String.Format(message, dirname));
            }

            if(PatientImageDataPath != null)
            {
                OpResult r = CreateDirectory(Path.Combine(dirname, PatientImageDataPath));
                // A failure here is only traced and does not stop the project file from being
                // saved.
                if (!r.Success)
                {
                    Trace.WriteLine("An error occurred while creating project subdirectory for storing patient specific image data." + Environment.NewLine + r.GetErrorMessage());
                }
            }

            // Erstelle die extraTypes Liste:
            // ------------------------------------------------------------------
            List<Type> extraTypes = new List<Type>();

            extraTypes.Add(typeof(ToothWorkXMLWrapper));

            // Builds the dynamic tooth-work types before the serializer is created. Without them
            // the serializer cannot handle the tooth list.
            TextualToothWorkXMLWrapper.Create(new List<ToothWork>(TreatmentInstance.ToothList));
            extraTypes.AddRange(TextualToothWorkXMLWrapper.DynamicTypes);
            // ------------------------------------------------------------------

            // Will write no xsi:type elements and older dental project versions are not able to handle them!
			XmlTextWriter w = new NonXsiTextWriter(filename, Encoding.UTF8);
            w.Formatting = Formatting.Indented;

            // Entscheidung, welche Klasse verwendet wird, um das Treatment zu serialisieren.
			AXMLWrapperCreatorDecorator dec = new TextualTreatmentParameterXMLWrapperDecorator(TreatmentInstance,GetBaseSerializationType(), "MergedDecorator");
            dec = new XMLWrapperBuildDataDecorator(dec) {
                SylaNexBuildDate = SylaNexBuildDate,
                SylaNexProductName = SylaNexProductName,
                DatabaseGUID = DatabaseGUID
            };

            // The subclass decides here which person and practice data gets added.
            dec = AddRequiredInfos(dec);


            object Instance = dec.CreateInstance();
            ConfigureJobXmlWrapperInstance(Instance as IJobXMLWrapper);

			XmlSerializer ser;
            try
            {
                ser = new XmlSerializer(Instance.GetType(), extraTypes.ToArray());
				ser.Serialize(w, Instance);
			}
			catch (Exception x)
			{
				string message = "An error occurred storing dental project to '{0}'.\r\nError details:\r\n{1}";
				ConfigBase.Translation.TryTranslate("SylaNex.DentalProjectFileStorageError",ref message);
				return OpResult.FromError<string>(String.Format(message, filename, x.GetExceptionMessageIncludingInnerExceptions()));
			}
            finally
            {
                // Errors while closing are ignored so they cannot hide the serialization result.
                try { w.Close(); }
                catch { }
            }

            return OpResult.FromSuccess(filename);
		}

        /// <summary>
        /// Store the sample (=treatment) using provided stream. This can be a memory stream.
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public OpResult<SerializationInfo> Save(Stream stream)
        {
            // Erstelle die extraTypes Liste:
            // ------------------------------------------------------------------
            List<Type> extraTypes = new List<Type>();

            extraTypes.Add(typeof(ToothWorkXMLWrapper));

            TextualToothWorkXMLWrapper.Create(new List<ToothWork>(TreatmentInstance.ToothList));
            extraTypes.AddRange(TextualToothWorkXMLWrapper.DynamicTypes);
            // ------------------------------------------------------------------

            XmlTextWriter w = new NonXsiTextWriter(stream, Encoding.UTF8);
            w.Formatting = Formatting.Indented;

            // Entscheidung, welche Klasse verwendet wird, um das Treatment zu serialisieren.
            Type decType = GetBaseSerializationType();
            AXMLWrapperCreatorDecorator dec = new TextualTreatmentParameterXMLWrapperDecorator(TreatmentInstance, decType, "MergedDecorator");
            dec = new XMLWrapperBuildDataDecorator(dec) {
                SylaNexBuildDate = SylaNexBuildDate,
                SylaNexProductName = SylaNexProductName,
                DatabaseGUID = DatabaseGUID
            };
            
            dec = AddRequiredInfos(dec);

            object Instance = dec.CreateInstance();
            ConfigureJobXmlWrapperInstance(Instance as IJobXMLWrapper);
            Type InstanceType = Instance.GetType();

            try
            {
                XmlSerializer ser = new XmlSerializer(InstanceType, extraTypes.ToArray());
                ser.Serialize(w, Instance);
            }
            catch (Exception x)
            {
                string message = "An error occurred storing dental project to stream.\r\nError details:\r\n{0}";
                ConfigBase.Translation.TryTranslate("SylaNex.DentalProjectFileStorageError.Stream", ref message);
                return OpResult.FromError<SerializationInfo>(string.Format(message, x.GetExceptionMessageIncludingInnerExceptions()));
            }

            return OpResult.FromSuccess(new SerializationInfo()
                    {
                        ExtraTypes = extraTypes,
                        Type = InstanceType,
                        Instance = Instance
                    });
        }

        /// <summary>
        /// Provides the type for the base serialization wrapper.
        /// </summary>
        /// <returns></returns>
        protected abstract Type GetBaseSerializationType();

        protected abstract AXMLWrapperCreatorDecorator AddRequiredInfos(AXMLWrapperCreatorDecorator root);

        public string PatientImageDataPath { get; set; }
	}
}
