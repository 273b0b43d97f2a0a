/*
 * Models one bridge as an inclusive range of ADA tooth numbers, stored in either order, and
 * exposes that range as ADA integers or as FDI strings. WireUp must run before the tooth-based
 * members mean anything: it looks each ADA number up in the treatment data, keeps the teeth it
 * finds and points each one back at this bridge. Until then Teeth is null, the Maryland and
 * eggshell checks return false and Accept hands the visitor null.
 */
using WPFToothSelectionControlv2.Utils.ToothNumbering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace SylaNex.Import.iTero.Model
{
    public class Bridge
    {
        [XmlAttribute]
        public int Id
        {
            get;
            set;
        }

        [XmlAttribute]
        public int Type
        {
            get;
            set;
        }

        [XmlAttribute]
        public int FromAdaId
        {
            get;
            set;
        }

        [XmlAttribute]
        public int ToAdaId
        {
            get;
            set;
        }

        /// <summary>
        /// Converts each ADA number to FDI once and caches the list. Later changes to FromAdaId or
        /// ToAdaId are not reflected, so set both before the first read.
        /// </summary>
        public IList<string> ToothNumbersFDI
        {
            get
            {
                if (_teethInBridge == null)
                {
                    _teethInBridge = new List<string>();

                    // Ordering the ends lets a reversed range work: FromAdaId 11 and ToAdaId 6
                    // give 6 through 11, which is six teeth.
                    var fromToAdaDefined = (this.FromAdaId <= this.ToAdaId ? this.FromAdaId : this.ToAdaId);
                    var toAdaDefined = (this.FromAdaId <= this.ToAdaId ? this.ToAdaId : this.FromAdaId);

                    for (var i = fromToAdaDefined; i <= toAdaDefined; i++)
                        _teethInBridge.Add(ADAToothNumbering.ADA2FDI(i.ToString() ?? ""));
                }

                return _teethInBridge;
            }
        }

        /// <summary>
        /// Rebuilt on every read. Equal ends give a single tooth.
        /// </summary>
        public IList<int> TeethInBridge
        {
            get
            {
                var r = new List<int>();

                var fromToAdaDefined = (this.FromAdaId <= this.ToAdaId ? this.FromAdaId : this.ToAdaId);
                var toAdaDefined = (this.FromAdaId <= this.ToAdaId ? this.ToAdaId : this.FromAdaId);

                for (var i = fromToAdaDefined; i <= toAdaDefined; i++)
                    r.Add(i);

                return r;
            }
        }
        
        private IList<string>? _teethInBridge;

        public bool IsToothInBridge(string toothId)
        {
            return ToothNumbersFDI.Contains(toothId);
        }

        public bool IsToothInBridgeADA(int toothId)
        {
            var fromToAdaDefined = (this.FromAdaId <= this.ToAdaId ? this.FromAdaId : this.ToAdaId);
            var toAdaDefined = (this.FromAdaId <= this.ToAdaId ? this.ToAdaId : this.FromAdaId);

            return fromToAdaDefined <= toothId && toothId <= toAdaDefined;
        }

        public bool IsMarylandBridge => this.Teeth != null && this.Teeth.Any(t => t.TypeInBridge == ToothInBridgeType.MarylandAbutment.Id);

        public bool IsEggshellBridge => this.Teeth != null && this.Teeth.Any(t => t.RestorationType == RestorationType.EggShell.Id);

        public void Accept(PillarFromToothInBridgeVisitor v)
        {
            v.Visit(this.Teeth);
        }

        private List<Tooth> Teeth
        {
            get;
            set;
        }

        /// <summary>
        /// ADA numbers with no tooth in the treatment data are skipped, so Teeth can be shorter
        /// than the range. A null argument leaves Teeth as it was.
        /// </summary>
        protected internal void WireUp(TreatmentData? TreatmentInfo)
        {
            if (TreatmentInfo == null)
                return;

            var list = new List<Tooth>();
            foreach (var toothAdaId in this.TeethInBridge)
            {
                var tooth = TreatmentInfo.GetToothByADAId(toothAdaId);
                if (tooth != null)
                {
                    list.Add(tooth);
                    tooth.Bridge = this;
                }
            }
            
            Teeth = list;
        }
    }
}
