/*
 * Pairs a Process with a Treatment in one object; the parameterless constructor leaves both null
 * until they are set.
 */
using SylaNex.DataAccess.Model.Treatment;
using System.Diagnostics;

namespace SylaNex
{
    public class ProcessTreatmentTuple
    {
        public Process Process { get; set; }
        public Treatment Treatment { get; set; }

        public ProcessTreatmentTuple() { }
        public ProcessTreatmentTuple(Process process, Treatment treatment) 
        {
            Process = process;
            Treatment = treatment;
        }
    }
}
