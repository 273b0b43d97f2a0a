using System;

namespace SylaNex.DataAccess.Model
{
    /// <summary>
    /// A dental laboratory (table laboratories). Id 0 is the default laboratory; -1 asks
    /// LaboratoryDAO.Save for the next free id.
    /// </summary>
    public class Laboratory
    {
        public int LaboratoryId { get; set; } = -1;

        public string LaboratoryName { get; set; }

        public string LaboratoryLanguage { get; set; }

        public Address LaboratoryAddress { get; set; } = new Address();

        public override bool Equals(object obj)
        {
            return obj is Laboratory other && other.LaboratoryId == LaboratoryId;
        }

        public override int GetHashCode()
        {
            return LaboratoryId.GetHashCode();
        }

        public override string ToString()
        {
            return LaboratoryName;
        }
    }
}
