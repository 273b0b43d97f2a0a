/*
 * Gives typed access to an element whose own text holds a double value and which carries a Keyword
 * attribute, reading and writing both through LINQ to XSD with XSD built-in datatypes. The
 * IXMetaData members report the schema name, a fragment origin and the shared type manager, and
 * since the element has only simple content its content model is the default one.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Xml.Linq;
using System.Xml.Schema;

using Xml.Schema.Linq;

#region Global suppression(s)
#pragma warning disable 1591
#pragma warning disable 1570
#pragma warning disable 1572
#endregion

public class DoubleEnumValueXML : XTypedElement, IXMetaData
{
    public static explicit operator DoubleEnumValueXML(System.Xml.Linq.XElement xe) { return XTypedServices.ToXTypedElement<DoubleEnumValueXML>(xe, LinqToXsdTypeManager.Instance); }
    public DoubleEnumValueXML() : base() { }

    public double TypedValue
    {
        // Parses the element's own text with xs:double rules, for example "1.5E2" gives 150.
        get { return XTypedServices.ParseValue<double>(this.Untyped, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Double).Datatype); }
        set { SetValue(value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.Double).Datatype); }
    }

    public string Keyword
    {
        // Keyword is an unqualified attribute, matching the empty namespace passed to XName.Get.
        get { return XTypedServices.ParseValue<string>(Attribute(XName.Get("Keyword", "")), XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype); }
        set { SetAttribute(XName.Get("Keyword", ""), value, XmlSchemaType.GetBuiltInSimpleType(XmlTypeCode.String).Datatype); }
    }
    #region IXMetaData Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    XName IXMetaData.SchemaName
    {
        get { return XName.Get("DoubleEnumValueXML", ""); }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    SchemaOrigin IXMetaData.TypeOrigin
    {
        get { return SchemaOrigin.Fragment; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    ILinqToXsdTypeManager IXMetaData.TypeManager
    {
        get { return LinqToXsdTypeManager.Instance; }
    }

    #endregion

    public override XTypedElement Clone()
    {
        return XTypedServices.CloneXTypedElement<DoubleEnumValueXML>(this);
    }

    #region Private members

    ContentModelEntity IXMetaData.GetContentModel()
    {
        // There are no child elements, so no sequence model is needed.
        return ContentModelEntity.Default;
    }

    #endregion
}

#region Global suppression(s)
#pragma warning restore 1591
#pragma warning restore 1570
#pragma warning restore 1572
#endregion
