using SylaNex.DentalObjects.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Schema;
using DentalConfig;
using DentalConfig.Utils;
using System.Reflection;
using SylaNex.DentalObjects;

namespace SylaNex.DataAccess.Model
{
  using SylaNex.DataAccess.Model.Treatment;
  using System.Diagnostics;

  /// <summary>
  /// Work parameters data class encapsulating the logical information about the work parameters.
  /// This class is exchanged with the web/store.
  /// </summary>
  public abstract class WorkParamsInfo : ICloneable, ITranslator
  {

    #region + constants

    /// <summary>
    /// File name matched case-insensitively against OEMSignature.FileNames in Signature, and passed
    /// to XMLSignatures.XMLSignatureCheckWithRef when a local file is loaded.
    /// </summary>
    public const string _marker = "WorkParamsDB.xml";

    #endregion + constants

    #region + members

    /// <summary>
    /// The work parameters data object that holds the raw information in its transportable form.
    /// </summary>
    private WorkParamsData _workParamsData;

    /// <summary>
    /// Translation provider for the <see cref="DentalConfig.I18nProvider"/> method.
    /// </summary>
    private I18nProvider _i18nProvider;


    /// <summary>
    /// Translation provider for the <see cref="DentalConfig.I18nProvider"/> method. Independent of the language of the application.
    /// </summary>
    private I18nProvider _i18nProviderInvariant;

    /// <summary>
    /// Cached raw content of the work parameters.
    /// </summary>
    private byte[] _content;

    /// <summary>
    /// Internally set hash of the work parameters.
    /// </summary>
    private string _hash;

    #endregion + members

    #region + ctor

    /// <summary>
    /// hidden ctor
    /// </summary>
    protected WorkParamsInfo()
    {
    }

    #endregion + ctor

    #region + properties

    /// <summary>
    /// Gets or sets the id of the work parameters in the local database.
    /// Needed for deletion of a local work parameters entry.
    /// This implicitly becomes some kind of <b>primary</b> key (it must not be a foreign key)!
    /// </summary>
    public int Id
    {
      get;
      set;
    }

    /// <summary>
    /// Gets a human readable description of the instance. E.g. for GUI elements.
    /// May be changed in future versions.
    /// </summary>
    public string Description
    {
      get { return GetDescription(); }
    }

    /// <summary>
    /// Gets the history id part. May be <code>null</code> if there's no associated history for specific instances.
    /// </summary>
    public string HistoryId
    {
      get { return GetHistoryId(); }
    }

    /// <summary>
    /// Gets or sets the work parameters data. Setting invalidates cached data like content.
    /// </summary>
    public WorkParamsData WorkParamsData
    {
      get
      {
        return _workParamsData;
      }
      // The parsed document and the cached bytes are cleared before the new data is stored. The
      // next XmlDocument read then reparses from the new content instead of returning the old
      // tree.
      protected set
      {
        // invalidate structure data
        XmlDocInternal = null;
        _content = null;

        _workParamsData = value;
      }
    }

    public DateTime LastModificationDate
    {
      get
      {
        return _lastModificationDate;
      }
      protected set
      {
        _lastModificationDate = value;
      }
    }

    private XRootNamespace _xmlDocField;
    private DateTime _lastModificationDate = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    
    /// <summary>
    /// Every assignment rebuilds both translation providers from this document's own translation
    /// containers, so translations always follow the current tree. Null clears them, and
    /// TranslateOrNull then uses only ConfigBase.Translation.
    /// </summary>
    private XRootNamespace XmlDocInternal
    {
      get
      {
        return _xmlDocField;
      }
      set
      {
        if(value != null)
        {
          // The first provider uses the application language. The second takes the container whose
          // languageId is null or empty, and is used for keywords the language lacks.
          _i18nProvider = CreateI18nProvider(value.WorkParameterDB, Config.ApplicationSettings.LanguageId);
          _i18nProviderInvariant = CreateI18nProvider(value.WorkParameterDB, null);
        }
        else
        {
          _i18nProvider = null;
          _i18nProviderInvariant = null;
        }
        _xmlDocField = value;
      }
    }

