/*
 * Stores custom job info fields as XML entries in the loaded work-parameter document, with
 * ShortName as the key. Save creates the container and list when they are missing, then updates
 * the first entry with the same ShortName in place or appends a new one, and writes the whole
 * document through the base Save. Reads turn XML entries back into business objects and fill unset
 * values with defaults.
 */
namespace SylaNex.Base.WorkParameters.DAO;

using System.Collections.Generic;
using System.Linq;
using Model.Treatment;

public class JobCustomInfoFieldDAO : GenericXMLDAO<JobCustomInfoField, string>, IJobCustomInfoFieldDAO
{
    public override void Save(JobCustomInfoField item)
    {
        if (DataBase.WorkParameterDB.JobCustomInfoFields == null)
            DataBase.WorkParameterDB.JobCustomInfoFields = new JobCustomInfoFields();

        if (DataBase.WorkParameterDB.JobCustomInfoFields.JobCustomInfoField == null)
            DataBase.WorkParameterDB.JobCustomInfoFields.JobCustomInfoField = new List<JobCustomInfoFieldXML>();

        // Only the first entry with a matching ShortName is updated; any later duplicates stay as
        // they are.
        JobCustomInfoFieldXML existingXmlItem = DataBase.WorkParameterDB.JobCustomInfoFields.JobCustomInfoField
            .Where(jcif => jcif.ShortName.Equals(item.ShortName))
            .FirstOrDefault();

        JobCustomInfoFieldXML xmlItem = null;
        if (existingXmlItem != null)
        {
            xmlItem = ConvertBO2XML(item, existingXmlItem);
        }
        else
        {
            xmlItem = ConvertBO2XML(item);
            DataBase.WorkParameterDB.JobCustomInfoFields.JobCustomInfoField.Add(xmlItem);
        }

        // Each single-item save writes the whole document, so saving n items in the list overload
        // writes it n times.
        Save();
    }

    public override void Save(IList<JobCustomInfoField> items)
    {
        foreach (JobCustomInfoField item in items)
        {
            Save(item);
        }
    }

    public override void DeleteItem(JobCustomInfoField item)
    {
        // A missing container or list means there is nothing to delete, and the document is not
        // saved.
        if (DataBase.WorkParameterDB.JobCustomInfoFields==null || DataBase.WorkParameterDB.JobCustomInfoFields.JobCustomInfoField == null)
            return;

        // Matches are copied to a separate list first, so removing them from the store list
        // does not change the collection being enumerated.
        foreach (JobCustomInfoFieldXML field in DataBase.WorkParameterDB.JobCustomInfoFields.JobCustomInfoField
            .Where(field => field.ShortName.Equals(item.ShortName)).ToList())
        {
            DataBase.WorkParameterDB.JobCustomInfoFields.JobCustomInfoField.Remove(field);
        }
        Save();
    }

    public override JobCustomInfoField GetItem(string id)
    {
        if (DataBase.WorkParameterDB.JobCustomInfoFields==null
            || DataBase.WorkParameterDB.JobCustomInfoFields.JobCustomInfoField == null)
        {
            return null;
        }

        // The method returns inside the first pass of the loop, so only the first match is
        // converted.
        foreach (var field in DataBase.WorkParameterDB.JobCustomInfoFields.JobCustomInfoField
            .Where(field => field.ShortName.Equals(id)))
        {
            return ConvertXML2BO(field);
        }
        return null;
    }

    public override IList<JobCustomInfoField> GetItems()
    {
        IList<JobCustomInfoField> fields = new List<JobCustomInfoField>();
        if (DataBase.WorkParameterDB.JobCustomInfoFields != null 
            && DataBase.WorkParameterDB.JobCustomInfoFields.JobCustomInfoField != null)
        {
            foreach (var field in DataBase.WorkParameterDB.JobCustomInfoFields.JobCustomInfoField.Select(field => field))
            {
                fields.Add(ConvertXML2BO(field));
            }
        }
        return fields;
    }

    private JobCustomInfoField ConvertXML2BO(JobCustomInfoFieldXML fieldXML)
    {
        // Unset flags read back as false, and an unset HistorySize reads back as the application's
        // default history size.
        JobCustomInfoField realField = new JobCustomInfoField
        {
            ShortName = fieldXML.ShortName,
            IsRequired = fieldXML.IsRequired.GetValueOrDefault(),
            KeepHistory = fieldXML.KeepHistory.GetValueOrDefault(),
            HistorySize = fieldXML.HistorySize.GetValueOrDefault(Config.ApplicationSettings.JobCustomInfoFieldHistorySize),
            UseLastEnteredAsDefaultValue = fieldXML.UseLastEnteredAsDefaultValue.GetValueOrDefault(),
        };
        // The description is translated using the currently loaded work-parameter data.
        realField.TranslatableDescription.Translate(WorkParamsData);
        return realField;
    }

    private static JobCustomInfoFieldXML ConvertBO2XML(JobCustomInfoField item)
    {
        return ConvertBO2XML(item, new JobCustomInfoFieldXML());
    }

    private static JobCustomInfoFieldXML ConvertBO2XML(JobCustomInfoField item, JobCustomInfoFieldXML fieldXml)
    {
        fieldXml.ShortName = item.ShortName;
        // Only true is written; false is stored as null, and ConvertXML2BO reads null back as
        // false.
        fieldXml.IsRequired = !item.IsRequired ? null : true;
        fieldXml.KeepHistory = !item.KeepHistory ? null : true;
        // HistorySize is stored only when history is kept and the size differs from the default.
        // For example, with a default of 10, a size of 10 is stored as null and reads back as 10.
        // When KeepHistory is false, any size reads back as the default.
        fieldXml.HistorySize = !item.KeepHistory || item.HistorySize == Config.ApplicationSettings.JobCustomInfoFieldHistorySize
            ? null
            : item.HistorySize;
        fieldXml.UseLastEnteredAsDefaultValue = !item.UseLastEnteredAsDefaultValue ? null : true;

        return fieldXml;
    }
}
