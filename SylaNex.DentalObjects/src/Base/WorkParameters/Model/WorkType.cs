/*
 * Describes a kind of dental work, identified by ShortName for equality and hashing. Its name and
 * tooltip come from the translation keys "<ShortName>.WorkDescription" and "<ShortName>.ToolTip",
 * and its icon comes from the icon store with a default fallback. It holds capability flags and
 * three parameter lists that are created empty on first read. It also holds UsedMaterials, a list
 * of WorkDefinitions that pair a material with their own material-dependent parameter lists. The
 * RemoveNotContained methods keep these two levels in step: a parameter dropped from the work type
 * is also dropped, by short name, from each WorkDefinition. The GetWorkDefinition lookups find
 * entries by material short name.
 */
namespace SylaNex.Base.WorkParameters.Model
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using DentalConfig;

    using System.Windows.Media.Imaging;

    using SylaNex.Base.WorkParameters.Model.Materials;
    using SylaNex.Base.WorkParameters.Model.Treatment.Parameters;
    using SylaNex.DentalObjects.Model;

    using DentalObjects.Model;

    #endregion

    [System.Serializable]
    public class WorkType
    {
        #region Fields

        [System.NonSerialized]
        internal readonly TranslatableProperty<WorkType> TranslatableWorkName;
        [System.NonSerialized]
        internal readonly TranslatableProperty<WorkType> TranslatableToolTip;

        private IList<NumericWorkTypeParameter> _numWTParams;

        private IList<NumericEnumWorkTypeParameter> _numEnumWTParams;

        private IList<TextualWorkTypeParameter> _textWTParams;

        private IDictionary<string, string> _workProperties;

        private string _WorkParams;

        private string _WorkParamsFile;

        #endregion

        #region Ctor

        public WorkType()
        {
            this.TranslatableWorkName = new TranslatableProperty<WorkType>(this, x => TranslateKey(x.ShortName), x => x.ShortName);
            // The second lambda yields an empty string for every work type, whereas for the name
            // the second lambda gives the short name.
            this.TranslatableToolTip = new TranslatableProperty<WorkType>(this, x => x.ShortName + ".ToolTip", _ => string.Empty);
        }

        #endregion

        #region Properties

        public string ShortName { get; set; }

        public String WorkName
        {
            get
            {
                return this.TranslatableWorkName.Value;
            }
        }

        public BitmapSource Image
        {
            get
            {
                // Tries "<ShortName>.WorkType" first and then "Default.WorkType"; for example,
                // "Crown" looks for "Crown.WorkType" first. It returns null when ShortName is
                // empty or when neither icon exists.
                if (string.IsNullOrEmpty(this.ShortName))
                {
                    return null;
                }
                foreach (string name in new[] { this.ShortName + ".WorkType", "Default.WorkType" })
                {
                    if (ConfigBase.Icon.ContainsIconForIndex(name))
                    {
                        return ConfigBase.Icon[name];
                    }
                }
                return null;
            }
        }

        public static string TranslateKey(string ShortName)
        {
            return ShortName + ".WorkDescription";
        }

        public static string Translate(string shortName)
        {
            // Uses the same key as WorkName, so static callers get the same text without an
            // instance; the short name is returned if TryTranslate leaves the by-ref value
            // unchanged.
            string translationKey = TranslateKey(shortName);
            string translation = shortName;
            ConfigBase.Translation.TryTranslate(translationKey, ref translation);
            return translation;
        }

        public String ToolTip
        {
            get
            {
                return this.TranslatableToolTip.Value;
            }
        }

        public bool ConnectorPossible { get; set; }

        public bool ConnectorCanConnectThrough { get; set; }

        public bool AutoConnector { get; set; }

        public bool SeparateGingivaScanPossible { get; set; }

        public bool ExcludeInMultiDieMode { get; set; }

        public bool ImplantPossible { get; set; }

        public bool RequiresAdvancedModule { get; set; }

        public IList<NumericWorkTypeParameter> NumericWorkTypeParameters
        {
            get
            {
                if (_numWTParams == null)
                {
                    _numWTParams = new List<NumericWorkTypeParameter>();
                }
                return _numWTParams;
            }
            set
            {
                _numWTParams = value;
            }
        }

        public IList<NumericEnumWorkTypeParameter> NumericEnumWorkTypeParameters
        {
            get
            {
                if (_numEnumWTParams == null)
                {
                    _numEnumWTParams = new List<NumericEnumWorkTypeParameter>();
                }
                return _numEnumWTParams;
            }
            set
            {
                _numEnumWTParams = value;
            }
        }

        public IList<TextualWorkTypeParameter> TextualWorkTypeParameters
        {
            get
            {
                if (_textWTParams == null)
                {
                    _textWTParams = new List<TextualWorkTypeParameter>();
                }
                return _textWTParams;
            }
            set
            {
                _textWTParams = value;
            }
        }

        /// <summary>
        /// Unlike the parameter lists, this is not created lazily, and the removal and lookup
        /// methods below enumerate it, so it must be set before they need it.
        /// </summary>
        public IList<WorkDefinition> UsedMaterials { get; set; }

        public virtual IDictionary<string, string> WorkProperties
        {
            get
            {
                // Can be null: unlike the parameter lists, it is not created on first read.
                return _workProperties;
            }
            set
            {
                _workProperties = value;
            }
        }

        public virtual string WorkParamString
        {
            get
            {
                // A null value, whether initial or set, is stored as empty on the next read, so
                // this never returns null.
                if (this._WorkParams == null)
                {
                    this._WorkParams = string.Empty;
                }
                return this._WorkParams;
            }
            set
            {
                this._WorkParams = value;
            }
        }

        public virtual string WorkParamsFileString
        {
            get
            {
                // Follows the same null-to-empty rule as WorkParamString.
                if (this._WorkParamsFile == null)
                {
                    this._WorkParamsFile = string.Empty;
                }
                return this._WorkParamsFile;
            }
            set
            {
                this._WorkParamsFile = value;
            }
        }

        #endregion

        #region Methods

        public NumericWorkTypeParameter FindNumericParameter(NumericParameterRanged p)
        {
            // Searches a copy of the list and returns the first entry whose Parameter equals p, or
            // null; the overloads differ only in which list they search.
            return this.NumericWorkTypeParameters.ToList().Find(pL => pL.Parameter.Equals(p));
        }

        public NumericEnumWorkTypeParameter FindNumericParameter(NumericParameterEnumerative p)
        {
            return this.NumericEnumWorkTypeParameters.ToList().Find(pL => pL.Parameter.Equals(p));
        }

        public TextualWorkTypeParameter FindTextualParameter(TextualParameter p)
        {
            return this.TextualWorkTypeParameters.ToList().Find(pL => pL.Parameter.Equals(p));
        }

        public void RemoveNotContainedNumericParameters(IList<NumericParameter> paramList)
        {
            // Entries are collected first and removed afterwards, because removing from a List
            // while a foreach walks it throws InvalidOperationException.
            IList<NumericWorkTypeParameter> toRemove = new List<NumericWorkTypeParameter>();
            foreach (NumericWorkTypeParameter p in this.NumericWorkTypeParameters)
            {
                // Membership uses paramList's own Contains, so the result depends on how the
                // parameter type defines equality.
                if (!paramList.Contains(p.Parameter))
                {
                    toRemove.Add(p);
                }
            }
            foreach (NumericWorkTypeParameter param in toRemove)
            {
                this.NumericWorkTypeParameters.Remove(param);
                // Example: with own parameters A, B, C and a paramList of A and C, B is removed
                // here, and then the first entry named B is removed from each WorkDefinition's
                // numeric list; only one match per definition goes.
                foreach (WorkDefinition wd in this.UsedMaterials)
                {
                    NumericWorkTypeParameter ip = wd.NumericMaterialDependendParams.FirstOrDefault(p => p.Parameter.ShortName == param.ShortName);
                    if (ip != null)
                    {
                        wd.NumericMaterialDependendParams.Remove(ip);
                    }
                }
            }
        }

        public void RemoveNotContainedNumericEnumParameters(IList<NumericParameterEnumerative> paramList)
        {
            List<NumericEnumWorkTypeParameter> toRemove = new List<NumericEnumWorkTypeParameter>();
            foreach (NumericEnumWorkTypeParameter p in this.NumericEnumWorkTypeParameters)
            {
                // Applies the same two-phase pruning as for numeric parameters, checked against
                // the enumerative parameter list.
                if (!paramList.Contains(p.Parameter))
                {
                    toRemove.Add(p);
                }
            }
            foreach (NumericEnumWorkTypeParameter param in toRemove)
            {
                this.NumericEnumWorkTypeParameters.Remove(param);
                foreach (WorkDefinition wd in this.UsedMaterials)
                {
                    // Matches the entry's Parameter.ShortName against the removed entry's
                    // ShortName, not by reference.
                    NumericEnumWorkTypeParameter ip = wd.NumericEnumMaterialDependendParams.FirstOrDefault(p => p.Parameter.ShortName == param.ShortName);
                    if (ip != null)
                    {
                        wd.NumericEnumMaterialDependendParams.Remove(ip);
                    }
                }
            }
        }

        public void RemoveNotContainedTextualParameters(IList<TextualParameter> paramList)
        {
            IList<TextualWorkTypeParameter> toRemove = new List<TextualWorkTypeParameter>();
            foreach (TextualWorkTypeParameter p in this.TextualWorkTypeParameters)
            {
                // Applies the same pruning to textual parameters, and each WorkDefinition's
                // textual list loses its first entry with the removed short name.
                if (!paramList.Contains(p.Parameter))
                {
                    toRemove.Add(p);
                }
            }
            foreach (TextualWorkTypeParameter param in toRemove)
            {
                this.TextualWorkTypeParameters.Remove(param);
                foreach (WorkDefinition wd in this.UsedMaterials)
                {
                    TextualWorkTypeParameter ip = wd.TextualMaterialDependendParams.FirstOrDefault(p => p.Parameter.ShortName == param.ShortName);
                    if (ip != null)
                    {
                        wd.TextualMaterialDependendParams.Remove(ip);
                    }
                }
            }
        }

        public WorkDefinition GetWorkDefinition(Material m)
        {
            // Matches by material short name, so a different Material instance with an equal name
            // finds the same definition; returns null when none matches.
            return UsedMaterials.FirstOrDefault(wdItem => wdItem.Material.ShortName == m.ShortName);
        }

        public WorkDefinition GetWorkDefinition(string m)
        {
            return UsedMaterials.FirstOrDefault(wdItem => wdItem.Material.ShortName == m);
        }

        public List<WorkDefinition> GetWorkDefinitionsByCompatibleMaterialId(string compMatId)
        {
            // Skips materials with no compatible-ID set rather than failing on them; the result is
            // a new list, which is empty when nothing matches.
            return this.UsedMaterials.Where(b => b.Material.CompatibleMaterialIds != null && b.Material.CompatibleMaterialIds.Contains(compMatId)).ToList();
        }

        #endregion

        #region Overrides

        public override bool Equals(object obj)
        {
            var wtType = obj as WorkType;
            if (wtType == null)
            {
                return false;
            }
            // Equality rests on ShortName alone, matching GetHashCode, so work types with the same
            // short name are treated as one in sets and dictionary keys.
            return this.ShortName.Equals(wtType.ShortName);
        }

        public override int GetHashCode()
        {
            return this.ShortName.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", ShortName, WorkName);
        }

        #endregion
    }
}