    /// <summary>
    /// Return the root element of the work parameters data XML, these are of the type
    /// XRootNamespace as defined in workparams.xsd.
    /// </summary>
    public XRootNamespace XmlDocument
    {
      // Parsed lazily from Content on first access, so parse or schema validation errors are
      // thrown from this getter. Returns null only when no WorkParamsData is set.
      get
      {
        if(XmlDocInternal != null)
        {
          return XmlDocInternal;
        }

        // need to parse xml content and create the document
        if(WorkParamsData != null)
        {
          SetXmlDocumentInternal(Content);

          return XmlDocInternal;
        }

        return null;
      }
    }

    /// <summary>
    /// Requires a loaded document: XmlDocument.XDocument is dereferenced before the static
    /// overload's null check.
    /// </summary>
    public XmlReader GetFilterXmlReader()
    {
      return GetFilterXmlReader(XmlDocument.XDocument);
    }

    /// <summary>
    /// Returns a reader over the first MaterialFilterDefinition under the root's Materials element.
    /// Returns null when the document or the element is absent. The caller closes the reader.
    /// </summary>
    public static XmlReader GetFilterXmlReader(XDocument doc)
    {
      if(doc != null)
      {
        // nameof ties the element name to the class name, so renaming MaterialFilterDefinition
        // changes this XPath.
        var materialFilterDefinition = doc.Root.XPathSelectElement($"./Materials/{nameof(MaterialFilterDefinition)}");
        if(materialFilterDefinition != null)
        {
          return materialFilterDefinition.CreateReader();
        }
      }
      return null;
    }

    /// <summary>
    /// Enhanced name of the work parameters DB if given, null otherwise.
    /// </summary>
    public string NameExtended
    {
      get
      {
        var rootDoc = XmlDocument;
        if(rootDoc != null && rootDoc.WorkParameterDB != null)
        {
          return rootDoc.WorkParameterDB.Name;
        }
        return null;
      }
      // Silently ignored when no document or WorkParameterDB exists. It changes only the in-memory
      // tree until Save is called.
      set
      {
        var rootDoc = XmlDocument;
        if(rootDoc != null && rootDoc.WorkParameterDB != null)
        {
          rootDoc.WorkParameterDB.Name = value;
        }
      }
    }

    /// <summary>
    /// Returns the enhanced name of the configuration (or the description if name is null).
    /// </summary>
    public string NameExtendedOrDescription
    {
      get
      {
        return NameExtended ?? Description;
      }
    }

    /// <summary>
    /// Optional URI that specifies a custom help page
    /// to be shown when the help button is clicked
    /// (even if display of the built-in help not allowed due to security settings).
    /// </summary>
    public string HelpLink
    {
      get
      {
        var rootDoc = XmlDocument;
        if(rootDoc != null && rootDoc.WorkParameterDB != null)
        {
          return rootDoc.WorkParameterDB.HelpLink;
        }
        return null;
      }
      set
      {
        var rootDoc = XmlDocument;
        if(rootDoc != null && rootDoc.WorkParameterDB != null)
        {
          rootDoc.WorkParameterDB.HelpLink = value;
        }
      }
    }

    /// <summary>
    /// Same precondition as GetFilterXmlReader: a document must be loaded.
    /// </summary>
    public bool IsMaterialFilterEmbedded
    {
      get
      {
        return GetIsMaterialFilterEmbedded(XmlDocument.XDocument);
      }
    }

    public static bool GetIsMaterialFilterEmbedded(XDocument doc)
    {
      return doc != null && doc.Root.XPathSelectElement($"./Materials/{nameof(MaterialFilterDefinition)}") != null;
    }

    /// <summary>
    /// Returns null when no filter is embedded. A load failure propagates, and the reader is closed
    /// either way.
    /// </summary>
    public MaterialFilterDefinition GetMaterialFilters()
    {
      var materialFilters = GetFilterXmlReader();
      if(materialFilters != null)
      {
        try
        {
          return MaterialFilterDefinition.Load(materialFilters);
        }
        catch
        {
          throw;
        }
        finally
        {
          try
          {
            materialFilters.Close();
          }
          catch{}
        }
      }
      return null;
    }

