/*
 * Loads work parameters from an XML file and writes them back. The constructor checks the file's
 * XML signature, reads its bytes, creates a default database on disk if the file is missing and
 * creation was requested, and then calls Init. Init stores a base64 hash and a new WorkParamsData,
 * and can also parse the document. SaveInternal writes the current document to disk, serializes it
 * again in memory and reruns Init, so the hash and content match what was written. ToUriString
 * turns the full path into a file URI, relative to the default root unless the database path is
 * raw rooted.
 */
using System;
using System.IO;
using System.Xml;
using SylaNex.DataAccess.Model.Treatment;
using SylaNex.DentalObjects.Utils;
using welnodor.Maintenance;
using DentalConfig;
using DentalConfig.Crypto;
using SylaNex.DentalObjects;
using System.Diagnostics;

namespace SylaNex.DataAccess.Model
{
  /// <summary>
  /// Local-Work-Params loaded from a file. Uri: file://{PATH}, relative to the default work params root
  /// unless the work params DB path is raw rooted.
  /// </summary>
  /// 
  public class WorkParamsInfoLocal : WorkParamsInfo
  {
    public string Name
    {
      get
      {
        // The name comes from FileName and is null when FileName is null or empty.
        return GetHistoryId(FileName);
      }
    }

    public string FileName { [DebuggerStepThrough]get; private set;  }

    public string FullFileName
    {
      get
      {
        var f = FileName;
        // A null or empty name is returned as is, without path resolution.
        if(string.IsNullOrEmpty(f))
        {
          return f;
        }
        // A relative name is resolved against ConfigDir; for example "wp\\a.xml" with ConfigDir
        // "C:\\cfg" gives "C:\\cfg\\wp\\a.xml".
        if(!Path.IsPathRooted(f))
        {
          return Path.GetFullPath(Path.Combine(Config.ApplicationSettings.ConfigDir, f));
        }
        return f;
      }
    }

    protected override string GetDescription()
    {
      return Config.ApplicationSettings.WorkParamsDBTranslateProviderName(Name);
    }

    protected override string GetHistoryId()
    {
      return Name;
    }

    public static string GetHistoryId(string filename)
    {
      if(String.IsNullOrEmpty(filename))
      {
        return null;
      }
      return WorkParamsHelper.GetNameFromFileName(filename);
    }

    private WorkParamsInfoLocal() { }

    public override string ToUriString()
    {
      string pathOnly = FullFileName;
      if (!Config.ApplicationSettings.IsWorkParamsDBRawRooted)
      {
        var fp = pathOnly;
        var dir = Config.ApplicationSettings.WorkParamsDBDefaultRoot;
        if (!dir.EndsWith("\\"))
          dir += "\\";
        var baseURI = new Uri(dir);
        pathOnly = baseURI.MakeRelativeUri(new Uri(fp)).ToString().Replace('/', '\\');
      }
      return string.Format("file://{0}", pathOnly);
    }

    protected override void SaveInternal()
    {
      if(XmlDocument != null && FullFileName != null)
      {
        EllaZoInfo.StatisticsLogUsage("SaveWorkParamsDB");
        EllaZoInfo.StatisticsLogUsage("SaveWorkParamsDB_" + Path.GetFileName(FullFileName));

        // HashSHA1 is still computed from the cached content loaded before this save.
        EllaZoInfo.StatisticsLogUsage("SaveWorkParamsDBHash_" + HashSHA1);
        EllaZoInfo.StatisticsLogUsage("SaveWorkParamsDBHashByName_" + HashSHA1 + "_" + Path.GetFileName(FullFileName));

        // The file is written first, so if the in-memory serialization below fails, the disk holds
        // the new state but the cached hash and content are not updated.
        XmlDocument.Save(FullFileName);

        // serialize to memory and create hash
        byte[] content = null;
        try
        {
          using(MemoryStream m = new MemoryStream())
          {
            using(StreamWriter w = new StreamWriter(m))
            {
              // serialize to memory
              XmlDocument.Save(w);
              m.Seek(0, SeekOrigin.Begin);
              content = m.ToArray();
              // no fallback required - exception required
            }
          }
        }
        catch(Exception ex)
        {
          // should never fail if validation is functional
          ErrorReporting.HandleException(new Exception("Error saving WorkParamsInfo", ex));
          return;
        }

        // § invalidates cache §
        ClearCachedData();
        // init from content
        Init(content, DateTime.Now, false);
      }
    }

    internal static WorkParamsInfo FromFile(string fileName, bool createIfNotFound, bool needWriteAccess)
    {
      // This overload does not ignore signature check failures.
      return FromFile(fileName, createIfNotFound, needWriteAccess, false);
    }

    internal static WorkParamsInfo FromFile(string fileName, bool createIfNotFound, bool needWriteAccess, bool ignoreSignatureCheckFailure)
    {
      WorkParamsInfoLocal wpInfo = new WorkParamsInfoLocal(fileName, createIfNotFound, needWriteAccess, ignoreSignatureCheckFailure);
      return wpInfo;
    }

