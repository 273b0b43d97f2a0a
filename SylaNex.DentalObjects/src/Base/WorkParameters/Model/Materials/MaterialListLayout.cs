/*
 * Holds the grid settings for showing a material list: column count, row height, and whether names
 * and shadows are drawn, each starting at its Default constant. The Min and Max properties only
 * report ranges, columns 1 to 10 and row height 25 to 300. The setters store any value without
 * clamping, so callers must apply those limits. Equality compares all four settings.
 */
using System;

namespace SylaNex.Base.WorkParameters.Model.Materials
{
    [Serializable]
    public class MaterialListLayout
    {
        public const uint DefaultColumns = 2;
        public const uint DefaultRowHeight = 135;
        public const bool DefaultShowMaterialName = true;
        public const bool DefaultShowShadow = true;
 
        private uint _columns = DefaultColumns;
        public uint Columns
        {
            get { return _columns; }
            set 
            { 
                _columns = value;
            }
        }
 
        public uint ColumnsMin
        {
            get { return 1; }
        }

        public uint ColumnsMax
        {
            get { return 10; }
        }


        private uint _rowHeight = DefaultRowHeight;
        public uint RowHeight
        {
            get { return _rowHeight; }
            set
            {
                _rowHeight = value;
            }
        }

        public uint RowHeightMin
        {
            get { return 25; }
        }

        public uint RowHeightMax
        {
            get { return 300; }
        }

        private bool _showMaterialName = DefaultShowMaterialName;
        public bool ShowMaterialName
        {
            get { return _showMaterialName; }
            set { _showMaterialName = value; }
        }

        private bool _showShadow = DefaultShowShadow;
        public bool ShowShadow
        {
            get { return _showShadow; }
            set { _showShadow = value; }
        }
        public override bool Equals(object obj)
        {
            if (obj is MaterialListLayout)
            {
                if (this == obj)
                {
                    return true;
                }

                if ((this.Columns == (obj as MaterialListLayout).Columns) && (this.RowHeight == (obj as MaterialListLayout).RowHeight) && (this.ShowMaterialName == (obj as MaterialListLayout).ShowMaterialName) && (this.ShowShadow == (obj as MaterialListLayout).ShowShadow))
                {
                    return true;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Sums the four hashes, so equal layouts hash alike. The defaults give 2 + 135 + 1 + 1
            // = 139, because a uint hashes as its own value and true hashes as 1.
            return this.Columns.GetHashCode() + this.RowHeight.GetHashCode() + this.ShowMaterialName.GetHashCode() + this.ShowShadow.GetHashCode();
        }
    }
}