    /// <summary>
    /// Returns the work parameters description section for the managed work parameters database.
    /// 
    /// Note, that the work params description element content is not verified via XMLDSIG and may be adapted after signing content.
    /// </summary>
    public WorkParamsDescription WorkParamsDescription
    {
      // Deserialization errors are only traced and yield null, so null means either absent or
      // unreadable.
      get
      {
        WorkParamsDescription desc = null;
        var doc = XmlDocument;
        if(doc != null)
        {
          var wpIntRoot = doc.XDocument.Root.XPathSelectElement("./WorkParamsDBInfo");
          if(wpIntRoot != null)
          {
            using(var r = wpIntRoot.CreateReader())
            {
              var ser = new XmlSerializer(typeof(WorkParamsDescription));
              try
              {
                desc = (WorkParamsDescription)ser.Deserialize(r);
              }
              catch(Exception e)
              {
                Trace.WriteLine(e.Message);
              }
            }
          }
        }
        return desc;
      }
    }

    /// <summary>
    /// Changes only the in-memory tree; Save persists it. Returns false when there is no document
    /// or no WorkParamsDBInfo element.
    /// </summary>
    public bool RemoveWorkParamsDescription()
    {
      var doc = XmlDocument;
      if(doc != null)
      {
        var wpIntRoot = doc.XDocument.Root.XPathSelectElement("./WorkParamsDBInfo");
        if(wpIntRoot != null)
        {
          wpIntRoot.Remove();
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Get the sort order of the materials as defined in the underlying work params DB.
    /// May return <code>null</code> if there is no sort order set.
    /// </summary>
    /// <returns>The list of material short names in the order no which they should be displayed in the GUI.</returns>
    public IList<string> GetMaterialSortOrder()
    {
      var doc = XmlDocument;
      if(doc != null)
      {
        var sortOrderElem = doc.XDocument.Root.XPathSelectElement("./Materials/MaterialSortOrderRaw");
        if(sortOrderElem != null)
        {
          var rawSortOrder = sortOrderElem.Value;
          if(!string.IsNullOrEmpty(rawSortOrder))
          {
            // Entries are split on newlines, trimmed, and blanks are dropped. Example:
            // "\r\n\t\tA1\r\n\t\tB2\r\n" gives ["A1", "B2"]. An element holding only whitespace
            // gives an empty list, not null.
            var matIds = rawSortOrder.Split(new string[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries)
              .Select((key) => key.Trim())
              .Where((mId) => mId != string.Empty)
              .ToList();
            return matIds;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Sets or replaces the sort order of the materials in the source XML.
    /// The XML is serialized to the underlying file.
    /// </summary>
    /// <param name="materialShortNames">List of material short names to set the sort order to. <code>Null</code> is interpreted as empty list.</param>
    public void SetMaterialSortOrder(IList<string> materialShortNames)
    {
      // Does nothing when no document is loaded. A created element may not satisfy the schema.
      // Save can be vetoed by OnBeforeSave, which leaves the change only in memory.
      var doc = XmlDocument;
      if(doc != null)
      {
        var sortOrderElem = doc.XDocument.Root.XPathSelectElement("./Materials/MaterialSortOrderRaw");
        if(sortOrderElem == null)
        {
          // try to create element (even if XML schema may not be satisified)
          sortOrderElem = new XElement("MaterialSortOrderRaw");
          var materials = doc.XDocument.Root.XPathSelectElement("./Materials");
          if(materials == null)
          {
            // try to create materials element and add sort order node w/o xml schema validation
            doc.XDocument.Root.Add(new XElement("Materials", sortOrderElem));
          }
          else
          {
            materials.Add(sortOrderElem);
          }
        }
        if(sortOrderElem != null)
        {
          // For ["A1", "B2"] this writes a newline, "\t\tA1", a newline, "\t\tB2" and a newline.
          // GetMaterialSortOrder reads that back as the same list. Null or empty input writes a
          // single newline, which reads back as an empty list.
          string rawSortOrder = Environment.NewLine;
          if(materialShortNames != null)
          {
            foreach(string mId in materialShortNames)
            {
              rawSortOrder += "\t\t" + mId + Environment.NewLine;
            }
          }
          sortOrderElem.Value = rawSortOrder;
          Save();
        }
      }
    }

    /// <summary>
    /// Any deserialization failure is swallowed and returns null, the same as a missing
    /// MaterialListLayout. ShowMaterialName is inverted into HideMaterialName.
    /// </summary>
    public MaterialConfigLayoutInfo GetMaterialConfigLayoutInfo()
    {
      var doc = XmlDocument;
      if(doc != null)
      {
        var layoutInfoElement = doc.XDocument.Root.XPathSelectElement("./Materials/MaterialListLayout");
        if(layoutInfoElement != null)
        {
          try
          {
            var ser = new XmlSerializer(typeof(Base.WorkParameters.Model.Materials.MaterialListLayout));
            Base.WorkParameters.Model.Materials.MaterialListLayout layoutInfo = null;
            using(var r = layoutInfoElement.CreateReader())
            {
              layoutInfo = (Base.WorkParameters.Model.Materials.MaterialListLayout)ser.Deserialize(r);
            }
            if(layoutInfo != null)
            {
              return new MaterialConfigLayoutInfo()
              {
                HideMaterialName = !layoutInfo.ShowMaterialName,
                Columns = layoutInfo.Columns,
                RowHeight = layoutInfo.RowHeight,
                ShowShadow = layoutInfo.ShowShadow
              };
            }
          }
          catch { }
        }
      }
      return null;
    }

    #endregion + properties

    #region + fcts

    /// <summary>
    /// Gets the work parameters raw content. Returns cached content if possible.
    /// </summary>
    protected byte[] Content
    {
      // While WorkParamsData is set, the bytes are fetched from its ContentUnzipped on every read
      // and stored in _content.
      get
      {
        if(WorkParamsData != null)
        {
          _content = WorkParamsData.ContentUnzipped;
        }
        return _content;
      }
    }

    /// <summary>
    /// Returns same as <see cref="ToUriString"/>.
    /// </summary>
    /// <returns>The work parameters uri part as string.</returns>
    public override string ToString()
    {
      return ToUriString();
    }

    /// <summary>
    /// Gets the (md5) hash of the work parameters data.
    /// </summary>
    public string Hash
    {
      // A hash set through SetHashInternal takes precedence over WorkParamsData.Hash.
      // ClearCachedData drops it.
      get
      {
        if(_hash != null)
        {
          return _hash;
        }
        else if(WorkParamsData != null)
        {
          return WorkParamsData.Hash;
        }

        return null;
      }
    }

    /// <summary>
    /// Returns the SHA1 hash of the underlying work parameters content.
    /// </summary>
    public string HashSHA1
    {
      // Base64 of the 20-byte SHA-1 digest, so always 28 characters. It is recomputed on every
      // access and used in statistics keys.
      get
      {
        if(Content == null)
        {
          return null;
        }

        return Convert.ToBase64String(SHA1.Create().ComputeHash(Content));
      }
    }

    /// <summary>
    /// Clears only the hash override and the byte cache. The parsed document and the translation
    /// providers stay.
    /// </summary>
    public void ClearCachedData()
    {
      _hash = null;
      _content = null;
    }

    /// <summary>
    /// Expects in a cached state per design.
    /// </summary>
    /// <returns>The signature XML text from the checked XML configuration document or <code>null</code> if no or no valid signature is found.</returns>
    public string Signature
    {
      // Checks only when ForceSignatureCheck is set, or when a public key is configured and the
      // marker file is listed. Exactly one SignatureValue is accepted; zero or several are logged
      // and yield null. Exceptions are also logged and yield null, so callers cannot tell absent
      // from failed.
      get
      {
        string signatureValue = null;
        if(Content == null)
        {
          return null;
        }
        try
        {
          bool signatureFileCondition = OEMSignature.FileNames != null && OEMSignature.FileNames.Contains(_marker, StringComparer.InvariantCultureIgnoreCase);
          bool haveAuthCertificate = !string.IsNullOrEmpty(OEMSignature.PublicKey);
          if(ForceSignatureCheck || (haveAuthCertificate && signatureFileCondition))
          {
            // local-name() matches Signature and SignatureValue in any namespace and at any depth.
            var sig = XmlDocument.XDocument.Root.XPathSelectElements("//*[local-name()='Signature']/*[local-name()='SignatureValue']");
            if(sig != null && sig.Count() == 1)
            {
              signatureValue = sig.First().Value;
            }
            else
            {
              ErrorReporting.AddSessionEvent(string.Format("No/multiple signatures found for material configuration {0}: {1}", ToUriString(), sig == null ? "-" : sig.Count().ToString()));
            }
          }
        }
        catch(Exception ex)
        {
          string msg = string.Format("Error checking signature of material configuration {0} - {1}:\r\n{2}", Description, ToUriString(), ex.GetExceptionMessageIncludingInnerExceptions());
          ErrorReporting.AddSessionEvent(msg);
          signatureValue = null;
        }
        return signatureValue;
      }
    }

    /// <summary>
    /// When true, Signature extracts a value even without a configured public key or a listed file
    /// name.
    /// </summary>
    public bool ForceSignatureCheck;

    /// <summary>
    /// Strips any signatures from underlying XDocument, calling Save() is required to persists the change.
    /// </summary>
    public void StripSignature()
    {
      if(XmlDocument != null)
      {
        // Removes only elements in the XML-DSig namespace. ToList takes a snapshot so removing
        // elements does not disturb the enumeration.
        foreach(var e in XmlDocument.XDocument.Descendants("{http://www.w3.org/2000/09/xmldsig#}Signature").ToList())
        {
          e.Remove();
        }
      }
    }

    /// <summary>
    /// Sets the hash of the ignored work parameters internally.
    /// </summary>
    /// <param name="hash">New hash.</param>
    protected void SetHashInternal(string hash)
    {
      _hash = hash;
    }

    /// <summary>
    /// Sets the work parameters document (XRootNamespace) from raw content internally. NotNull required, 
    /// exception is thrown if the raw content is invalid.
    /// </summary>
    /// <param name="content">New raw content.</param>
    protected void SetXmlDocumentInternal(byte[] content)
    {
      // The document is stored, and the translators rebuilt, before validation runs. A
      // WorkParamsValidationException therefore leaves the parsed tree in place.
      using(MemoryStream m = new MemoryStream(content))
      {
        using(StreamReader c = new StreamReader(m))
        {
          XmlDocInternal = XRootNamespace.Load(c);
        }
      }

      if(Config.ApplicationSettings.EnableWorkParamsValidation)
      {
        ValidateDocument();
      }
    }

    /// <summary>
    /// see http://msdn.microsoft.com/library/bb399182.aspx
    /// </summary>
    private void ValidateDocument()
    {
      // The schema is read from the embedded resource on every call. All problems, warnings
      // included, are collected and thrown together, so a single warning fails the load.
      var assembly = Assembly.GetExecutingAssembly();
      var schema = XmlSchema.Read(XmlReader.Create(assembly.GetManifestResourceStream("SylaNex.DentalObjects.workparams.xsd")), SchemaValidationCallback);

      var schemaSet = new XmlSchemaSet();
      schemaSet.Add(schema);

      var schemaValidationException = new WorkParamsValidationException();

      XmlDocInternal.XDocument.Validate(schemaSet, (sender, args) => schemaValidationException.Items.Add(new WorkParamsValidationException.WorkParamsValidationProblem(args.Severity == XmlSeverityType.Error ? WorkParamsValidationException.WorkParamsValidationProblem.ProblemType.Error : WorkParamsValidationException.WorkParamsValidationProblem.ProblemType.Warning, args.Message, sender.ToString())));
      if (schemaValidationException.Items.Any()) throw schemaValidationException;
    }

    /// <summary>
    /// Invoked only for errors in the embedded schema itself, not in the validated document.
    /// </summary>
    private void SchemaValidationCallback(object sender, ValidationEventArgs args)
    {
      System.Diagnostics.Debugger.Break();
      throw new Exception("workparams schema is not valid. Validation exception message:\n\n" + args.Message + "\n\nLine number:\n" + args.Exception.LineNumber);
    }

    #endregion + fcts

    #region + static

    /// <summary>
    /// The default work parameters.
    /// </summary>
    public static WorkParamsInfo Default
    {
      [System.Diagnostics.Contracts.Pure]
      get;
      set;
    }

    /// <summary>
    /// Gets a copy of the work parameters for temporary manipulation and usage.
    /// Returns null if there are no valid work parameters defined.
    /// </summary>
    /// <returns></returns>
    public static WorkParamsInfo GetDefaultCopy()
    {
      // Returns null when Default is null. CopyState shares the parsed document object, so tree
      // edits on the copy also reach Default.
      return WorkParamsInfo.Default == null ? null : (WorkParamsInfo)WorkParamsInfo.Default.Clone();
    }

    #endregion + static

    #region + protected fcts

    public event Func<bool> OnBeforeSave;

    /// <summary>
    /// A handler returning false cancels silently. With several subscribers, only the last
    /// handler's result counts.
    /// </summary>
    public void Save()
    {
      if(OnBeforeSave != null)
      {
        if(!OnBeforeSave())
        {
          //handler says we are not allowed to save -> return
          return;
        }
      }
      SaveInternal();
    }

    /// <summary>
    /// Gets a human readable description string of the work parameters information.
    /// E.g. for GUI elements. May be changed in future versions.
    /// </summary>
    /// <returns></returns>
    protected abstract string GetDescription();

    /// <summary>
    /// Get the history id. May be null if the work parameters has no specific history id.
    /// </summary>
    /// <returns>The history identifier or <c>null</c>.</returns>
    protected abstract string GetHistoryId();

    /// <summary>
    /// Saves the instance(s) work parameters data in an instance specific way.
    /// Implementing methods must throw an exception on fails.
    /// </summary>
    /// <returns></returns>
    /// <exception cref="WorkParamsSaveException"></exception>
    protected virtual void SaveInternal()
    {
    }

    #endregion + protected fcts

    #region + internal fcts

    /// <summary>
    /// Copies references. Assigning XmlDocInternal rebuilds providers, which are then overwritten
    /// with the source's. _hash is not copied, so the clone reports WorkParamsData.Hash.
    /// </summary>
    internal void CopyState(WorkParamsInfo wpInfo)
    {
      _workParamsData = wpInfo._workParamsData;
      _content = wpInfo._content;
      XmlDocInternal = wpInfo.XmlDocInternal;
      _i18nProvider = wpInfo._i18nProvider;
      _i18nProviderInvariant = wpInfo._i18nProviderInvariant;
      LastModificationDate = wpInfo.LastModificationDate;
    }

    #endregion + internal fcts

    public abstract string ToUriString();

    public abstract object Clone();

    /// <summary>
    /// Lookup order: the document's application-language translations, then its language-neutral
    /// ones, then ConfigBase.Translation. Returns null if s is null or all three miss.
    /// </summary>
    public string TranslateOrNull(string s)
    {
      if(s == null)
        return null;
      string translatedString = null;
      // point to work params level
      if(_i18nProvider == null || _i18nProvider.TryTranslate(s, ref translatedString) == false)
      {
        // fall back to invariant culture for keywords, which are not given for specific language
        if(_i18nProviderInvariant == null || _i18nProviderInvariant.TryTranslate(s, ref translatedString) == false)
        {
          // fall back to application settings (e.g. unit tests, m2 manual, etc.)
          if(ConfigBase.Translation.TryTranslate(s, ref translatedString) == false)
            return null;
        }
      }
      return translatedString;
    }

    private static I18nProvider CreateI18nProvider(WorkParameterDB db, string languageId)
    {
      I18nProvider i18n = new I18nProvider();
      if(db.TranslationContainers != null)
      {
         // SingleOrDefault throws when two containers share a language. That failure surfaces from
         // the XmlDocInternal assignment and aborts loading.
         var tc = db.TranslationContainers.TranslationContainer.SingleOrDefault(x => languageId == null ? String.IsNullOrEmpty(x.languageId) : x.languageId == languageId);
         if(tc != null)
         {
            i18n.AddTranslationsManually(tc.Translation.Select(x => new Translation { Keyword = x.Keyword, Text = x.Text }).ToList());
         }
      }
      return i18n;
    }
  }
}
