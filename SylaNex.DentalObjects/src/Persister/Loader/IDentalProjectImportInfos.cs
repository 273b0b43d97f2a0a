namespace SylaNex.Persister.Loader
{
    /// <summary>
    /// DentalProjectUri is a plain string and read-only here. The handling flag has a setter, so it
    /// can change after the object is created.
    /// </summary>
    public interface IDentalProjectImportInfos
    {
        /// <summary>
        /// The uri of the imported dentalProject.
        /// </summary>
        string DentalProjectUri { get; }

        /// <summary>
        /// Usually the client does not set the comment in the job - and the treatment wizard needs the comment to be part of it in those cases.
        /// Also sequence picks should be stored only if the treatment is locally created so if the configuration is explicitly cloud and the treatment is (for whatever reason) not cloud stored, then no sequence pick has to be created. Right now this logic is only in this loader though, but could be moved to those places where treatments are created in the treatment wizard.
        /// </summary>
        bool IsProjectImportedFromCadDataAndShallBeHandledAsLocallyCreated { get; set; } 
        
    }
}
