/*
 * Maps a WorkParameterDB XML document onto typed objects. The root holds two string children, five
 * typed section elements and a three-level translation tree, and it can be loaded from and saved
 * to files, writers and strings. Each class fills a static name-to-type table in its static
 * constructor, and the nested classes also build a sequence content model; both reach LinqToXsd
 * through the explicit IXMetaData members. Data flows from Load or Parse into the root, then
 * through TranslationContainers to TranslationContainer items carrying a languageId attribute, and
 * on to Translation items holding Keyword and Text. Getters read the underlying XML on each call,
 * except the list properties, which cache a list object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Linq;
using System.Diagnostics;
using System.Xml;
using System.IO;
using Xml.Schema.Linq;

public class WorkParameterDB : XTypedElement, IXMetaData
{
	/// <summary>
	/// Wraps an already-parsed XElement as the root type through the shared type manager; Load and
	/// Parse are the ways in from a file or text.
	/// </summary>
	public static explicit operator WorkParameterDB(XElement xe)
	{
		return XTypedServices.ToXTypedElement<WorkParameterDB>(xe, LinqToXsdTypeManager.Instance);
	}
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static Dictionary<XName, Type> localElementDictionary;
	
	/// <summary>
	/// Fills the root's child-name table once, before any instance exists; each Add needs a
	/// distinct name, or the static constructor throws and the type cannot be initialized.
	/// </summary>
	static WorkParameterDB()
	{
		localElementDictionary = new Dictionary<XName, Type>();
		BuildElementDictionary();
	}
	
	public WorkParameterDB()
	{ }
	/// <summary>
	/// Wrapper for the TranslationContainers element, whose only child kind is a repeated
	/// TranslationContainer.
	/// </summary>
	public class TranslationContainersLocalType : XTypedElement, IXMetaData
	{
		public static explicit operator TranslationContainersLocalType(XElement xe)
		{
			return XTypedServices.ToXTypedElement<TranslationContainersLocalType>(xe, LinqToXsdTypeManager.Instance);
		}
		
		/// <summary>
		/// Cached list over TranslationContainer children; it stays null until the property is
		/// first read or assigned.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private XTypedList<TranslationContainerLocalType> TranslationContainerField;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static Dictionary<XName, Type> localElementDictionary;
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static ContentModelEntity contentModel;
		
		static TranslationContainersLocalType()
		{
			localElementDictionary = new Dictionary<XName, Type>();
			BuildElementDictionary();
			// A sequence with one named entry gives the library TranslationContainer as the only
			// child of this element.
			contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {new NamedContentModelEntity(XName.Get("TranslationContainer", ""))});
		}
		
		public TranslationContainersLocalType()
		{ }
		/// <summary>
		/// Groups the translations for one languageId: an attribute plus repeated Translation
		/// children.
		/// </summary>
		public class TranslationContainerLocalType : XTypedElement, IXMetaData
		{
			public static explicit operator TranslationContainerLocalType(XElement xe)
			{
				return XTypedServices.ToXTypedElement<TranslationContainerLocalType>(xe, LinqToXsdTypeManager.Instance);
			}
			
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private XTypedList<TranslationLocalType> TranslationField;
			
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private static Dictionary<XName, Type> localElementDictionary;
			
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private static ContentModelEntity contentModel;
			
			static TranslationContainerLocalType()
			{
				localElementDictionary = new Dictionary<XName, Type>();
				BuildElementDictionary();
				contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {new NamedContentModelEntity(XName.Get("Translation", ""))});
			}
			
			public TranslationContainerLocalType()
			{ }
			/// <summary>
			/// A single Keyword and Text pair; its content model lists Keyword before Text, which
			/// gives the library the order of these two children.
			/// </summary>
			public class TranslationLocalType : XTypedElement, IXMetaData
			{
				public static explicit operator TranslationLocalType(XElement xe)
				{
					return XTypedServices.ToXTypedElement<TranslationLocalType>(xe, LinqToXsdTypeManager.Instance);
				}
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				private static Dictionary<XName, Type> localElementDictionary;
				
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				private static ContentModelEntity contentModel;
				
				static TranslationLocalType()
				{
					localElementDictionary = new Dictionary<XName, Type>();
					BuildElementDictionary();
					contentModel = new SequenceContentModelEntity(new ContentModelEntity[] {new NamedContentModelEntity(XName.Get("Keyword", "")), new NamedContentModelEntity(XName.Get("Text", ""))});
				}
				
				public TranslationLocalType()
				{ }
				/// <summary>
				/// Read from the wrapped XML on every call, so edits made through the raw element
				/// show up here without a refresh.
				/// </summary>
				public string Keyword
				{
					get
					{
						return XTypedServices.ParseValue<string>(GetElement(XName.Get("Keyword", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
					}
					set
					{
						SetElement(XName.Get("Keyword", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
					}
				}
				
				public string Text
				{
					get
					{
						return XTypedServices.ParseValue<string>(GetElement(XName.Get("Text", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
					}
					set
					{
						SetElement(XName.Get("Text", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
					}
				}
				
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				Dictionary<XName, Type> IXMetaData.LocalElementsDictionary
				{
					get
					{
						return localElementDictionary;
					}
				}
				
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				XName IXMetaData.SchemaName
				{
					get
					{
						return XName.Get("Translation", "");
					}
				}
				
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				SchemaOrigin IXMetaData.TypeOrigin
				{
					get
					{
						return SchemaOrigin.LocalElement;
					}
				}
				
				[DebuggerBrowsable(DebuggerBrowsableState.Never)]
				ILinqToXsdTypeManager IXMetaData.TypeManager
				{
					get
					{
						return LinqToXsdTypeManager.Instance;
					}
				}
				
				public override XTypedElement Clone()
				{
					return XTypedServices.CloneXTypedElement<TranslationLocalType>(this);
				}
				
				private static void BuildElementDictionary()
				{
					localElementDictionary.Add(XName.Get("Keyword", ""), typeof(String));
					localElementDictionary.Add(XName.Get("Text", ""), typeof(String));
				}
				
				ContentModelEntity IXMetaData.GetContentModel()
				{
					return contentModel;
				}
			}
			/// <summary>
			/// Unlike the other string members, languageId lives in an attribute on
			/// TranslationContainer, so it uses Attribute and SetAttribute instead of the element
			/// calls.
			/// </summary>
			public string languageId
			{
				get
				{
					return XTypedServices.ParseValue<string>(Attribute(XName.Get("languageId", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
				}
				set
				{
					SetAttribute(XName.Get("languageId", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
				}
			}
			
			/// <summary>
			/// The getter builds the list lazily on first read, bound to this element and the
			/// Translation name, so callers get a non-null list to add to.
			/// </summary>
			public IList<TranslationLocalType> Translation
			{
				get
				{
					if ((TranslationField == null))
					{
						TranslationField = new XTypedList<TranslationLocalType>(this, LinqToXsdTypeManager.Instance, XName.Get("Translation", ""));
					}
					return TranslationField;
				}
				set
				{
					// Assigning null only drops the cached list object; the next read builds a new
					// one over the same child name.
					if ((value == null))
					{
						TranslationField = null;
					}
					else
					{
						// The first assignment creates the list from the given items through
						// Initialize. Later assignments keep the existing list object and replace
						// its contents with SetList, so a list reference taken earlier remains the
						// property's list.
						if ((TranslationField == null))
						{
							TranslationField = XTypedList<TranslationLocalType>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("Translation", ""));
						}
						else
						{
							XTypedServices.SetList(TranslationField, value);
						}
					}
				}
			}
			
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			Dictionary<XName, Type> IXMetaData.LocalElementsDictionary
			{
				get
				{
					return localElementDictionary;
				}
			}
			
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			XName IXMetaData.SchemaName
			{
				get
				{
					return XName.Get("TranslationContainer", "");
				}
			}
			
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			SchemaOrigin IXMetaData.TypeOrigin
			{
				get
				{
					return SchemaOrigin.LocalElement;
				}
			}
			
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			ILinqToXsdTypeManager IXMetaData.TypeManager
			{
				get
				{
					return LinqToXsdTypeManager.Instance;
				}
			}
			
			public override XTypedElement Clone()
			{
				return XTypedServices.CloneXTypedElement<TranslationContainerLocalType>(this);
			}
			
			private static void BuildElementDictionary()
			{
				// Maps Translation children to the innermost nested type, so the library wraps
				// them as TranslationLocalType.
				localElementDictionary.Add(XName.Get("Translation", ""), typeof(TranslationContainersLocalType.TranslationContainerLocalType.TranslationLocalType));
			}
			
			ContentModelEntity IXMetaData.GetContentModel()
			{
				return contentModel;
			}
		}
		
		/// <summary>
		/// Same lazy-list pattern as Translation, one level up: a read creates the list, null
		/// clears the cache, and a non-null value either initializes the list or replaces its
		/// contents.
		/// </summary>
		public IList<TranslationContainerLocalType> TranslationContainer
		{
			get
			{
				if ((TranslationContainerField == null))
				{
					TranslationContainerField = new XTypedList<TranslationContainerLocalType>(this, LinqToXsdTypeManager.Instance, XName.Get("TranslationContainer", ""));
				}
				return TranslationContainerField;
			}
			set
			{
				if ((value == null))
				{
					TranslationContainerField = null;
				}
				else
				{
					if ((TranslationContainerField == null))
					{
						TranslationContainerField = XTypedList<TranslationContainerLocalType>.Initialize(this, LinqToXsdTypeManager.Instance, value, XName.Get("TranslationContainer", ""));
					}
					else
					{
						XTypedServices.SetList(TranslationContainerField, value);
					}
				}
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		Dictionary<XName, Type> IXMetaData.LocalElementsDictionary
		{
			get
			{
				return localElementDictionary;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		XName IXMetaData.SchemaName
		{
			get
			{
				return XName.Get("TranslationContainers", "");
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		SchemaOrigin IXMetaData.TypeOrigin
		{
			get
			{
				return SchemaOrigin.LocalElement;
			}
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		ILinqToXsdTypeManager IXMetaData.TypeManager
		{
			get
			{
				return LinqToXsdTypeManager.Instance;
			}
		}
		
		public override XTypedElement Clone()
		{
			return XTypedServices.CloneXTypedElement<TranslationContainersLocalType>(this);
		}
		
		private static void BuildElementDictionary()
		{
			localElementDictionary.Add(XName.Get("TranslationContainer", ""), typeof(TranslationContainersLocalType.TranslationContainerLocalType));
		}
		
		ContentModelEntity IXMetaData.GetContentModel()
		{
			return contentModel;
		}
	}
	
	/// <summary>
	/// Name and HelpLink are plain child elements whose text is parsed as an XSD string on each
	/// read.
	/// </summary>
	public string Name
	{
		get
		{
			return XTypedServices.ParseValue<string>(GetElement(XName.Get("Name", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
		}
		set
		{
			SetElement(XName.Get("Name", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
		}
	}
	
	public string HelpLink
	{
		get
		{
			return XTypedServices.ParseValue<string>(GetElement(XName.Get("HelpLink", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
		}
		set
		{
			SetElement(XName.Get("HelpLink", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
		}
	}
	
	/// <summary>
	/// Section getters fetch the child by name and cast it to the section type; setters hand the
	/// typed object to SetElement under this root.
	/// </summary>
	public WorkTypes WorkTypes
	{
		get
		{
			return ((WorkTypes)(GetElement(XName.Get("WorkTypes", ""))));
		}
		set
		{
			SetElement(XName.Get("WorkTypes", ""), value);
		}
	}
	
	public TreatmentParameterList TreatmentParameterList
	{
		get
		{
			return ((TreatmentParameterList)(GetElement(XName.Get("TreatmentParameterList", ""))));
		}
		set
		{
			SetElement(XName.Get("TreatmentParameterList", ""), value);
		}
	}
	
	public JobCustomInfoFields JobCustomInfoFields
	{
		get
		{
			return ((JobCustomInfoFields)(GetElement(XName.Get("JobCustomInfoFields", ""))));
		}
		set
		{
			SetElement(XName.Get("JobCustomInfoFields", ""), value);
		}
	}
	
	public MaterialsXML Materials
	{
		get
		{
			return ((MaterialsXML)(GetElement(XName.Get("Materials", ""))));
		}
		set
		{
			SetElement(XName.Get("Materials", ""), value);
		}
	}
	
	public ParameterViewConfigurationXML ParameterViewConfiguration
	{
		get
		{
			return ((ParameterViewConfigurationXML)(GetElement(XName.Get("ParameterViewConfiguration", ""))));
		}
		set
		{
			SetElement(XName.Get("ParameterViewConfiguration", ""), value);
		}
	}
	
	/// <summary>
	/// Entry into the translation tree; for example,
	/// root.TranslationContainers.TranslationContainer[0].Translation[0].Text reaches the first
	/// text of the first container.
	/// </summary>
	public TranslationContainersLocalType TranslationContainers
	{
		get
		{
			return ((TranslationContainersLocalType)(GetElement(XName.Get("TranslationContainers", ""))));
		}
		set
		{
			SetElement(XName.Get("TranslationContainers", ""), value);
		}
	}
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	Dictionary<XName, Type> IXMetaData.LocalElementsDictionary
	{
		get
		{
			return localElementDictionary;
		}
	}
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	XName IXMetaData.SchemaName
	{
		get
		{
			return XName.Get("WorkParameterDB", "");
		}
	}
	
	/// <summary>
	/// Element origin marks the root as a top-level schema element, while each nested class here
	/// reports LocalElement.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	SchemaOrigin IXMetaData.TypeOrigin
	{
		get
		{
			return SchemaOrigin.Element;
		}
	}
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	ILinqToXsdTypeManager IXMetaData.TypeManager
	{
		get
		{
			return LinqToXsdTypeManager.Instance;
		}
	}
	
	/// <summary>
	/// All three Save overloads write Untyped, the XElement this object wraps, so what gets written
	/// is whatever the typed properties have set on it.
	/// </summary>
	public void Save(String xmlFile)
	{
		XTypedServices.Save(xmlFile, Untyped);
	}
	
	public void Save(TextWriter tw)
	{
		XTypedServices.Save(tw, Untyped);
	}
	
	public void Save(XmlWriter xmlWriter)
	{
		XTypedServices.Save(xmlWriter, Untyped);
	}
	
	/// <summary>
	/// Load reads a file and Parse reads a string; each returns the root typed as WorkParameterDB.
	/// </summary>
	public static WorkParameterDB Load(string xmlFile)
	{
		return XTypedServices.Load<WorkParameterDB>(xmlFile);
	}
	
	public static WorkParameterDB Parse(string xml)
	{
		return XTypedServices.Parse<WorkParameterDB>(xml);
	}
	
	public override XTypedElement Clone()
	{
		return XTypedServices.CloneXTypedElement<WorkParameterDB>(this);
	}
	
	/// <summary>
	/// One entry per child name. Materials and ParameterViewConfiguration map to classes whose
	/// names differ from the element names, so lookups go by element name, not class name.
	/// </summary>
	private static void BuildElementDictionary()
	{
		localElementDictionary.Add(XName.Get("Name", ""), typeof(String));
		localElementDictionary.Add(XName.Get("HelpLink", ""), typeof(String));
		localElementDictionary.Add(XName.Get("WorkTypes", ""), typeof(WorkTypes));
		localElementDictionary.Add(XName.Get("TreatmentParameterList", ""), typeof(TreatmentParameterList));
		localElementDictionary.Add(XName.Get("JobCustomInfoFields", ""), typeof(JobCustomInfoFields));
		localElementDictionary.Add(XName.Get("Materials", ""), typeof(MaterialsXML));
		localElementDictionary.Add(XName.Get("ParameterViewConfiguration", ""), typeof(ParameterViewConfigurationXML));
		localElementDictionary.Add(XName.Get("TranslationContainers", ""), typeof(WorkParameterDB.TranslationContainersLocalType));
	}
	
	/// <summary>
	/// The root returns the default model, while the nested translation types return their own
	/// sequence models.
	/// </summary>
	ContentModelEntity IXMetaData.GetContentModel()
	{
		return ContentModelEntity.Default;
	}
}
