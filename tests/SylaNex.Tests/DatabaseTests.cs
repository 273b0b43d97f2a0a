/*
 * Tests the data access objects against the shared SQLite test database. The tests cover
 * per-laboratory numbering of practices, patients and technicians, lookups by name and identifier,
 * and refusal of duplicate ids. They also cover a treatment saved with tooth works and parameters
 * and read back, removal checks for referenced entities, work-params data shared by hash, and a
 * cloud operation state update that loses to a newer row version. Each test takes a laboratory of
 * its own from TestDatabase.NewLaboratory, so the ids it expects start at 1 even though every test
 * writes to the same database.
 */
using SylaNex.DataAccess;
using SylaNex.DataAccess.DAO;
using SylaNex.DataAccess.DAO.Treatment;
using SylaNex.DataAccess.Model;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.TreatmentParameters;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using SylaNex.DentalObjects.Utils;
using Xunit;

namespace SylaNex.Tests;

[Collection(TestDatabase.Collection)]
public class DatabaseTests
{
    /// <summary>
    /// Save assigns the next PracticeId within the laboratory, so the returned practice already
    /// carries its id.
    /// </summary>
    private static Practice NewPractice(Laboratory lab, string name)
    {
        var practice = new Practice { PracticeName = name, PracticeLanguage = "de", EMail = "info@example.com" };
        DAOFactory.PracticeDAO.Save(lab, practice);
        return practice;
    }

    [Fact]
    public void PracticesAndPatientsAreNumberedAndFoundAgain()
    {
        var lab = TestDatabase.NewLaboratory();
        // The padded name is found later by its bare form, so the surrounding spaces are dropped
        // on save or ignored on search.
        var first = NewPractice(lab, "  Smile Dental  ");
        var second = NewPractice(lab, "Bright Teeth");
        // Practice ids are numbered per laboratory, so a fresh laboratory starts at 1.
        Assert.Equal(new[] { 1, 2 }, new[] { first.PracticeId, second.PracticeId });

        var found = Assert.Single(DAOFactory.PracticeDAO.FindByName(lab, "Smile Dental"));
        // A practice is identified by the pair of laboratory id and practice id, not by its
        // practice id alone.
        Assert.Equal(new PracticeIdentifier(lab.LaboratoryId, 1), found.Id);
        Assert.Equal(2, DAOFactory.PracticeDAO.GetPracticeList(lab.LaboratoryId).Count);

        var anna = DAOFactory.PatientDAO.AddPatient(second, "Anna", "Muster", new DateTime(1980, 5, 17));
        // A null date of birth is accepted.
        var ben = DAOFactory.PatientDAO.AddPatient(second, "Ben", "Beispiel", null);
        // Patient ids are numbered per practice and also start at 1.
        Assert.Equal(new[] { 1, 2 }, new[] { anna.PatientId, ben.PatientId });

        // PracticeId 2 is the practice "Bright Teeth", and patient 1 in it is Anna.
        var loaded = DAOFactory.PatientDAO.GetItem(new PatientIdentifier { LaboratoryId = lab.LaboratoryId, PracticeId = 2, PatientId = 1 });
        // Name is built as "last name, first name".
        Assert.Equal("Muster, Anna", loaded.Name);
        Assert.Equal(new DateTime(1980, 5, 17), loaded.DateOfBirth);
        Assert.Equal("Bright Teeth", loaded.Practice.PracticeName);
        // GetPatientList takes the practice id before the laboratory id, and its order is not
        // relied on, so the names are sorted first.
        Assert.Equal(new[] { "Anna", "Ben" }, DAOFactory.PatientDAO.GetPatientList(2, lab.LaboratoryId).Select(p => p.FirstName).OrderBy(n => n));

        // A chosen id that is taken in the practice is refused.
        var ex = Assert.Throws<DataAccessException>(() => DAOFactory.PatientDAO.AddPatient(second, 2, "Carl", "Copy", null));
        // The overload with an explicit patient id refuses id 2, which Ben already has, and the
        // DAO wraps the NonUniqueIdentifierException in a DataAccessException.
        Assert.IsType<NonUniqueIdentifierException>(ex.InnerException);
    }

