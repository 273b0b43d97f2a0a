using System.IO;
using System.Linq;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DentalObjects;
using SylaNex.Persister.Common.DBPersister;
using SylaNex.Persister.Loader;
using DataAccessFactory = SylaNex.DataAccess.DAOFactory;

namespace SylaNexStart;

public static partial class Program
{
    /// <summary>
    /// Imports a .dentalProject file handed to the program, as it does for a file opened without a dialog: loads it
    /// with the loader that DentalProjectLoadHelper picks, stores the treatment with TreatmentDBWriter and prints
    /// what was stored. Returns 1 when the loader refuses the file, with the loader's messages.
    /// </summary>
    private static int ImportDentalProject(string path)
    {
        var labModel = new LabModel();
        labModel.UpdateWorkParams(WorkParamsInfo.Default);
        labModel.InitDefault();
        if (!labModel.DefaultLabExists() && !labModel.CreateDefaultLab(out var labError))
        {
            Console.WriteLine(labError);
            return 1;
        }
        var lab = labModel.DefaultLaboratory ?? DataAccessFactory.LaboratoryDAO.GetItem(0);

        string log = null;
        Treatment treatment;
        bool reduced;
        try
        {
            reduced = DentalProjectLoadHelper.IsUseRecipientMaterialConfiguration(path);
        }
        catch (Exception ex)
        {
            // as the loaders report a file they cannot open or read as XML (DocumentFileAccessOrSyntax)
            Console.WriteLine("Project " + path + " not loaded: " + SylaNex.DentalObjects.Utils.Utils.ExpandExceptionMessage(ex));
            return 1;
        }
        if (reduced)
        {
            var loader = new DentalProjectReducedLoader { RecipientWorkParamsInfo = WorkParamsInfo.Default, SilentMode = true };
            treatment = loader.LoadTreatment(path, ref log);
        }
        else
        {
            var loader = new DentalProjectLoaderBuilder()
                .SetLaboratoryRepository(labModel)
                .SetDentalProjectPath(path)
                .IsBackgroundCall(true)
                .SetDefaultLab(lab)
                .SetLabSelectorDelegate(importInfos => lab)
                .SetTreatmentSelectorDelegate(FindTreatment)
                .SetMaterialConfigurationSelectorDelegate(WorkParamsInfo.GetDefaultCopy)
                .Build();
            try
            {
                treatment = loader.LoadTreatment(ref log);
            }
            catch (Exception ex)
            {
                // a background import ends with an exception where it would otherwise ask the user
                Console.WriteLine("Project " + path + " not loaded: " + ex.Message);
                return 1;
            }
        }
        if (treatment == null)
        {
            Console.WriteLine("Project " + path + " not loaded:");
            Console.WriteLine(log);
            return 1;
        }

        var stored = treatment.ProjectGUID.HasValue ? DataAccessFactory.TreatmentDAO.GetTreatmentByProjectGUID(treatment.ProjectGUID.Value) : null;
        if (stored != null)
        {
            // the loader found the project's job by its GUID; storing it again would give the GUID a second row
            Console.WriteLine("Project " + path + " is already stored as treatment " + stored.RecordId + ".");
            treatment = stored;
        }
        else if (reduced && !AddReducedProjectPeople(treatment, labModel, lab))
        {
            Console.WriteLine("Project " + path + " (reduced form) not stored: it names no practice of the laboratory.");
            return 1;
        }
        else
        {
            TreatmentDBWriter.GetInstance().Save(treatment);
            Console.WriteLine("Stored treatment " + treatment.RecordId + " from " + path);
        }
        Console.WriteLine("  tray number: " + treatment.TrayNo + ", date " + treatment.Date.ToString("yyyy-MM-dd HH:mm"));
        Console.WriteLine("  practice:    " + treatment.Practice?.PracticeId + " " + treatment.Practice?.PracticeName);
        Console.WriteLine("  patient:     " + treatment.Patient?.PatientId + " " + treatment.Patient?.FirstName + " " + treatment.Patient?.LastName);
        foreach (var toothWork in treatment.ToothList)
        {
            Console.WriteLine("  tooth " + toothWork.ToothId + ": " + toothWork.WorkTypeString + ", " + toothWork.MaterialString
                              + string.Concat(toothWork.Items.Select(p => ", " + p.ShortName + "=" + (p is TextualToothWorkParameter t ? t.ValueString : p.Value)))
                              + string.Concat(toothWork.MaterialParameterList.OfType<ValuedTextualMaterialParameter>().Select(p => ", " + p.ShortName + "=" + p.ValueString)));
        }
        if (!string.IsNullOrWhiteSpace(log))
        {
            Console.WriteLine(log);
        }
        return 0;
    }

    /// <summary>
    /// The reduced loader leaves the practice and patient of the project unsaved: takes the practice of the default
    /// laboratory with that id, adding it when missing, and adds the patient to it. False without a practice.
    /// </summary>
    private static bool AddReducedProjectPeople(Treatment treatment, LabModel labModel, Laboratory lab)
    {
        if (treatment.Practice == null || treatment.Practice.PracticeId < 0)
        {
            return false;
        }
        string error;
        var practice = DataAccessFactory.PracticeDAO.GetItem(new PracticeIdentifier(lab.LaboratoryId, treatment.Practice.PracticeId));
        if (practice == null)
        {
            practice = treatment.Practice;
            labModel.AddPractice(lab, practice, out error);
            if (!string.IsNullOrEmpty(error))
            {
                Console.WriteLine(error);
                return false;
            }
        }
        treatment.Practice = practice;
        var patient = treatment.Patient;
        if (patient != null)
        {
            treatment.Patient = labModel.AddPatient(practice, patient.FirstName, patient.LastName, patient.DateOfBirth, out error);
            if (treatment.Patient == null)
            {
                Console.WriteLine(error);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The stored treatment of the laboratory with that date and tray number, for a project imported into the local
    /// laboratory.
    /// </summary>
    private static Treatment FindTreatment(DateTime treatmentDate, PracticeIdentifier practiceId, long trayNo)
    {
        long treatmentId = 0;
        return DataAccessFactory.TreatmentDAO.TreatmentExists(treatmentDate, trayNo, practiceId.LaboratoryId, ref treatmentId)
            ? DataAccessFactory.TreatmentDAO.GetItem(treatmentId)
            : null;
    }
}
