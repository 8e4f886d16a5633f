/*
 * Declares COM dispatch interfaces for grid items, their constraint lists and image icons, so the
 * program compiles against these calls. It carries fewer members than the interop assembly
 * imported from the control's type library, and the gaps in the dispatch ids mark where members
 * are left out.
 */
namespace XtremePropertyGrid {

    [System.Runtime.InteropServices.ComImportAttribute()]

    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]

    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]

    [System.Runtime.InteropServices.GuidAttribute("DCDB9842-AE6D-46A8-BC77-CEE7D5CE9ED7")]

    public interface IImageManagerIcons {
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void AddIcon(int Handle, int Command, XTPImageState imageState);

        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void LoadIcon([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, int Command, XTPImageState imageState);

        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void AddBitmap(int Handle, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Commands, XTPImageState imageState, bool Alpha);

        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void LoadBitmap([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Commands, XTPImageState imageState);

        [System.Runtime.InteropServices.DispIdAttribute(14)]
        void LoadBitmapFromResource(int Module, int Resource, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Commands, XTPImageState imageState);

        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void RemoveAll();

        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void AddIcons([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ImageManagerIcons Icons);

        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void RemoveIcon(int Command);

        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void RefreshAll();

        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ImageManagerIcon GetImage(int Command, int Width);
    }

    /// <summary>
    /// DefaultMemberAttribute names Value as the default member, but this stub declares no Value
    /// member on any of the item interfaces. The imported interop interfaces do expose Value as the
    /// default dispatch member.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]

    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]

    [System.Reflection.DefaultMemberAttribute("Value")]

    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]

    [System.Runtime.InteropServices.GuidAttribute("123D39EA-6750-4257-A80A-A33F44022395")]

    public interface IPropertyGridItemBool {
        
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridItem AddChildItem([System.Runtime.InteropServices.InAttribute()] PropertyItemType Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        [System.Runtime.InteropServices.DispIdAttribute(102)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridItem AddChildItemBinded([System.Runtime.InteropServices.InAttribute()] PropertyItemType Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Handler, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Property);

        [System.Runtime.InteropServices.DispIdAttribute(103)]
        void SetMask([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Mask, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Literal, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Prompt);

        [System.Runtime.InteropServices.DispIdAttribute(105)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridItem InsertChildItem([System.Runtime.InteropServices.InAttribute()] int Index, [System.Runtime.InteropServices.InAttribute()] PropertyItemType Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        [System.Runtime.InteropServices.DispIdAttribute(106)]
        void Remove();

        [System.Runtime.InteropServices.DispIdAttribute(112)]
        void EnsureVisible();

        [System.Runtime.InteropServices.DispIdAttribute(114)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridInplaceButton AddInplaceButton(int Id);

        [System.Runtime.InteropServices.DispIdAttribute(115)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridInplaceSliderControl AddSliderControl();

        [System.Runtime.InteropServices.DispIdAttribute(116)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridInplaceSpinButton AddSpinButton();
    }

    [System.Runtime.InteropServices.ComImportAttribute()]

    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]

    [System.Reflection.DefaultMemberAttribute("Value")]

    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]

    [System.Runtime.InteropServices.GuidAttribute("DEDD39EA-6750-4257-A80A-A33F44022395")]

    public interface IPropertyGridItemColor {
        
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridItem AddChildItem([System.Runtime.InteropServices.InAttribute()] PropertyItemType Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        [System.Runtime.InteropServices.DispIdAttribute(102)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridItem AddChildItemBinded([System.Runtime.InteropServices.InAttribute()] PropertyItemType Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Handler, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Property);

        [System.Runtime.InteropServices.DispIdAttribute(103)]
        void SetMask([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Mask, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Literal, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Prompt);

        [System.Runtime.InteropServices.DispIdAttribute(105)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridItem InsertChildItem([System.Runtime.InteropServices.InAttribute()] int Index, [System.Runtime.InteropServices.InAttribute()] PropertyItemType Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        [System.Runtime.InteropServices.DispIdAttribute(106)]
        void Remove();

        [System.Runtime.InteropServices.DispIdAttribute(112)]
        void EnsureVisible();

        [System.Runtime.InteropServices.DispIdAttribute(114)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridInplaceButton AddInplaceButton(int Id);

        [System.Runtime.InteropServices.DispIdAttribute(115)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridInplaceSliderControl AddSliderControl();

        [System.Runtime.InteropServices.DispIdAttribute(116)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridInplaceSpinButton AddSpinButton();
    }

    [System.Runtime.InteropServices.ComImportAttribute()]

    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]

    [System.Reflection.DefaultMemberAttribute("Value")]

    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]

    [System.Runtime.InteropServices.GuidAttribute("FBA49F02-30A2-44EC-80AB-2ED11DD3D998")]

    public interface IPropertyGridItem {

        /// <summary>
        /// Tag has no DispIdAttribute here, unlike a type-library-imported interop interface, where
        /// each member carries the dispatch id recorded in the type library.
        /// </summary>
        object Tag { get; set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridItem AddChildItem([System.Runtime.InteropServices.InAttribute()] PropertyItemType Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        [System.Runtime.InteropServices.DispIdAttribute(102)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridItem AddChildItemBinded([System.Runtime.InteropServices.InAttribute()] PropertyItemType Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Handler, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Property);

        [System.Runtime.InteropServices.DispIdAttribute(103)]
        void SetMask([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Mask, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Literal, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Prompt);

        [System.Runtime.InteropServices.DispIdAttribute(105)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridItem InsertChildItem([System.Runtime.InteropServices.InAttribute()] int Index, [System.Runtime.InteropServices.InAttribute()] PropertyItemType Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        [System.Runtime.InteropServices.DispIdAttribute(106)]
        void Remove();

        [System.Runtime.InteropServices.DispIdAttribute(112)]
        void EnsureVisible();

        [System.Runtime.InteropServices.DispIdAttribute(114)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridInplaceButton AddInplaceButton(int Id);

        [System.Runtime.InteropServices.DispIdAttribute(115)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridInplaceSliderControl AddSliderControl();

        [System.Runtime.InteropServices.DispIdAttribute(116)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridInplaceSpinButton AddSpinButton();
    }

    [System.Runtime.InteropServices.ComImportAttribute()]

    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]

    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]

    [System.Runtime.InteropServices.GuidAttribute("1BA49F02-30A2-44EC-80AB-2ED11DD3D998")]

    public interface IPropertyGridItemConstraints : System.Collections.IEnumerable {
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void Remove([System.Runtime.InteropServices.InAttribute()] int Index);

        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Constraint, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Data);

        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void Clear();

        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
    }

    [System.Runtime.InteropServices.ComImportAttribute()]

    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]

    [System.Reflection.DefaultMemberAttribute("Value")]

    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]

    [System.Runtime.InteropServices.GuidAttribute("04DD39EA-6750-4257-A80A-A33F44022395")]

    public interface IPropertyGridItemDate {
        
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridItem AddChildItem([System.Runtime.InteropServices.InAttribute()] PropertyItemType Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        [System.Runtime.InteropServices.DispIdAttribute(102)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridItem AddChildItemBinded([System.Runtime.InteropServices.InAttribute()] PropertyItemType Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Handler, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Property);

        [System.Runtime.InteropServices.DispIdAttribute(103)]
        void SetMask([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Mask, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Literal, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Prompt);

        [System.Runtime.InteropServices.DispIdAttribute(105)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridItem InsertChildItem([System.Runtime.InteropServices.InAttribute()] int Index, [System.Runtime.InteropServices.InAttribute()] PropertyItemType Type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Title, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);

        [System.Runtime.InteropServices.DispIdAttribute(106)]
        void Remove();

        [System.Runtime.InteropServices.DispIdAttribute(112)]
        void EnsureVisible();

        [System.Runtime.InteropServices.DispIdAttribute(114)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridInplaceButton AddInplaceButton(int Id);

        [System.Runtime.InteropServices.DispIdAttribute(115)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridInplaceSliderControl AddSliderControl();

        [System.Runtime.InteropServices.DispIdAttribute(116)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        PropertyGridInplaceSpinButton AddSpinButton();

        [System.Runtime.InteropServices.DispIdAttribute(53)]
        void AllowNullDate([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string NullValue);
    }
}