    [Fact]
    public void TechniciansAndLaboratoriesAreLookedUp()
    {
        var lab = TestDatabase.NewLaboratory();
        DAOFactory.TechnicianDAO.Save(lab, new Technician("Tom", "Tech"));
        var tina = new Technician("Tina", "Tech");
        DAOFactory.TechnicianDAO.Save(lab, tina);
        // Tom got id 1 in this fresh laboratory, so Tina gets 2.
        Assert.Equal(2, tina.TechnicianId);

        Assert.Equal(2, DAOFactory.TechnicianDAO.GetTechnicianList(lab.LaboratoryId).Count);
        var loaded = DAOFactory.TechnicianDAO.GetItem(new TechnicianIdentifier(lab.LaboratoryId, 2));
        Assert.Equal("Tina", loaded.FirstName);
        Assert.Equal(lab.LaboratoryName, loaded.Laboratory.LaboratoryName);

        // Every laboratory name in a run carries a new counter value, so a search by name finds
        // exactly this one.
        Assert.Equal(lab.LaboratoryId, Assert.Single(DAOFactory.LaboratoryDAO.FindByName(lab.LaboratoryName)).LaboratoryId);
        // A new Laboratory object that reuses an existing LaboratoryId is refused rather than
        // overwriting the stored laboratory.
        var duplicate = new Laboratory { LaboratoryId = lab.LaboratoryId, LaboratoryName = "Other" };
        var ex = Assert.Throws<DataAccessException>(() => DAOFactory.LaboratoryDAO.Save(duplicate));
        Assert.IsType<NonUniqueIdentifierException>(ex.InnerException);
    }

    /// <summary>
    /// Builds an unsaved treatment whose practice, patient and technician are already saved. Tooth
    /// 11 gets a crown with a textual Shade parameter (with one dependent Incisal value), a numeric
    /// Thickness and a mesial connector, and tooth 21 gets a plain crown. One treatment parameter
    /// is added.
    /// </summary>
    private static Treatment NewTreatment(Laboratory lab, string orderId)
    {
        var practice = NewPractice(lab, "Case practice");
        var treatment = new Treatment
        {
            Practice = practice,
            Patient = DAOFactory.PatientDAO.AddPatient(practice, "Eva", "Example", null),
            ProjectGUID = Guid.NewGuid(),
            ImportedOrderId = orderId,
            Notes = "two crowns"
        };
        var technician = new Technician("Tom", "Tech");
        DAOFactory.TechnicianDAO.Save(lab, technician);
        treatment.Technician = technician;
        var crown = new ToothWork { ToothId = "11", WorkTypeString = "Crown", MaterialString = "Zirconia", MesialConnector = true };
        var shade = new TextualToothWorkParameter { ParameterString = "Shade", ValueString = "A2" };
        // The dependent parameter is given its parent in the constructor and is also added to that
        // parent.
        shade.AddDependentParameter(new TextualDependentToothWorkParameter(shade, "Shade.Incisal", "B1", DependentParameterKind.Textual));
        crown.AddItem(shade);
        crown.AddItem(new NumericToothWorkParameter { ParameterString = "Thickness", Value = 0.5 });
        treatment.AddToothWork(crown);
        treatment.AddToothWork(new ToothWork { ToothId = "21", WorkTypeString = "Crown", MaterialString = "Zirconia" });
        treatment.TreatmentParameterList.Add(new ValuedTextualTreatmentParameter { ParameterString = "ToothColor", ValueString = "A2" });
        return treatment;
    }

    [Fact]
    public void TreatmentWithToothWorksIsReadBackByProjectGuidAndImportedOrderId()
    {
        var lab = TestDatabase.NewLaboratory();
        // The GUID makes the order id unique across the shared database, so the lookup by imported
        // order id can find only this treatment.
        var treatment = NewTreatment(lab, "order-" + Guid.NewGuid());
        DAOFactory.TreatmentDAO.Save(treatment);
        // Save assigns a tray number greater than zero.
        Assert.True(treatment.TrayNo > 0);

        var byGuid = DAOFactory.TreatmentDAO.GetTreatmentByProjectGUID(treatment.ProjectGUID.Value);
        Assert.Equal(treatment.RecordId, byGuid.RecordId);
        // The order of ToothList is not relied on, so the ids are sorted before comparing.
        Assert.Equal(new[] { "11", "21" }, byGuid.ToothList.Select(t => t.ToothId).OrderBy(t => t));
        Assert.True(byGuid.GetToothWork("11").MesialConnector);
        var shade = byGuid.GetToothWork("11").GetTextualParameter("Shade");
        Assert.Equal("A2", shade.ValueString);
        // The dependent value "B1" and the numeric 0.5 show that nested parameters are stored and
        // loaded with the tooth work.
        Assert.Equal("B1", Assert.Single(shade.DependentParameterList).DependentParamValueString);
        Assert.Equal(0.5, byGuid.GetToothWork("11").GetNumericParameter("Thickness").Value);
        Assert.Equal("Zirconia", byGuid.GetToothWork("21").MaterialString);
        Assert.Equal("A2", byGuid.GetTreatmentParam("ToothColor").ValueString);
        Assert.Equal("Example, Eva", byGuid.Patient.Name);
        Assert.Equal(lab.LaboratoryId, byGuid.Practice.Laboratory.LaboratoryId);
        Assert.Equal("Tom", byGuid.Technician.FirstName);

        var byOrder = DAOFactory.TreatmentDAO.GetTreatmentByImportedOrderId(treatment.ImportedOrderId);
        Assert.Equal(treatment.RecordId, byOrder.RecordId);
        Assert.Equal(2, DAOFactory.TreatmentDAO.GetToothWorkReducedList(treatment.RecordId).Count(t => t.WorkTypeString == "Crown"));

        // The status update is matched by project GUID and returns true for this saved treatment.
        Assert.True(DAOFactory.TreatmentDAO.UpdateDSCoreCaseStatus(treatment.ProjectGUID.Value, "Submitted"));
        Assert.Equal("Submitted", DAOFactory.TreatmentDAO.GetItem(treatment.RecordId).DSCoreCaseStatus);

        // The next tray of the day follows the highest one.
        var next = NewTreatment(lab, null);
        DAOFactory.TreatmentDAO.Save(next);
        // This treatment has a null imported order id, so that id is optional on save.
        Assert.Equal(treatment.TrayNo + 1, next.TrayNo);
    }

