/*
 * Wraps an XML element with no namespace as a typed object that has two string children, ShortName
 * and DisplayHint, read and written through the LinqToXsd base class. The static constructor fills
 * a name-to-type table once, before any instance exists. The library then reads that table through
 * the explicit IXMetaData members to map child elements. The explicit cast lifts an existing
 * XElement into this type.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Linq;
using System.Diagnostics;
using Xml.Schema.Linq;

public class MaterialPropertyXML : XTypedElement, IXMetaData
{
	/// <summary>
	/// Conversion goes through the shared type manager, so this is the way in when a caller holds a
	/// raw XElement rather than a typed parent property.
	/// </summary>
	public static explicit operator MaterialPropertyXML(XElement xe)
	{
		return XTypedServices.ToXTypedElement<MaterialPropertyXML>(xe, LinqToXsdTypeManager.Instance);
	}
	
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static Dictionary<XName, Type> localElementDictionary;
	
	/// <summary>
	/// Runs once before first use; a repeated key in BuildElementDictionary would make
	/// Dictionary.Add throw here and leave the type unusable.
	/// </summary>
	static MaterialPropertyXML()
	{
		localElementDictionary = new Dictionary<XName, Type>();
		BuildElementDictionary();
	}
	
	public MaterialPropertyXML()
	{ }
	
	public string ShortName
	{
		get
		{
			// Names use the empty namespace, so a ShortName child placed in any namespace is not
			// matched by this lookup.
			return XTypedServices.ParseValue<string>(GetElement(XName.Get("ShortName", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
		}
		set
		{
			SetElement(XName.Get("ShortName", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
		}
	}
	
	public string DisplayHint
	{
		get
		{
			return XTypedServices.ParseValue<string>(GetElement(XName.Get("DisplayHint", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
		}
		set
		{
			SetElement(XName.Get("DisplayHint", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype);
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
			return XName.Get("MaterialPropertyXML", "");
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
		return XTypedServices.CloneXTypedElement<MaterialPropertyXML>(this);
	}
	
	private static void BuildElementDictionary()
	{
		localElementDictionary.Add(XName.Get("ShortName", ""), typeof(String));
		localElementDictionary.Add(XName.Get("DisplayHint", ""), typeof(String));
	}
	
	/// <summary>
	/// The default model declares no child sequence, unlike the nested translation types in
	/// WorkParameterDB.
	/// </summary>
	ContentModelEntity IXMetaData.GetContentModel()
	{
		return ContentModelEntity.Default;
	}
}
