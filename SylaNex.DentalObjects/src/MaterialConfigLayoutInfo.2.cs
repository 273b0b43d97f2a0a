/*
 * A plain record of layout options for a material configuration, mapped for XmlSerializer with
 * each property stored as an XML attribute of the same name. Every property only stores into or
 * returns its private field, with no checks.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using System.Windows;
using System.Xml.Serialization;

using SylaNex.Utils;
namespace SylaNex {
	#pragma warning disable 1591

	public class MaterialConfigLayoutInfo {
		
		private string idField;
		
		private uint columnsField;
		
		private uint rowHeightField;

		private bool hideMaterialNameField;
		private bool showShadowField;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
		
		/// <summary>
		/// Being uint, Columns and RowHeight cannot hold negative values; zero is stored as given.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public uint Columns {
			get {
				return this.columnsField;
			}
			set {
				this.columnsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public uint RowHeight {
			get {
				return this.rowHeightField;
			}
			set {
				this.rowHeightField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool HideMaterialName {
			get {
				return this.hideMaterialNameField;
			}
			set {
				this.hideMaterialNameField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool ShowShadow {
			get {
				return this.showShadowField;
			}
			set {
				this.showShadowField = value;
			}
		}
	}
}
