// Replacement for the Codejock Xtreme PropertyGrid item model (namespace XtremePropertyGrid), written for the
// Meccanismi project. Not the vendor's library: a small working replacement, written from the project's calls.
// Items (categories, values, bool items, choice lists, in-place buttons) live here; AxPropertyGrid shows them.
using System.Collections;
using System.Collections.Generic;
using AxXtremePropertyGrid;

namespace XtremePropertyGrid
{
    public enum PropertyItemType { PropertyItemCategory, PropertyItemString, PropertyItemNumber, PropertyItemDouble, PropertyItemBool }
    public enum XTPImageState { xtpImageNormal }
    public class ImageManagerIcons { }
    public class ImageManagerIcon { }
    public class PropertyGridInplaceSliderControl { }
    public class PropertyGridInplaceSpinButton { }

    public interface IPropertyGridInplaceButton { int Id { get; } }
    public interface IPropertyGridVerb { string Caption { get; } int Id { get; } }

    public class PropertyGridInplaceButton : IPropertyGridInplaceButton
    {
        public int Id { get; internal set; }
        public string Caption { get; set; } = "...";
        public PropertyGridItem Item { get; internal set; }
    }

    public class PropertyGridVerb : IPropertyGridVerb
    {
        public string Caption { get; internal set; }
        public int Id { get; internal set; }
    }

    public class PropertyGridVerbs : IEnumerable
    {
        internal readonly List<PropertyGridVerb> list = new List<PropertyGridVerb>();
        internal AxPropertyGrid Grid;
        public void Add(string caption, int id) { list.Add(new PropertyGridVerb { Caption = caption, Id = id }); Grid?.Changed(); }
        public void Clear() { list.Clear(); Grid?.Changed(); }
        public int Count => list.Count;
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    /// <summary>The choice list of an item: the user picks one of the texts.</summary>
    public class PropertyGridItemConstraints : IPropertyGridItemConstraints
    {
        internal readonly List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>();
        internal PropertyGridItem Item;
        public void Add(string Constraint, object Data = null) { list.Add(new KeyValuePair<string, object>(Constraint, Data)); Item.Grid?.Changed(); }
        public void Remove(int Index) { list.RemoveAt(Index); Item.Grid?.Changed(); }
        public void Clear() { list.Clear(); Item.Grid?.Changed(); }
        public int Count => list.Count;
        public IEnumerator GetEnumerator() { foreach (var c in list) yield return c.Key; }
    }

    /// <summary>A category or an item of the grid; items may hold child items.</summary>
    public class PropertyGridItem : IPropertyGridItem, IPropertyGridItemBool
    {
        internal AxPropertyGrid Grid;
        object _value;
        public PropertyGridItem Parent { get; private set; }
        public PropertyItemType Type { get; private set; }
        public string Caption { get; set; }
        public object Tag { get; set; }
        public bool ReadOnly { get; set; }
        public bool Expanded { get; set; } = true;
        public string Mask { get; private set; }
        public List<PropertyGridItem> Childs { get; } = new List<PropertyGridItem>();
        public List<PropertyGridInplaceButton> InplaceButtons { get; } = new List<PropertyGridInplaceButton>();
        public PropertyGridItemConstraints Constraints { get; }
        public PropertyGridInplaceSliderControl Slider { get; private set; }
        public PropertyGridInplaceSpinButton Spin { get; private set; }

        internal PropertyGridItem(AxPropertyGrid grid, PropertyItemType type, string title, object value)
        {
            Grid = grid; Type = type; Caption = title; _value = value;
            Constraints = new PropertyGridItemConstraints { Item = this };
        }

        public object Value { get => _value; set { _value = value; Grid?.Changed(); } }

        /// <summary>Value shown: a bool item holds a bool, the others show their value as text.</summary>
        public string ValueText => _value == null ? "" : System.Convert.ToString(_value, System.Globalization.CultureInfo.CurrentCulture);

        System.Reflection.PropertyInfo bound; object handler;

        internal void SetFromUser(object v)
        {
            _value = v;
            bound?.SetValue(handler, System.Convert.ChangeType(v, bound.PropertyType), null);
            Grid?.RaiseValueChanged(this);
        }

        public PropertyGridItem AddChildItem(PropertyItemType Type, string Title, object Value = null) => InsertChildItem(Childs.Count, Type, Title, Value);

        public PropertyGridItem InsertChildItem(int Index, PropertyItemType Type, string Title, object Value)
        {
            if (Type == PropertyItemType.PropertyItemBool && !(Value is bool)) Value = Value != null && System.Convert.ToBoolean(Value);
            var it = new PropertyGridItem(Grid, Type, Title, Value) { Parent = this };
            Childs.Insert(Index, it);
            Grid?.Changed();
            return it;
        }

        /// <summary>A child item that shows and edits the named property of Handler.</summary>
        public PropertyGridItem AddChildItemBinded(PropertyItemType Type, object Handler, string Property)
        {
            var p = Handler.GetType().GetProperty(Property);
            var it = AddChildItem(Type, Property, p.GetValue(Handler, null));
            it.bound = p; it.handler = Handler;
            return it;
        }

        /// <summary>
        /// Only the mask text is stored in this stub: Literal and Prompt are ignored and nothing
        /// here checks or formats what the user types, unlike the library, whose item applies the
        /// mask, literal and prompt character when editing.
        /// </summary>
        public void SetMask(string Mask, string Literal, object Prompt = null) { this.Mask = Mask; }

        public void Remove()
        {
            if (Parent != null) Parent.Childs.Remove(this); else Grid?.Categories.Remove(this);
            Grid?.Changed();
        }

        public void EnsureVisible()
        {
            for (var p = Parent; p != null; p = p.Parent) p.Expanded = true;
            Grid?.Select(this);
        }

        public PropertyGridInplaceButton AddInplaceButton(int Id)
        {
            var b = new PropertyGridInplaceButton { Id = Id, Item = this };
            InplaceButtons.Add(b);
            Grid?.Changed();
            return b;
        }

        /// <summary>
        /// The slider and spin button returned here are empty objects with nothing to set, and the
        /// item only keeps the last one created.
        /// </summary>
        public PropertyGridInplaceSliderControl AddSliderControl() => Slider = new PropertyGridInplaceSliderControl();
        public PropertyGridInplaceSpinButton AddSpinButton() => Spin = new PropertyGridInplaceSpinButton();
    }
}
