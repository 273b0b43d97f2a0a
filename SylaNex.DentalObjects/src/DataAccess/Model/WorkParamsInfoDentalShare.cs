/*
 * Builds work parameters from content received over DentalShare. The constructor verifies the
 * content and, unless settings allow unsigned data, checks its signature before storing it as
 * WorkParamsData, which drops any cached XML document and content in the base class. ToUriString
 * encodes the username, hash and display name into a dentalshare URI. Clone copies both names and
 * then takes the base state through CopyState, skipping verification.
 */
using System;
using System.IO;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects.Utils;
using DentalConfig;

namespace SylaNex.DataAccess.Model
{
  /// <summary>
  /// Dental-Share-Work-Params. This is a special edition for DentalShare in addition to classic dataexchange.
  /// </summary>
  /// Format: dentalshare://{USERNAME}?hash={HASH}&description={DESCRIPTION}
  public class WorkParamsInfoDentalShare : WorkParamsInfo
  {
    public string Username { get; set; }

    public string DisplayName { get; set; }

    protected override string GetDescription()
    {
      return DisplayName ?? (Username);
    }

    protected override string GetHistoryId()
    {
      return Username;
    }

    private WorkParamsInfoDentalShare() { }

    public WorkParamsInfoDentalShare(string username, string displayName, string hash, byte[] content, DateTime lastModificationDate)
    {
      try
      {
        WorkParamsInfoHelper.VerifyContent(content);
      }
      catch(Exception e)
      {
        // Any verification failure becomes an InvalidDataException with a translated message, and
        // the original exception is kept as its inner exception.
        throw new InvalidDataException(ConfigBase.Translation["SylaNex.WorkParamsDataValidationError"], e);
      }
      if(!Config.ApplicationSettings.EnableUnsignedWorkParams && !WorkParamsInfoHelper.CheckSignature(content))
      {
        throw new WorkParamsSignatureMismatchException();
      }
      Username = username;
      DisplayName = displayName;
      LastModificationDate = lastModificationDate;
      WorkParamsData = new WorkParamsData(hash, content);
    }

    public override string ToUriString()
    {
      string mangledDisplayName = DisplayName;
      if(mangledDisplayName != null)
      {
        mangledDisplayName = Uri.EscapeDataString(mangledDisplayName);
      }
      else
      {
        mangledDisplayName = "";
      }
      // A null display name gives an empty description parameter; the username is inserted without
      // escaping.
      return string.Format("dentalshare://{0}?hash={1}&description={2}", Username, Uri.EscapeDataString(Hash), mangledDisplayName);
    }

    public override object Clone()
    {
      WorkParamsInfoDentalShare wpshare = new WorkParamsInfoDentalShare();
      wpshare.Username = Username;
      wpshare.DisplayName = DisplayName;
      wpshare.CopyState(this);
      return wpshare;
    }
  }
}