    private WorkParamsInfoLocal(string fileName, bool createIfNotFound, bool needWriteAccess, bool ignoreSignatureCheckFailure)
    {
      var signatureFileCondition = true;

      var checkOk = XMLSignatures.XMLSignatureCheckWithRef(fileName, _marker, true);

      // signatureFileCondition is always true here, so the constructor throws only when the check
      // fails and ignoreSignatureCheckFailure is false.
      if(!(signatureFileCondition && (ignoreSignatureCheckFailure || checkOk)))
      {
        throw new WorkParamsSignatureMismatchException(ConfigBase.Translation["SignatureVerificationWorkParamsError"]);
      }

      if(ignoreSignatureCheckFailure && !checkOk)
      {
        Trace.WriteLine("Signature verification failed, but user forced to ignore it");
      }

      // Store file name
      FileName = fileName;

      // Get file timestamp
      FileInfo fi = new FileInfo(fileName);

      bool notFound = false;
      byte[] content = null;
      // Try to read from file
      try
      {
        content = ReadBytesFromFile(fileName, needWriteAccess);
      }
      catch(NotFoundException)
      {
        // A NotFoundException from ReadBytesFromFile marks the file as missing and is not thrown
        // any further.
        notFound = true;
      }
      catch(Exception)
      {
        throw;
      }

      // If the file is missing and creation was not requested, content stays null and is passed to
      // Init as it is.
      if(notFound && createIfNotFound)
      {
        // try to create on disk
        try
        {
          CreateOnDisk(fileName);
          content = ReadBytesFromFile(fileName, needWriteAccess);
        }
        catch(Exception)
        {
          throw;
        }
      }

      // Init from content
      Init(content, fi.LastWriteTimeUtc, true);

      // only store call if loaded successfully from disk (some SCE vars) - §6 Historyliste workflow
      if (WorkParamsData != null && !notFound && content != null)
      {
        // Usage is logged only for a file that already existed, not for one created just now.
        EllaZoInfo.StatisticsLogUsage("LoadWorkParamsDBHash_" + HashSHA1);
        EllaZoInfo.StatisticsLogUsage("LoadWorkParamsDBHashByName_" + HashSHA1 + "_" + Path.GetFileName(fileName));
      }
    }

    /// <summary>
    /// Creates the directory when it is missing, then writes a new, empty WorkParameterDB to
    /// fileName.
    /// </summary>
    private bool CreateOnDisk(string fileName)
    {
      bool filecreated = false;
      WorkParameterDB pDB = new WorkParameterDB();
      string directory = Path.GetDirectoryName(fileName);
      bool directoryOK = true;

      // Create directory, if necessary
      if(!Directory.Exists(directory))
      {
        try
        {
          DirectoryInfo di = Directory.CreateDirectory(directory);
          directoryOK = (di != null && di.Exists);
        }
        catch(Exception)
        {
          throw;
        }
      }

      if(directoryOK)
      {
        // Now create file & write empty worparamsdb
        pDB.Save(fileName);

        filecreated = true;
      }
      return filecreated;
    }

    private byte[] ReadBytesFromFile(string fileName, bool needWriteAccess)
    {
      byte[] content = null;
      // Try to read bytes
      try
      {
        // FileShare.ReadWrite lets other handles keep the file open, and write access is requested
        // only when needWriteAccess is set.
        using(FileStream fs = new FileStream(fileName, FileMode.Open, needWriteAccess ? FileAccess.ReadWrite : FileAccess.Read, FileShare.ReadWrite))
        {
          // The buffer is sized to the whole file, so files of 2 GB or more do not fit the int
          // cast.
          int length = (int)fs.Length;
          content = new byte[length];
          fs.Read(content, 0, length);
        }
      }
      catch(XmlException parseExc)
      {
        throw new ParseException(ConfigBase.Translation["WorkParamsParseError"], parseExc);
      }
      // checked exceptions
      catch(ArgumentNullException argExcNull)
      {
        // Framework exceptions are mapped to the module's own types: invalid or unsupported paths
        // become InvalidNameException, a missing file or directory becomes NotFoundException, and
        // denied access becomes AccessException.
        throw new InvalidNameException("", argExcNull);
      }
      catch(ArgumentException argExc)
      {
        throw new InvalidNameException("", argExc);
      }
      catch(PathTooLongException pathExcLong)
      {
        throw new InvalidNameException("", pathExcLong);
      }
      catch(NotSupportedException notSuppExc)
      {
        throw new InvalidNameException("", notSuppExc);
      }
      catch(DirectoryNotFoundException dirNotFoundExc)
      {
        throw new NotFoundException("", dirNotFoundExc);
      }
      catch(FileNotFoundException fileNotFoundExc)
      {
        throw new NotFoundException("", fileNotFoundExc);
      }
      catch(UnauthorizedAccessException unauthExc)
      {
        throw new AccessException("", unauthExc);
      }
      catch(System.Security.SecurityException secExc)
      {
        throw new AccessException("", secExc);
      }
      catch(Exception)
      {
        throw;
      }

      return content;
    }

    /// <summary>
    /// Setting WorkParamsData clears the cached XML document. With updateXmlDoc set to true, the
    /// content is parsed at once and validated if validation is enabled, and invalid content
    /// throws. With false, the content is parsed again on the next XmlDocument access.
    /// </summary>
    private void Init(byte[] content, DateTime lastModificationDate, bool updateXmlDoc)
    {
      // compute hash
      byte[] rawHash = WorkParamsInfoHelper.ComputeHash(content);
      // encode hash as base64
      SetHashInternal(Convert.ToBase64String(rawHash));

      // Hash returns the internal hash set just above, so WorkParamsData is built with the newly
      // computed value.
      WorkParamsData = new WorkParamsData(Hash, content);
      LastModificationDate = lastModificationDate;

      if(updateXmlDoc)
        SetXmlDocumentInternal(content);
    }

    /// <summary>
    /// The private constructor skips the signature check and file read. CopyState assigns the XML
    /// document by reference, so the clone and the original share the same document object.
    /// </summary>
    public override object Clone()
    {
      WorkParamsInfoLocal wpl = new WorkParamsInfoLocal();
      wpl.FileName = FileName;
      wpl.CopyState(this);
      return wpl;
    }
  }
}