    [Fact]
    public void PracticePatientAndTechnicianOfATreatmentCannotBeRemoved()
    {
        var lab = TestDatabase.NewLaboratory();
        var treatment = NewTreatment(lab, null);
        DAOFactory.TreatmentDAO.Save(treatment);
        var idle = new Technician("Ida", "Idle");
        DAOFactory.TechnicianDAO.Save(lab, idle);

        // The practice, patient and technician used by a saved treatment are all reported as not
        // removable.
        Assert.False(DAOFactory.TreatmentDAO.CanRemove(treatment.Practice));
        Assert.False(DAOFactory.TreatmentDAO.CanRemove(treatment.Patient));
        Assert.False(DAOFactory.TreatmentDAO.CanRemove(treatment.Technician));
        // A technician or practice that no treatment uses can be removed.
        Assert.True(DAOFactory.TreatmentDAO.CanRemove(idle));
        Assert.True(DAOFactory.TreatmentDAO.CanRemove(NewPractice(lab, "Empty practice")));
    }

    [Fact]
    public void TreatmentsWithTheSameWorkParamsShareOneDataRowFoundByHash()
    {
        var lab = TestDatabase.NewLaboratory();
        // The work-params file is read from the config folder under the test output directory.
        byte[] content = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "config", "WorkParamsDB.xml"));
        var first = NewTreatment(lab, null);
        // Each treatment gets its own WorkParamsInfo, built from the same bytes.
        first.WorkParamsInfo = WorkParamsInfoHelper.FromBytes(content);
        var second = NewTreatment(lab, null);
        second.WorkParamsInfo = WorkParamsInfoHelper.FromBytes(content);
        DAOFactory.TreatmentDAO.Save(first);
        // The same hash again: the stored data is merged, not inserted a second time.
        DAOFactory.TreatmentDAO.Save(second);

        // The hash is read from the first treatment after it is saved.
        string hash = first.WorkParamsInfo.WorkParamsData.Hash;
        // Data found by hash reads back byte for byte the same as the file.
        Assert.Equal(content, DAOFactory.WorkParamsDataDAO.FindByHash(hash).ContentUnzipped);
        // The second treatment points at the same stored data as the first.
        Assert.Equal(hash, DAOFactory.TreatmentDAO.GetWorkParamsInfo(second.RecordId).WorkParamsData.Hash);
        // An unknown hash gives null rather than an exception.
        Assert.Null(DAOFactory.WorkParamsDataDAO.FindByHash("unknown"));
    }

    [Fact]
    public void CloudOperationStateUpdateRefusesAStaleRowVersion()
    {
        var lab = TestDatabase.NewLaboratory();
        var treatment = NewTreatment(lab, null);
        DAOFactory.TreatmentDAO.Save(treatment);
        var dao = new CloudOperationStateDao();
        // Create is asynchronous and is waited on synchronously here.
        dao.Create(new CloudOperationState { TreatmentRecordId = treatment.RecordId, OperationId = "design", JobStatus = 1 }, false, CancellationToken.None).GetAwaiter().GetResult();

        // Two separate loads of the same row stand for two editors working at the same time.
        var mine = dao.Get(treatment.RecordId, "design", false);
        var stale = dao.Get(treatment.RecordId, "design", false);
        mine.JobStatus = 2;
        mine.JobStatusTime = DateTime.UtcNow;
        Assert.True(dao.Update(mine, 1, false));
        // The successful update raises the row version to 1, while the stale copy still holds the
        // version it loaded.
        Assert.Equal(1, mine.RowVersion);

        stale.JobFaultCode = "late";
        // The stale copy's older row version makes this update fail.
        Assert.False(dao.Update(stale, 1, false));
        // The refused update reloads the stored state into the stale copy.
        Assert.Equal(2, stale.JobStatus);
        Assert.Equal(1, stale.RowVersion);
        // A time read back from the store is of kind Utc.
        Assert.Equal(DateTimeKind.Utc, dao.Get(treatment.RecordId, "design", false).JobStatusTime.Value.Kind);
    }
}
