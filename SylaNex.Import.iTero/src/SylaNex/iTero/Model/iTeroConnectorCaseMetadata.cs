namespace SylaNex.iTero.Model
{
    public class iTeroConnectorCaseMetadata : IAdditionalMetadata
    {
        #region IAdditionalMetadata interface implementation

        /// <summary>
        /// Plain settable properties with no checks, so null values are kept.
        /// </summary>
        public string CompanyId { get; set; }

        public string ConnectorMode { get; set; }

        public string RxId { get; set; }            // This is the actual RxId coming from the iTero OS

        #endregion

    }
}
