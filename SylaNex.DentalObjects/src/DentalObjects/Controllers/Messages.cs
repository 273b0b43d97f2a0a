/*
 * String constants used as message names for fetching practices, selecting records, searching by
 * country and updating records. Being const, their values are compiled into every caller, so
 * changing one needs a rebuild of the code that references it.
 */
namespace SylaNex.DentalObjects.Controllers
{
    public static class Messages
    {
        public const string GetAllPractices = "getAllPractices";

        public const string SelectLaboratory = "selectLaboratory";
        public const string SelectPractice = "selectPractice";
        public const string SelectPatient = "selectPatient";
        public const string SelectTechnician = "selectTechnician";
		public const string SearchByCountry = "searchByCountry";
        
        public const string UpdatePractice = "updatePractice";
        public const string UpdatePatient = "updatePatient";
        public const string UpdateTechnician = "updateTechnician";
    }
}
