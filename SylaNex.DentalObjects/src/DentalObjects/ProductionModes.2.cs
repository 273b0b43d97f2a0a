namespace SylaNex.DentalObjects
{
    /// <summary>
    /// Selects what is loaded and edited: a patient with all treatments, or live multidie scanning.
    /// </summary>
    public enum ProductionModes
    {
        /// <summary>
        /// Editing of Patient
        /// Load patient with all connected treatments
        /// </summary>
        Patient,
        /// <summary>
        /// Multidie scanning to create new Treatment
        /// Live Update of teeth
        /// No Teeth from Scan are needed
        /// </summary>
        MultiDie
    }
}
