/*
 * Pairs a work definition with a practice, and carries work type and material strings plus a list
 * of tooth work parameters. The static Find helpers search any such parameter list. The overloads
 * that take a parameter object return null for a null parameter; otherwise they pass its ShortName
 * to the string overload. The string overload returns the first entry of the matching subtype
 * whose ParameterString equals that name, or null when none matches.
 */
namespace SylaNex.DataAccess.Model.Treatment;

using Base.WorkParameters.Model.Materials;
using Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using System.Collections.Generic;

/// <summary>
/// Class for accessing work definition template information
/// </summary>
public class CustomWorkDefinition {
    #region constructors
    public CustomWorkDefinition() {
    }

    public CustomWorkDefinition(WorkDefinition wdEntry, Practice practice) {
        WorkDefinitionEntry = wdEntry;
        Practice = practice;
    }
    #endregion

    #region accessor properties

    /// <summary>
    /// Only this class can assign Id, and neither constructor does, so it stays 0 unless set from
    /// inside.
    /// </summary>
    public virtual int Id { get => _id; private set => _id = value; }

    public virtual WorkDefinition WorkDefinitionEntry {
        get => _wdEntry;
        set => _wdEntry = value;
    }

    public virtual Practice Practice {
        get => _practice;
        set => _practice = value;
    }

    public string WorkTypeString { get => _wtString; set => _wtString = value; }

    public string MaterialString { get => _matString; set => _matString = value; }

    /// <summary>
    /// Starts as an empty list, so ParamList is non-null until the setter assigns something else.
    /// </summary>
    private IList<AToothWorkParameter> _paramList = new List<AToothWorkParameter>();

    public virtual IList<AToothWorkParameter> ParamList {
        get => _paramList;
        set => _paramList = value;
    }

    public static TextualToothWorkParameter FindTextualParameter(TextualParameter p, IList<AToothWorkParameter> list) {
        if (p == null) {
            return null;
        }
        return FindTextualParameter(p.ShortName, list);
    }

    public static TextualToothWorkParameter FindTextualParameter(string TextParamString, IList<AToothWorkParameter> list) {
        // Copies the list into a List to use its Find method. A match needs both the concrete
        // textual subtype and an exact, case-sensitive string equality, and the first such entry
        // wins.
        List<AToothWorkParameter> pList = new List<AToothWorkParameter>(list);
        return (TextualToothWorkParameter)pList.Find(delegate(AToothWorkParameter pL) {
            return pL is TextualToothWorkParameter && (pL as TextualToothWorkParameter).ParameterString == TextParamString;
        });
    }

    public static NumericToothWorkParameter FindNumericParameter(NumericParameter p, IList<AToothWorkParameter> list) {
        if (p == null) {
            return null;
        }
        return FindNumericParameter(p.ShortName, list);
    }

    public static NumericToothWorkParameter FindNumericParameter(string NumParamString, IList<AToothWorkParameter> list) {
        List<AToothWorkParameter> pList = new List<AToothWorkParameter>(list);
        // Same search as the textual overload, limited to numeric parameters, and it returns null
        // when nothing matches.
        return (NumericToothWorkParameter)pList.Find(delegate(AToothWorkParameter pL) {
            return pL is NumericToothWorkParameter && (pL as NumericToothWorkParameter).ParameterString == NumParamString;
        });
    }

    #endregion

    #region private attributes
    private int _id;
    private Practice _practice;
    private WorkDefinition _wdEntry;
    private string _wtString, _matString;
    #endregion
}
