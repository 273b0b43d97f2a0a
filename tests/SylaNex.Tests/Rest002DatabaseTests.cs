using System.Data.SQLite;
using SylaNex.DataAccess;
using SylaNex.DataAccess.Model;
using SylaNex.DentalObjects.Utils;
using Xunit;

namespace SylaNex.Tests;

[Collection(TestDatabase.Collection)]
public class Rest002DatabaseTests
{
    [Fact]
    public void PatientNamesAreParsedAndFoundInThePractice()
    {
        Assert.Equal(new[] { "Jane", "Doe" }, PatientUtil.ParsePatientNames("Doe, Jane"));
        Assert.Equal(new[] { "John", "Smith, Jr." }, PatientUtil.ParsePatientNames("Smith, Jr.,John"));
        Assert.Equal(new[] { "Anna Maria", "Smith" }, PatientUtil.ParsePatientNames("Anna   Maria Smith"));
        Assert.Equal(new[] { "", "Cher" }, PatientUtil.ParsePatientNames("Cher"));

        var lab = TestDatabase.NewLaboratory();
        var practice = new Practice { PracticeName = "Patient test", PracticeLanguage = "de" };
        DAOFactory.PracticeDAO.Save(lab, practice);
        var jane = DAOFactory.PatientDAO.AddPatient(practice, "Jane", "Doe", null);

        Assert.Equal(jane.PatientId, PatientUtil.GetPatientFromDatabaseOrGetNewFromName(practice, "doe, JANE").PatientId);
        var unknown = PatientUtil.GetPatientFromDatabaseOrGetNewFromName(practice, "Max Muster");
        Assert.Equal(("Max", "Muster", practice), (unknown.FirstName, unknown.LastName, unknown.Practice));
        Assert.Null(PatientUtil.GetPatientFromDatabaseOrGetNewFromName(practice, ""));
        Assert.Equal("Doe", PatientUtil.GenerateName("", "Doe", "fallback"));
    }
}
