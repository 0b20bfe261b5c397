// Stand-in for the commercial tree-list control library, written for this program.
// Event arguments, the base collection and the style classes and enums that the
// T2Controls grid code sets. Only the members that code uses exist; the purely
// decorative settings are stored and otherwise ignored.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LidorSystems.IntegralUI
{
    /// <summary>Carries the node that an AfterSelect or AfterCheck event is about.</summary>
    public class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs(object obj) { Object = obj; }

        public object Object { get; private set; }
    }

    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);
}

namespace LidorSystems.IntegralUI.Collections
{
    /// <summary>
    /// A list of objects. Reading outside the range gives null instead of throwing.
    /// Derived collections hear of every item put in or taken out, so they can set the
    /// item's parent and tell the tree to lay out again.
    /// </summary>
    public class ObjectCollection
    {
        private readonly List<object> m_Items = new List<object>();

        public int Count { get { return m_Items.Count; } }

        public object this[int index]
        {
            get { return (index >= 0 && index < m_Items.Count) ? m_Items[index] : null; }
            set
            {
                object old = m_Items[index];
                m_Items[index] = value;
                OnRemoved(old);
                OnInserted(value);
            }
        }

        protected void InsertObject(int index, object item)
        {
            m_Items.Insert(index, item);
            OnInserted(item);
        }

        protected void RemoveObjectAt(int index)
        {
            object old = m_Items[index];
            m_Items.RemoveAt(index);
            OnRemoved(old);
        }

        protected int IndexOfObject(object item) { return m_Items.IndexOf(item); }

        protected virtual void OnInserted(object item) { }

        protected virtual void OnRemoved(object item) { }
    }
}

namespace LidorSystems.IntegralUI.Style
{
    public enum VisualStyle { Professional }

    public enum LineStyle { Dotted }

    public enum FillStyle { Solid, SolidFill = Solid }

    public enum CornerShape { Rounded }

    /// <summary>Designer setting; stored only.</summary>
    public class BackgroundProcessStyle { }

    /// <summary>Designer setting; stored only.</summary>
    public class WatermarkImage { }
}

namespace LidorSystems.IntegralUI.Controls.Style
{
    /// <summary>Images for the node check boxes, drawn at ButtonSize.</summary>
    public class CheckBoxButtonStyle
    {
        public CheckBoxButtonStyle() { ButtonSize = new Size(13, 13); }

        public Image CheckedImage { get; set; }

        public Image UncheckedImage { get; set; }

        public Size ButtonSize { get; set; }
    }
}

namespace LidorSystems.IntegralUI.Lists
{
    /// <summary>Kind of content of a column; stored only.</summary>
    public enum ColumnContentType { Text, Integer, ComboBox, CheckBox }

    /// <summary>When the column's own editor shows; stored only (editors come from the sub-items).</summary>
    public enum ContentControlVisibility { None, NoVisible, CheckBoxSubItemsAndNodeContent }
}

namespace LidorSystems.IntegralUI.Lists.Style
{
    using LidorSystems.IntegralUI.Style;

    /// <summary>
    /// Colours of a row or a cell. An empty BackColor means "not set": the painter then
    /// falls back to the parent row, the column, and the tree.
    /// </summary>
    public class ListItemColorStyle
    {
        public Color BackColor { get; set; }

        public Color BorderColor { get; set; }

        public FillStyle FillStyle { get; set; }

        public object Clone() { return MemberwiseClone(); }
    }

    /// <summary>Colours of a column; an empty BackColor means "not set".</summary>
    public class ListColumnColorStyle
    {
        public Color BackColor { get; set; }
    }

    /// <summary>Header corner shapes; stored only.</summary>
    public class HeaderCornerShapes
    {
        public CornerShape TopLeft { get; set; }

        public CornerShape TopRight { get; set; }

        public CornerShape BottomLeft { get; set; }

        public CornerShape BottomRight { get; set; }
    }

    /// <summary>Alignment of a column's header text and of its cell content.</summary>
    public class ListColumnFormatStyle
    {
        public ListColumnFormatStyle()
        {
            HeaderTextAlign = ContentAlignment.MiddleCenter;
            ContentAlign = HorizontalAlignment.Left;
            HeaderBorderCornerShape = new HeaderCornerShapes();
        }

        public ContentAlignment HeaderTextAlign { get; set; }

        public HorizontalAlignment ContentAlign { get; set; }

        public HeaderCornerShapes HeaderBorderCornerShape { get; private set; }
    }

    /// <summary>Format settings of the whole tree; the line style is stored only.</summary>
    public class TreeListViewFormatStyle
    {
        public LineStyle LineStyle { get; set; }
    }
}
