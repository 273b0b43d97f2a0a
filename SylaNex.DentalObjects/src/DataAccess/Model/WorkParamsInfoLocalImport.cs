using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects.Utils;
using DentalConfig;

namespace SylaNex.DataAccess.Model
{
  /// <summary>
  /// Local-Import-Params which are not refering to a Config-File or a Config-URI but are local and 
  /// should be stored on disk for analysis or are only one time usage (e.g. guide cases).
  /// </summary>
  /// 
  public class WorkParamsInfoLocalImport : WorkParamsInfo
  {
    protected override string GetDescription()
    {
      return ConfigBase.Translation["LocalImport"];
    }

    protected override string GetHistoryId()
    {
      return null;
    }

    public WorkParamsInfoLocalImport() { }

    /// <summary>
    /// The raw bytes' signature is checked before WorkParamsData is built, unless unsigned sets are
    /// enabled. Unlike the DentalShare constructor, no structural verification runs first.
    /// </summary>
    internal WorkParamsInfoLocalImport(byte[] data)
    {
      if(!Config.ApplicationSettings.EnableUnsignedWorkParams && !WorkParamsInfoHelper.CheckSignature(data))
      {
        throw new WorkParamsSignatureMismatchException(ConfigBase.Translation["SignatureValidationForCaseFailed"]);
      }
      WorkParamsData = WorkParamsData.FromBytes(data);
    }

    /// <summary>
    /// An import has no URI, so ToString also returns null.
    /// </summary>
    public override string ToUriString()
    {
      return null;
    }

    internal static WorkParamsInfo FromBytes(byte[] data)
    {
      return new WorkParamsInfoLocalImport(data);
    }

    public override object Clone()
    {
      WorkParamsInfoLocalImport wpi = new WorkParamsInfoLocalImport();
      wpi.CopyState(this);
      return wpi;
    }
  }
}
