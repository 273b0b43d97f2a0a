/*
 * Callback that picks a Treatment from a date, a practice identifier and a tray number. The alias
 * pins Treatment to the DataAccess model type.
 */
using System;
using SylaNex.DataAccess.Model;
using Treatment = SylaNex.DataAccess.Model.Treatment.Treatment;
namespace SylaNex.Persister.Loader
{
    public delegate Treatment TreatmentSelectorDelegate(DateTime treatmentDate, PracticeIdentifier practiceId, long trayNo);
}
