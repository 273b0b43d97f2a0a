/*
 * Represents one piece of dental work on a tooth. It holds a work type and a material, each kept
 * both as a short-name string and as an object loaded on demand, plus lists of tooth-level and
 * material-level parameters, shade strings and a bitmask of flags. The objects are fetched through
 * the DAO factory handed to UpdateWorkParams, which also clears the cached objects and passes the
 * factory on to each parameter. Clone, Equals and IsSameToothWork copy or compare by strings.
 * IsModificable and the legacy queries check parameters against the WorkDefinition that the work
 * type holds for the chosen material.
 */
using SylaNex.Base.WorkParameters;
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model;
using SylaNex.Base.WorkParameters.Model.Materials;
using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
using SylaNex.DataAccess.Model.Treatment.MaterialParameters;
using SylaNex.DataAccess.Model.Treatment.Parameters;
using SylaNex.Utils.BitMasking;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.DataAccess.Model.Treatment
{
    using DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory;

    public class ToothWork : ICloneable
    {

        /// <summary>
        /// Starts as NEW_ENTRY_ID (-1); Clone does not copy it, so every clone also starts with -1.
        /// </summary>
        private int _id = NEW_ENTRY_ID;
        private string _toothId;

        private bool _oldWork = false;

        public const int NEW_ENTRY_ID = -1;

        /// <summary>
        /// Holds all bit flags; MesialConnector is one bit of it, and the private Flags property
        /// exposes the raw long so Clone can copy every bit at once.
        /// </summary>
        private SylaNex.Utils.BitMasking.Bitmask _flags = new ToothWorkBitmask(); 

        /// <summary>
        /// _work and _material are caches resolved from _wtString and _matString; they stay null
        /// until a getter runs with a DAO factory set, unless assigned directly.
        /// </summary>
        private WorkType _work = null;
        private string _wtString;
        private SylaNex.Base.WorkParameters.Model.Materials.Material _material = null;
        private string _matString;
        /// <summary>
        /// Both lists start empty, but the Items and MaterialParameterList setters can replace
        /// them, including with null.
        /// </summary>
        private IList<AToothWorkParameter> _toothParams = new List<AToothWorkParameter>();
        private IList<ValuedAbstractMaterialParameter> _materialParams = new List<ValuedAbstractMaterialParameter>();

        /// <summary>
        /// Set only by UpdateWorkParams; while it is null, the WorkType and Material getters return
        /// only what was assigned directly.
        /// </summary>
        private DAOFactory _daoFactory; 

        internal int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public bool IsOldWork
        {
            get { return _oldWork; }
            set { _oldWork = value; }
        }

        public string ToothId
        {
            get { return _toothId; }
            set { _toothId = value; }
        }

        public WorkType WorkType
        {
            get
            {
                // Queries the DAO only when nothing is cached, a short name exists and a factory
                // is present; otherwise it returns the cache, which may be null.
                if (_work == null && _wtString != null && _daoFactory != null)
                {
                    _work = _daoFactory.WorkTypeDAO.GetItem(_wtString);
                }
                return _work;
            }
            set 
            { 
                // Assigning null clears the cache but keeps _wtString, so with a factory set the
                // next get loads the previous work type again.
                _work = value;
                if (value != null)
                {
                    _wtString = value.ShortName;
                }
            }
        }

        public string WorkTypeString
        {
            get { return _wtString; }
            // Changing the string does not clear a cached _work; the old object is returned until
            // UpdateWorkParams resets the cache.
            set { _wtString = value; }
        }

        public SylaNex.Base.WorkParameters.Model.Materials.Material Material
        {
            get {
                // Same lazy lookup as WorkType, through MaterialDAO keyed by _matString.
                if (_material == null && _matString != null && _daoFactory != null)
                {
                    _material = _daoFactory.MaterialDAO.GetItem(_matString);
                }
                return _material;
            }
            set { 
                // As with WorkType, assigning null leaves _matString in place, so a later get can
                // reload the old material.
                _material = value;
                if (value != null)
                {
                    _matString = value.ShortName;
                }
            }
        }

        public string MaterialString
        {
            get { return _matString; }
            // Like WorkTypeString, this does not reset a cached _material.
            set { _matString = value; }
        }

        public string WorkParams { get; set; }

        public string WorkParamsFile { get; set; }

        public Treatment Treatment { get; set; }

        /// <summary>
        /// Raw long value of the bitmask; it is private and read or written only by Clone.
        /// </summary>
        private long Flags
        {
            get { return _flags.Value; }
            set { _flags.Value = value; }
        }


        public bool MesialConnector
        {
            get { return _flags.IsOn(ToothWorkBitmask.MesialConnector); }
            set {
                if (value) _flags.SetOn(ToothWorkBitmask.MesialConnector);
                else _flags.SetOff(ToothWorkBitmask.MesialConnector);
            }
        }

        public string ToothShade { get; set; }
        public string ToothShadeIncisal { get; set; }
        public string ToothShadeGingival { get; set; }

        public IList<TextualToothWorkParameter> TextualParameters
        {
            get
            {
                // Builds a new list on each call, so adding to the result does not change Items; a
                // null Items list yields an empty list.
                IList<TextualToothWorkParameter> res = new List<TextualToothWorkParameter>();
                if (_toothParams != null)
                {
                    foreach (AToothWorkParameter p in _toothParams)
                    {
                        if (p is TextualToothWorkParameter)
                        {
                            res.Add(p as TextualToothWorkParameter);
                        }
                    }
                }
                return res;
            }
        }

        public IList<NumericToothWorkParameter> NumericParameters
        {
            get
            {
                IList<NumericToothWorkParameter> res = new List<NumericToothWorkParameter>();
                if (_toothParams != null)
                {
                    // OfType also yields a fresh list, filtered to numeric parameters in their
                    // stored order.
                    return _toothParams.OfType<NumericToothWorkParameter>().ToList();
                }
                return res;
            }
        }

        public IList<ValuedAbstractMaterialParameter> MaterialParameterList
        {

            // Returns the live list rather than a copy; it is null if the setter was given null.
            get { return _materialParams; }
            set { _materialParams = value; }
        }

        public object Clone()
        {
            // Only the strings are copied; the clone reloads WorkType and Material lazily once
            // UpdateWorkParams below gives it a factory. Id and Treatment are not copied.
            ToothWork res = new ToothWork();
            res.ToothId = ToothId;
            res.WorkTypeString = WorkTypeString;
            res.MaterialString = MaterialString;
            res.WorkParams = WorkParams;
            res.WorkParamsFile = WorkParamsFile;
            res.IsOldWork = IsOldWork;
            res.ToothShade = ToothShade;
            res.ToothShadeIncisal = ToothShadeIncisal;
            res.ToothShadeGingival = ToothShadeGingival;
            // A fresh list, so adding the copies below never touches this work's list.
            res.Items = new List<AToothWorkParameter>();
            res.Flags = Flags;
            res.MesialConnector = MesialConnector;

            if (_toothParams != null)
            {
                foreach (AToothWorkParameter atwp in _toothParams)
                {
                    res.Items.Add(atwp.CreateCopy());
                }
            }

            if (_materialParams != null)
            {
                foreach (ValuedAbstractMaterialParameter vamp in _materialParams)
                {
                    // Only ValuedTextualMaterialParameter entries are carried over; other material
                    // parameter kinds are left out of the clone. Each copy points at the clone
                    // through its ToothWork property.
                    if (vamp is ValuedTextualMaterialParameter)
                    {
                        ValuedTextualMaterialParameter vtmp = vamp as ValuedTextualMaterialParameter;
                        ValuedTextualMaterialParameter vtmp2 = new ValuedTextualMaterialParameter();
                        vtmp2.ParameterId = vtmp.ParameterId;
                        vtmp2.Parameter = vtmp.Parameter;
                        vtmp2.ValueString = vtmp.ValueString;
                        vtmp2.ToothWork = res;
                        res.MaterialParameterList.Add(vtmp2);
                    }
                }
            }

            // Must run after both lists are filled, so that the copied parameters are bound to the
            // same DAO factory as this work. With a null factory, the clone's WorkType and
            // Material getters return null until they are assigned.
            res.UpdateWorkParams(_daoFactory);

            return res;
        }

        public IList<AToothWorkParameter> Items
        {
            get { return _toothParams; }
            set { _toothParams = value; }
        }

        public void AddItem(AToothWorkParameter item)
        {
            // Recreates the list if the Items setter left it null.
            if (_toothParams == null)
            {
                _toothParams = new List<AToothWorkParameter>();
            }
            _toothParams.Add(item);
        }

        public override bool Equals(object obj)
        {
            // Compares string keys, not the loaded WorkType or Material objects; shades, flags,
            // IsOldWork and material parameters play no part.
            ToothWork other = obj as ToothWork;
            if (other == null) return false;

            if (ToothId != other.ToothId) return false;
            // string.Equals treats null and empty as different, whereas StringEquals below treats
            // them as equal for the parameter fields.
            if (!string.Equals(WorkTypeString, other.WorkTypeString)) return false;
            if (!string.Equals(MaterialString, other.MaterialString)) return false;
            if (!StringEquals(WorkParams, other.WorkParams)) return false;
            if (!StringEquals(WorkParamsFile, other.WorkParamsFile)) return false;
            if (!_toothParams.Equals(other._toothParams)) return false;

            return true;
        }

        private bool StringEquals(string s1, string s2)
        {
            // Null counts as empty, so StringEquals(null, "") is true, while "a" against "A" is
            // false because == compares ordinally.
            if (s1 == null)
            {
                s1 = "";
            }

            if (s2 == null)
            {
                s2 = "";
            }

            return s1 == s2;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // E.g. ToothId "11", work type "CR", material "ZR" with the connector bit set gives
            // "11:CR-ZR-C:Y"; null strings print as empty.
            return ToothId + ":" + WorkTypeString + "-" + MaterialString + "-C:" + (MesialConnector ? "Y" : "N" );
        }

        /// <summary>
        /// Vergleich von 2 ToothWorks. dabei werden aber im Gegensatz zur Methode <see cref="Equals"/> nicht 
        /// die Referenzen auf WorkType, Material, Items, ... der anderen ToothWork verglichen, sondern nur die Strings.
        /// Z.B. wenn man 2 unterschiedliche Items hat(bspw. bei den Teleskopkronen des Pontic und Pillar), aber die gleichen
        /// TreatmentParameter (=> Parameters migrated -> z.B. Teleskopverluste), dann sollen die ToothWork gleich sein.
        /// </summary>
        /// <param name="otherToothWork"></param>
        /// <returns></returns>
        public bool IsSameToothWork(ToothWork otherToothWork)
        {
            // A null string on exactly one side means a mismatch; two nulls pass on to the next
            // check.
            if (this.WorkTypeString == null && otherToothWork.WorkTypeString != null ||
                this.WorkTypeString != null && otherToothWork.WorkTypeString == null)
            {
                return false;
            }

            if (this.WorkTypeString != null && otherToothWork.WorkTypeString != null && !this.WorkTypeString.Equals(otherToothWork.WorkTypeString))
            {
                return false;
            }

            if (this.MaterialString == null && otherToothWork.MaterialString != null ||
                this.MaterialString != null && otherToothWork.MaterialString == null)
            {
                return false;
            }
            if (this.MaterialString != null && otherToothWork.MaterialString != null && !this.MaterialString.Equals(otherToothWork.MaterialString))
            {
                return false;
            }

            // Unlike the checks above, ToothId is compared by calling Equals on this side, so it
            // must not be null here.
            if (!this.ToothId.Equals(otherToothWork.ToothId)) return false;
            if (!StringEquals(this.WorkParams, otherToothWork.WorkParams)) return false;
            if (!StringEquals(this.WorkParamsFile, otherToothWork.WorkParamsFile)) return false;
            if (this.MesialConnector != otherToothWork.MesialConnector) return false;

            // A null list counts as zero items. The loop then looks up each of this work's numeric
            // and textual items in the other work, and items of other types are only counted.
            int myItems = this.Items == null ? 0 : this.Items.Count;
            int otherItems = otherToothWork.Items == null ? 0 : otherToothWork.Items.Count;
            if (myItems != otherItems) return false;
            foreach (AToothWorkParameter item in this.Items)
            {
                if (item is NumericToothWorkParameter)
                {
                    NumericToothWorkParameter sndWP = item as NumericToothWorkParameter;
                    // The lookup is by ParameterString rather than by position, so item order does
                    // not matter; IsTheSame then decides whether the found parameter matches.
                    NumericToothWorkParameter fstWP = CustomWorkDefinition.FindNumericParameter(sndWP.ParameterString, otherToothWork.Items);
                    if (fstWP == null)
                    {
                        return false;
                    }
                    if (!sndWP.IsTheSame(fstWP))
                    {
                        return false;
                    }
                }
                if (item is TextualToothWorkParameter)
                {
                    TextualToothWorkParameter sndWP = item as TextualToothWorkParameter;
                    TextualToothWorkParameter fstWP = CustomWorkDefinition.FindTextualParameter(sndWP.ParameterString, otherToothWork.Items);
                    if (fstWP == null)
                    {
                        return false;
                    }
                    if (!sndWP.IsTheSame(fstWP))
                    {
                        return false;
                    }
                }
            }

            // Counts must agree. Then each textual material parameter is matched by ShortName and
            // value, while other kinds only count toward the totals. SingleOrDefault throws if the
            // other work holds two textual parameters with the same ShortName.
            int myMatItems = this.MaterialParameterList == null ? 0 : this.MaterialParameterList.Count;
            int otherMatItems = otherToothWork.MaterialParameterList == null ? 0 : otherToothWork.MaterialParameterList.Count;
            if (myMatItems != otherMatItems) return false;
            foreach (ValuedAbstractMaterialParameter myMatParam in this.MaterialParameterList)
            {
                if ((myMatParam as ValuedTextualMaterialParameter) != null)
                {
                    ValuedTextualMaterialParameter myMatItem = (myMatParam as ValuedTextualMaterialParameter);
                    ValuedTextualMaterialParameter snd_matItem = otherToothWork.MaterialParameterList.OfType<ValuedTextualMaterialParameter>().SingleOrDefault(x => x.ShortName == myMatItem.ShortName);
                    if (snd_matItem == null)
                    {
                        return false;
                    }
                    if (snd_matItem.ValueString != myMatItem.ValueString)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Legacy Parameter sind z.B. Teleskopverlust. 
        /// Diese Methode prüft, ob die ToothWork verändert werden kann.
        /// Was die Bearbeitbarkeit einer ToothWork bedeutet: 
        ///     - Wenn auf der ToothWork Material = null, oder WorkType == null zutrifft,
        ///         oder wenn die ToothWork Legacy Material-Parameter enthält,
        ///     - oder wenn es NumericToothWorkParameter gibt, die auf der ToothWork gesetzt sind, aber im Material nicht definiert sind
        ///         oder deren Wert außerhalb des im Material hinterlegten Bereichs liegt,
        ///     - oder wenn es TextualToothWorkParameter gibt, deren TreatmentParameter oder Wert fehlt
        /// dann ist die ToothWork nicht änderbar. 
        /// </summary>
        /// <returns></returns>
        public bool IsModificable
        {
            get
            {
                // These getters may query the DAO; without both objects the work is reported as
                // not modifiable.
                if (WorkType == null) return false;
                if (Material == null) return false;

                bool modificable = true; //all legacy must be default

                // Any single legacy material parameter turns the result false; this loop needs
                // MaterialParameterList to be non-null.
                foreach (ValuedAbstractMaterialParameter vamp in MaterialParameterList)
                {
                    modificable &= !vamp.IsLegacy;
                }

                // Textual parameters named DieTextualParameterName are exempt; every other textual
                // parameter needs both a TreatmentParameter and a Value.
                modificable &= Items.Where(item => item is TextualToothWorkParameter).Cast<TextualToothWorkParameter>()
                        .Where(item => !Config.ApplicationSettings.DieTextualParameterName.Equals(item.ParameterString) && (item.TreatmentParameter == null || item.Value == null))
                        .Count() == 0;

                //Numerics sind legacy, wenn ein gesetzter Wert im Material entweder nicht definiert ist (für diese ToothWork)
                //oder größer/kleiner ist, als im entsprechenden Parameter des Materials bspw. zu große Veneerschichtdicke
                modificable &= Items.Where(item => item is NumericToothWorkParameter).Cast<NumericToothWorkParameter>()
                       .Where(numItem =>
                           {
                               // Returning true marks the parameter as offending; any offending
                               // numeric parameter makes the work non-modifiable.
                               if (numItem.TreatmentParameter == null) return true;

                               // Finds the WorkDefinition for this material by ShortName among the
                               // work type's materials; the first match wins.
                               WorkDefinition wdMat = WorkType.UsedMaterials.FirstOrDefault(wt => wt.Material.ShortName.Equals(Material.ShortName));
                               if (wdMat == null) return true;

                               // Only FindNumericParameter is consulted here, so a parameter the
                               // definition knows only as a numeric enum makes the work
                               // non-modifiable; IsLegacy accepts such parameters.
                               NumericWorkTypeParameter wdParam = wdMat.FindNumericParameter(numItem.TreatmentParameter);
                               if (wdParam == null) return true;

                               // Bounds are inclusive: with MinValue 0 and MaxValue 2, a value of
                               // 2.0 passes and 2.1 fails.
                               if ((double)numItem.Value > wdParam.MaxValue) return true;       //z.B. mehr als 2mm Veneerschichtdicke
                               if ((double)numItem.Value < wdParam.MinValue) return true;       //z.B. weniger als 0 mm Veneerschichtdicke

                               return false;
                           })
                       .Count() == 0;

                return modificable;
            }
        }

        /// <summary>
        /// Liste der gesetzten toothWork MaterialParams, die nicht laut dem WorkType/Material erlaubt sind,
        /// und für die nicht der Defaultparameter gesetzt ist.
        /// </summary>
        /// <returns></returns>
        public IList<ValuedAbstractMaterialParameter> GetLegacyMaterialParameters()
        {
            return MaterialParameterList.Where(matParam => matParam.IsLegacy).ToList();
        }

        /// <summary>
        /// Liste der gesetzten toothWork-Params (Textual/Numeric), die nicht laut dem WorkType/Material erlaubt sind oder 
        /// unterschiedliche Wertebereiche haben (bspw. Veneerschichtdicke im ToothWork ist größer als erlaubt),
        /// und für die nicht der Defaultparameter gesetzt ist.
        /// WARNING: ToothWorkParam.TreatmentParameter kann null sein!
        /// </summary>
        /// <returns></returns>
        public IList<AToothWorkParameter> GetLegacyToothWorkParameters()
        {

            // Without a work type or material every item counts as legacy, and the live Items list
            // itself is returned rather than a copy.
            if (WorkType == null || Material == null)
                return Items;
            else
                return Items.Where(item => IsLegacy(item)).ToList();
        }

        private bool IsLegacy(AToothWorkParameter param)
        {
            // If no definition exists for this material, every parameter is legacy, textual ones
            // included, even the die parameter.
            WorkDefinition wdMat = wdMat = WorkType.UsedMaterials.FirstOrDefault(wt => wt.Material.ShortName.Equals(Material.ShortName));
            if (wdMat == null)
            {
                //workDefinition-Material-combination does not exist!! --> WorkType not compatible
                return true;
            }

            if (param is TextualToothWorkParameter)
            {
                TextualToothWorkParameter textParam = param as TextualToothWorkParameter;
                if (textParam == null) return true;
                // Once a definition exists, the die parameter is never legacy. Any other textual
                // parameter is legacy if its TreatmentParameter or Value is missing, or if
                // GetTextualParams(false) has no entry with an equal Parameter. SingleOrDefault
                // throws if two entries match.
                return !Config.ApplicationSettings.DieTextualParameterName.Equals(textParam.ParameterString) && (textParam.TreatmentParameter == null || textParam.Value == null
                    || wdMat.GetTextualParams(false).SingleOrDefault(wdParam2 => wdParam2.Parameter.Equals(textParam.TreatmentParameter)) == null);
            }
            else if (param is NumericToothWorkParameter)
            {
                NumericToothWorkParameter numParam = param as NumericToothWorkParameter;
                if (numParam.TreatmentParameter == null) return true;

                // A range parameter is checked first; an enum parameter only needs to exist,
                // because its allowed values come from the definition.
                NumericWorkTypeParameter wdNumParam = wdMat.FindNumericParameter(numParam.TreatmentParameter);
                NumericEnumWorkTypeParameter wdNumEnumParam = wdMat.FindNumericEnumParameter(numParam.TreatmentParameter);
                if (wdNumParam == null && wdNumEnumParam == null)
                {
                    return true;
                }
                else if (wdNumParam != null)
                {
                    //check value for min/max
                    if ((double)numParam.Value > wdNumParam.MaxValue) return true;   //e.g. Veneerthickness too big
                    if ((double)numParam.Value < wdNumParam.MinValue) return true;   //e.g. Veneerthickness too small

                    return false; //exists in material definition, and value OK
                }
                else
                {
                    //just check if the key-value pair is defined in the work-definition, because otherwise there would be no discrete values to choose from
                    return false;
                }
            }
            else
            {
                // Any parameter that is neither textual nor numeric throws rather than being
                // classified.
                throw new ArgumentException("Cannot determine whether parameter is legacy. Parameter type is " + param.GetType().ToString());
            }
        }

        public bool ContainsTextualParameter(string textParamId)
        {
            // Matches ShortName case-insensitively with invariant culture; the first match counts,
            // so duplicates change nothing.
            TextualToothWorkParameter textParam = TextualParameters.FirstOrDefault(tp => tp.ShortName.Equals(textParamId, StringComparison.InvariantCultureIgnoreCase));

            return textParam != null;
        }

        public TextualToothWorkParameter GetTextualParameter(string textParamId)
        {
            // Same matching as ContainsTextualParameter; returns null when no parameter matches.
            return TextualParameters.FirstOrDefault(tp => tp.ShortName.Equals(textParamId, StringComparison.InvariantCultureIgnoreCase));
        }

        public NumericToothWorkParameter GetNumericParameter(string textParamId)
        {
            // Searches NumericParameters by ShortName, case-insensitively with invariant culture;
            // returns null when no parameter matches.
            return NumericParameters.FirstOrDefault(tp => tp.ShortName.Equals(textParamId, StringComparison.InvariantCultureIgnoreCase));
        }

        public void UpdateWorkParams(DAOFactory daoFactory)
        {
            // Clearing both caches makes WorkType and Material reload from their strings through
            // the new factory on next access.
            _daoFactory = daoFactory;
            _work = null;
            _material = null;

            // Both lists must be non-null here; every parameter is rebound to the same factory.
            foreach (AToothWorkParameter item in _toothParams)
            {
                item.UpdateWorkParams(daoFactory);
            }

            foreach (ValuedAbstractMaterialParameter item in _materialParams)
            {
                item.UpdateWorkParams(daoFactory);
            }
        }
    }
}
