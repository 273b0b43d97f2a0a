namespace SylaNex.iTero.Model
{
    /// <summary>
    /// Data that a cloud connector hands on with a downloaded case.
    /// </summary>
    public interface IAdditionalMetadata
    {
        string CompanyId { get; set; }

        string ConnectorMode { get; set; }

        string RxId { get; set; }
    }
}
