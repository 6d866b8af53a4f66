/*
 * Wraps a native display object that draws an image with overlays, masks and a background onto a
 * GDI device context. Nearly every property reads or writes the native object through the Body
 * pointer on each access, while the cursor position, the managed image reference and the overlay
 * list live only in managed fields. The background brush and the five fixed overlay draw objects
 * are created once in _Constructor and never replaced; their setters copy values into them.
 * CopyFrom, Equals, GetObjectData and the XML methods walk overlapping property lists, so a new
 * property must be added to each, and SaveToBody pushes the brush and image pointer to the native
 * side before a clipboard copy.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace FVIL
{
    namespace GDI
    {
        /// <summary>
        /// イメージ表示クラス
        /// </summary>
        [Serializable]
        public sealed partial class CFviDisplay : CFviObject, System.ICloneable, IFviCopyable
        {
            /// <summary>
            /// Kept only on the managed side; it takes part in CopyFrom, Equals and GetObjectData
            /// but not in the XML form.
            /// </summary>
            Point m_CursorPosition;
            // 表示イメージ
            internal Data.CFviImage m_Image;
            // オーバーレイ
            internal List<CFviOverlay> m_Overlays;
            // 背景ブラシ
            internal CFviGdiBrush m_Background;
            // オーバレイ
            internal CFviDrawGrid m_OverlayGrid;
            /// <summary>
            /// These four and m_OverlayGrid are created once in _Constructor and kept for the
            /// object's life; the public setters copy into them with CopyFrom, so references handed
            /// out by the getters stay valid after a set.
            /// </summary>
            internal CFviDrawProcarea m_OverlayProcarea;
            internal CFviDrawAscope m_OverlayAscope;
            internal CFviDrawPatternRegist m_OverlayPatternRegist;
            internal CFviDrawPatternModify m_OverlayPatternModify;

            /// <summary>
            /// [内部使用専用] インスタンス構築
            /// </summary>
            internal unsafe void _Constructor()
            {
                // Allocates the native display only when Body does not yet hold one, so a body
                // passed in already allocated keeps its native state.
                if (!NativeMethodsB.FvlDisplay_IsAlloc(Body.ToPointer()))
                    NativeMethodsB.FvlDisplay_NewZ(Body.ToPointer(), 0);

                // A fresh, empty list on every construction; GetObjectData, Equals and the
                // Overlays setter read Overlays.Count and rely on it being non-null.
                m_Overlays = new List<CFviOverlay>();
                // The brush wraps a pointer into the native display's own background storage, so
                // saving the brush writes into the display directly.
                m_Background = new CFviGdiBrush(new IntPtr(NativeMethodsB.FvlDisplay_GetWritePtrBackground(Body.ToPointer())));
                // The brush memory belongs to the native display, so the brush must not release it
                // when it is disposed.
                m_Background.DenyDisposeBody = true;
                m_OverlayGrid = new CFviDrawGrid();
                m_OverlayProcarea = new CFviDrawProcarea();
                m_OverlayAscope = new CFviDrawAscope();
                m_OverlayPatternRegist = new CFviDrawPatternRegist();
                m_OverlayPatternModify = new CFviDrawPatternModify();
            }

            /// <summary>
            /// インスタンス構築
            /// </summary>
            /// <param name="body">void*</param>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public CFviDisplay(IntPtr body)
                : base(body)
            {
                // recv turns true only after _Constructor returns; if _Constructor throws, the
                // finally block calls base.Dispose(true) so the base object is released, and the
                // exception keeps propagating. The base version is called directly, so this
                // class's _DisposeBody, which touches the image and the overlay list that may not
                // exist yet, is skipped.
                bool recv = false;

                try
                {
                    _Constructor();
                    recv = true;
                }
                finally
                {
                    if (!recv)
                        base.Dispose(true);
                }
            }

            /// <summary>
            /// Reads the XML children in the same order WriteXml writes them, AllocateOption first
            /// and OverlayGrid last; keep the two lists in step when adding a property. Values go
            /// through the property setters, so a setter that rejects a value, such as a
            /// Magnification of 0, throws and stops the read partway. Colors, the image, the
            /// control point, the cursor position and the overlay list are never read here, and the
            /// method returns true whenever it finishes.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            protected bool _ReadElement(XmlReader reader)
            {
                const string AllocateOption_str = "AllocateOption";
                AllocateOption = (int)reader.ReadElementValue(AllocateOption_str, typeof(int));

                const string EssentialMaskEnable_str = "EssentialMaskEnable";
                EssentialMaskEnable = (bool)reader.ReadElementValue(EssentialMaskEnable_str, typeof(bool));

                const string MaskEnable_str = "MaskEnable";
                MaskEnable = (bool)reader.ReadElementValue(MaskEnable_str, typeof(bool));

                const string MaskAlpha_str = "MaskAlpha";
                MaskAlpha = (byte)reader.ReadElementValue(MaskAlpha_str, typeof(byte));

                // The brush read goes through the Background setter, which copies into the
                // existing native-bound brush rather than replacing it.
                Background = reader.ReadGdiBrush("Background");

                const string BkMode_str = "BkMode";
                BkMode = (FVIL.GDI.BkMode)reader.ReadElementValue(BkMode_str, typeof(FVIL.GDI.BkMode));

                BackBufferSize = reader.ReadSize("BackBufferSize");

                const string BackBufferMode_str = "BackBufferMode";
                BackBufferMode = (FVIL.GDI.BackBufferMode)reader.ReadElementValue(BackBufferMode_str, typeof(FVIL.GDI.BackBufferMode));

                const string DisplayChannel_str = "DisplayChannel";
                DisplayChannel = (int)reader.ReadElementValue(DisplayChannel_str, typeof(int));

                const string PixelMode_str = "PixelMode";
                PixelMode = (FVIL.GDI.PixelMode)reader.ReadElementValue(PixelMode_str, typeof(FVIL.GDI.PixelMode));

                const string HalftoneMode_str = "HalftoneMode";
                HalftoneMode = (bool)reader.ReadElementValue(HalftoneMode_str, typeof(bool));

                const string Magnification_str = "Magnification";
                Magnification = (double)reader.ReadElementValue(Magnification_str, typeof(double));

                ImageSize = reader.ReadSize("ImageSize");

                DisplayRect = reader.ReadRectangle("DisplayRect");

                // The overlay draw objects are read in the reverse of their field order, matching
                // WriteXml; each assignment copies into the fixed instance created in
                // _Constructor.
                OverlayPatternModify = reader.ReadDrawPatternModify("OverlayPatternModify");
                OverlayPatternRegist = reader.ReadDrawPatternRegist("OverlayPatternRegist");
                OverlayAscope = reader.ReadDrawAscope("OverlayAscope");
                OverlayProcarea = reader.ReadDrawProcarea("OverlayProcarea");
                OverlayGrid = reader.ReadDrawGrid("OverlayGrid");

                return true;
            }

            /// <summary>
            /// シリアル化データをデータ構造体に書き出す
            /// </summary>
            [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
            public override sealed void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                // Writes every property, including those the XML form omits. The overlay list is
                // flattened: "Overlays.Count" first, then one entry per item keyed "Overlays" plus
                // its index, so two overlays give "Overlays.Count" = 2, "Overlays0" and
                // "Overlays1".
                base.GetObjectData(info, context);
                info.AddValue("Image", Image);
                info.AddValue("ImageSize", ImageSize);
                info.AddValue("DisplayRect", DisplayRect);
                info.AddValue("ControlPoint", ControlPoint);
                info.AddValue("CursorPosition", CursorPosition);
                info.AddValue("Magnification", Magnification);
                info.AddValue("HalftoneMode", HalftoneMode);
                info.AddValue("PixelMode", PixelMode);
                info.AddValue("DisplayChannel", DisplayChannel);
                info.AddValue("BackBufferMode", BackBufferMode);
                info.AddValue("BackBufferSize", BackBufferSize);
                info.AddValue("BkMode", BkMode);
                info.AddValue("BkColor", BkColor);
                info.AddValue("Background", Background);
                info.AddValue("MaskAlpha", MaskAlpha);
                info.AddValue("MaskColor", MaskColor);
                info.AddValue("MaskEnable", MaskEnable);
                info.AddValue("EssentialMaskColor", EssentialMaskColor);
                info.AddValue("EssentialMaskEnable", EssentialMaskEnable);
                // The count precedes the items, giving how many "OverlaysN" keys follow.
                info.AddValue("Overlays.Count", Overlays.Count);

                int l0;
                // The guard keeps the do-while from reading Overlays[0] on an empty list; in that
                // case only the count of 0 is written.
                if ((0 < Overlays.Count))
                {
                    l0 = 0;
                    do
                    {
                        object t0;
                        t0 = Overlays[l0];
                        string t1;
                        t1 = string.Format("Overlays{0}", l0);
                        info.AddValue(t1, t0);
                        l0 = (l0 + 1);
                    }
                    while ((l0 < Overlays.Count));
                }

                // The five fixed draw objects are written after the list, each under its property
                // name.
                info.AddValue("OverlayGrid", OverlayGrid);
                info.AddValue("OverlayProcarea", OverlayProcarea);
                info.AddValue("OverlayAscope", OverlayAscope);
                info.AddValue("OverlayPatternRegist", OverlayPatternRegist);
                info.AddValue("OverlayPatternModify", OverlayPatternModify);
            }

            /// <summary>
            /// XmlSerializer デシリアライズ時に使用
            /// </summary>
            public void ReadXml(XmlReader reader)
            {
                // Consumes the wrapper start tag, reads the children through _ReadElement, then
                // consumes the matching end tag; WriteXml writes no wrapper of its own, so the
                // caller supplies the outer element.
                reader.ReadStartElement();
                _ReadElement(reader);
                reader.ReadEndElement();
            }

            /// <summary>
            /// XmlSerializer シリアライズ時に使用
            /// </summary>
            public void WriteXml(XmlWriter writer)
            {
                // Element order here must match _ReadElement exactly; colors, the image, the
                // control point, the cursor position and the overlays are left out.
                writer.WriteElementValue("AllocateOption", AllocateOption);
                writer.WriteElementValue("EssentialMaskEnable", EssentialMaskEnable);
                writer.WriteElementValue("MaskEnable", MaskEnable);
                writer.WriteElementValue("MaskAlpha", MaskAlpha);
                writer.WriteElementValue("Background", Background);
                writer.WriteElementValue("BkMode", BkMode);
                Size bufferSize = BackBufferSize;
                writer.WriteElementValue("BackBufferSize", bufferSize);
                writer.WriteElementValue("BackBufferMode", BackBufferMode);
                writer.WriteElementValue("DisplayChannel", DisplayChannel);
                writer.WriteElementValue("PixelMode", PixelMode);
                writer.WriteElementValue("HalftoneMode", HalftoneMode);
                writer.WriteElementValue("Magnification", Magnification);
                Size imgSize = ImageSize;
                writer.WriteElementValue("ImageSize", imgSize);
                Rectangle dplRect = DisplayRect;
                writer.WriteElementValue("DisplayRect", dplRect);
                writer.WriteElementValue("OverlayPatternModify", OverlayPatternModify);
                writer.WriteElementValue("OverlayPatternRegist", OverlayPatternRegist);
                writer.WriteElementValue("OverlayAscope", OverlayAscope);
                writer.WriteElementValue("OverlayProcarea", OverlayProcarea);
                writer.WriteElementValue("OverlayGrid", OverlayGrid);
            }

            // XmlSerializer
            public XmlSchema GetSchema()
            {
                // Returning null means no schema is supplied for this type.
                return (null);
            }

            /// <summary>
            /// [内部使用専用] インスタンス解放
            /// </summary>
            unsafe void         _DisposeBody()
            {
                // Runs only when a native body exists and is still allocated. The image is
                // detached first through the Image setter, which passes null to the native side,
                // before the native display is freed; the overlay list is cleared afterwards so
                // the disposed display holds no overlay references.
                if ((Body != IntPtr.Zero))
                {
                    if (NativeMethodsB.FvlDisplay_IsAlloc(Body.ToPointer()))
                    {
                        Image = null;
                        NativeMethodsB.FvlDisplay_Dispose(Body.ToPointer());
                        Overlays.Clear();
                    }
                }
            }

            /// <summary>
            /// 複製
            /// </summary>
            public object       Clone()
            {
                // Builds a new display with the parameterless constructor and copies this one into
                // it, so the clone shares the image object and the overlay items by reference,
                // while the brush and the fixed overlay objects receive values through their own
                // CopyFrom methods.
                CFviDisplay work = new CFviDisplay();
                work.CopyFrom(this);
                return (work);
            }

            /// <summary>
            /// 転写
            /// </summary>
            public object       CopyFrom(object @object)
            {
                // Copying from itself returns at once and null throws INVALID_PARAMETER; an object
                // of another type fails at the cast below with InvalidCastException.
                if ((@object == this))
                    return (this);
                else if ((@object == null))
                    throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDisplay::CopyFrom"));

                // Each value goes through this object's setters, so native validation applies; if
                // one throws, for example ImageSize rejected by the native side, the properties
                // before it are already copied.
                CFviDisplay ope = (CFviDisplay)@object;
                // Setting Image here also attaches the source's native image to this display, as
                // the Image setter does.
                this.Image = ope.Image;
                this.ImageSize = ope.ImageSize;
                this.DisplayRect = ope.DisplayRect;
                this.ControlPoint = ope.ControlPoint;
                this.CursorPosition = ope.CursorPosition;
                this.Magnification = ope.Magnification;
                this.HalftoneMode = ope.HalftoneMode;
                this.PixelMode = ope.PixelMode;
                this.DisplayChannel = ope.DisplayChannel;
                this.BackBufferMode = ope.BackBufferMode;
                this.BackBufferSize = ope.BackBufferSize;
                this.BkMode = ope.BkMode;
                this.BkColor = ope.BkColor;
                this.Background = ope.Background;
                this.MaskAlpha = ope.MaskAlpha;
                this.MaskColor = ope.MaskColor;
                this.MaskEnable = ope.MaskEnable;
                this.EssentialMaskColor = ope.EssentialMaskColor;
                this.EssentialMaskEnable = ope.EssentialMaskEnable;
                // Overlays goes through the setter, which resizes this list and copies the item
                // references, so both displays then hold the same overlay objects in separate
                // lists.
                this.Overlays = ope.Overlays;
                this.OverlayGrid = ope.OverlayGrid;
                this.OverlayProcarea = ope.OverlayProcarea;
                this.OverlayAscope = ope.OverlayAscope;
                this.OverlayPatternRegist = ope.OverlayPatternRegist;
                this.OverlayPatternModify = ope.OverlayPatternModify;
                return (this);
            }

            /// <summary>
            /// Two nulls are equal, a null and a non-null are not, and otherwise the result comes
            /// from Equals.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            public static bool operator    ==(CFviDisplay ope1, CFviDisplay ope2)
            {
                if ((object)ope1 == null)
                    return ((object)ope2 == null);

                return (ope1.Equals(ope2));
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public static bool operator    !=(CFviDisplay ope1, CFviDisplay ope2)
            {
                // The != result is the negation of ==, so null handling is the same.
                return ((ope1 == ope2) ? false : true);
            }

            /// <summary>
            /// The type check also rejects null, since IsInstanceOfType(null) is false. Properties
            /// are compared in order and the first difference breaks out of the do-while(false)
            /// block to return false; any exception thrown while reading a property is swallowed
            /// and also gives false. Overlay items are compared by reference, position by position,
            /// while the brush and the five draw objects use their own != operators.
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            public override sealed bool Equals(object @object)
            {
                if (!(GetType().IsInstanceOfType(@object)))
                    return (false);

                try
                {
                    CFviDisplay ope = (CFviDisplay)@object;
                    do
                    {
                        // ImageSize is compared instead of the image object, so two displays
                        // showing different images of the same size can compare equal.
                        if (ImageSize != ope.ImageSize)
                            break;
                        if (DisplayRect != ope.DisplayRect)
                            break;
                        if (ControlPoint != ope.ControlPoint)
                            break;
                        if (CursorPosition != ope.CursorPosition)
                            break;
                        if (Magnification != ope.Magnification)
                            break;
                        if (HalftoneMode != ope.HalftoneMode)
                            break;
                        if (PixelMode != ope.PixelMode)
                            break;
                        if (DisplayChannel != ope.DisplayChannel)
                            break;
                        if (BackBufferMode != ope.BackBufferMode)
                            break;
                        if (BackBufferSize != ope.BackBufferSize)
                            break;
                        if (BkMode != ope.BkMode)
                            break;
                        if ((BkColor != ope.BkColor))
                            break;
                        if ((Background != ope.Background))
                            break;
                        if (MaskAlpha != ope.MaskAlpha)
                            break;
                        if ((MaskColor != ope.MaskColor))
                            break;
                        if (MaskEnable != ope.MaskEnable)
                            break;
                        if ((EssentialMaskColor != ope.EssentialMaskColor))
                            break;
                        if (EssentialMaskEnable != ope.EssentialMaskEnable)
                            break;
                        // A count mismatch stops before the loop, so the loop below stays within
                        // both lists up to Overlays.Count.
                        if (Overlays.Count != ope.Overlays.Count)
                            break;

                        // Example: lists [a, b] and [a, c] share the count 2 but differ at index
                        // 1, so l_same becomes false and Equals returns false.
                        bool l_same = true;
                        int l_0;
                        for (l_0 = 0; (l_0 < Overlays.Count); l_0 = (l_0 + 1))
                        {
                            if (!object.ReferenceEquals(Overlays[l_0], ope.Overlays[l_0]))
                            {
                                l_same = false;
                                break;
                            }
                        }
                        if (!l_same)
                            break;
                        if (OverlayGrid != ope.OverlayGrid)
                            break;
                        if (OverlayProcarea != ope.OverlayProcarea)
                            break;
                        if (OverlayAscope != ope.OverlayAscope)
                            break;
                        if (OverlayPatternRegist != ope.OverlayPatternRegist)
                            break;
                        if (OverlayPatternModify != ope.OverlayPatternModify)
                            break;

                        return (true);
                    }
                    while (false);
                }
                catch (Exception)
                {
                }

                // Reached after any break in the do-while block or a swallowed exception.
                return (false);
            }

            /// <summary>
            /// A constant hash keeps GetHashCode consistent with Equals, whose compared values live
            /// in mutable native memory and can change after an object is placed in a hash table;
            /// every instance shares the one hash value.
            /// </summary>
            public override sealed int GetHashCode   ()
            {
                return (0);
            }

            /// <summary>
            /// [内部使用専用] ネイティブ構造体をデータを保存する
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override sealed unsafe void   SaveToBody()
            {
                // The brush is saved first, then the native image pointer is refreshed from
                // m_Image with the same three null cases as the Image setter: no image, an image
                // without a body, or an image whose GetFIE returns zero all attach null.
                Background.SaveToBody();
                if (object.ReferenceEquals(this.m_Image, null))
                {
                    NativeMethodsB.FvlDisplay_AttachedImage(Body.ToPointer(), null);
                    return;
                }
                else if ((this.m_Image.Body == IntPtr.Zero))
                {
                    NativeMethodsB.FvlDisplay_AttachedImage(Body.ToPointer(), null);
                    return;
                }
                else if ((this.m_Image.GetFIE() == IntPtr.Zero))
                {
                    NativeMethodsB.FvlDisplay_AttachedImage(Body.ToPointer(), null);
                    return;
                }

                // Only an image passing all three checks is attached, by passing its Body
                // reinterpreted as the native image type.
                FVCL.Data.CFvImage* cfv = (FVCL.Data.CFvImage*)this.m_Image.Body.ToPointer();
                NativeMethodsB.FvlDisplay_AttachedImage(Body.ToPointer(), cfv);
            }

            /// <summary>
            /// [内部使用専用] ネイティブ構造体をからデータを読み込む
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            public override sealed void          LoadFromBody()
            {
                // Only the brush keeps managed state that needs reloading; the other native-backed
                // properties read native memory on every access.
                Background.LoadFromBody();
            }

            /// <summary>
            /// 描画
            /// </summary>
            public void          Draw(Graphics graphics)
            {
                // A null graphics throws before an HDC is taken, so nothing is left to release.
                if ((object.ReferenceEquals(graphics, null)))
                    throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDisplay::Draw", "graphics is null"));

                // While the HDC is held the Graphics object must not be used for drawing, and the
                // finally block releases it even when drawing throws.
                IntPtr hdc = graphics.GetHdc();

                try
                {
                    Draw(hdc);
                }
                catch (CFviException exception)
                {
                    // A CFviException from the handle-based overload is rethrown with the same
                    // error code but this method's location; other exception types pass through
                    // unchanged, and the original stack trace is not kept in the new exception.
                    throw (new CFviException(exception.ErrorCode, "FVIL::GDI::CFviDisplay::Draw"));
                }
                finally
                {
                    graphics.ReleaseHdc(hdc);
                }
            }

            /// <summary>
            /// オーバーレイの変更
            /// </summary>
            public void          ResizeOverlays(int size)
            {
                // Negative sizes throw; a size equal to the current count changes nothing.
                if ((size < 0))
                    throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDisplay::ResizeOverlays"));

                int l_size = Overlays.Count;
                int l_0;

                // ループに入る前に判定
                if (size < l_size)
                {
                    // 小さくする場合は削除する数がわかるので、一括削除する
                    Overlays.RemoveRange(size, (l_size - size));
                }
                else if (size > l_size)
                {
                    // Example: with 3 overlays and size 5, l_sz is 2 and two null slots are added;
                    // with size 1 instead, RemoveRange(1, 2) drops the last two. New slots are
                    // null, so code reading Overlays must allow null items.
                    int l_sz = (size - l_size);
                    if ((0 < l_sz))
                    {
                        // The counter starts at l_sz and is decremented before the test, so the
                        // loop body runs exactly l_sz times.
                        l_0 = l_sz;
                        do
                        {
                            // 大きくする場合は追加する数がわかるので、一括追加する
                            Overlays.Add(null);
                        }
                        while ((--l_0 > 0));
                    }
                }
            }

            /// <summary>
            /// オーバーレイの削除
            /// </summary>
            public void          RemoveOverlay(CFviOverlay src)
            {
                // Matches by reference, not Equals, and removes only the first match; a null src
                // removes the first null slot left by ResizeOverlays, and no match leaves the list
                // as is. The index is counted alongside foreach because the list cannot be changed
                // while it is being enumerated.
                int l_0 = 0;
                bool l_found = false;
                foreach (CFviOverlay overlay in Overlays)
                {
                    if (object.ReferenceEquals(overlay, src))
                    {
                        l_found = true;
                        break;
                    }

                    l_0 = (l_0 + 1);
                }
                if (l_found)
                    Overlays.RemoveAt(l_0);
            }

            /// <summary>
            /// オーバーレイの検索
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            public bool             FindOverlay(CFviOverlay src)
            {
                // Same reference match as RemoveOverlay, so a different overlay with equal
                // settings is not found, and a null src finds any null slot.
                foreach (CFviOverlay overlay in Overlays)
                {
                    if (object.ReferenceEquals(overlay, src))
                        return (true);
                }
                return (false);
            }

            /// <summary>
            /// オーバレイリスト
            /// </summary>
            [XmlIgnore]
            [ReadOnly(true)]
            [Browsable(false)]
            public List<FVIL.GDI.CFviOverlay> Overlays
            {
                get
                {
                    // Returns the live list, so callers can add or remove items directly.
                    return m_Overlays;
                }
                set
                {
                    // The setter does not replace m_Overlays: it resizes the existing list to
                    // value.Count and then copies each item reference into it, so a list held from
                    // the getter stays in use. A null value throws NullReferenceException at
                    // value.Count.
                    ResizeOverlays(value.Count);
                    int l_0, l_1;
                    l_0 = 0;
                    l_1 = value.Count;
                    // An empty value leaves m_Overlays empty after the resize and skips the copy.
                    if ((0 < l_1))
                    {
                        do
                        {
                            m_Overlays[l_0] = value[l_0];
                            l_0 = (l_0 + 1);
                        }
                        while ((l_0 < l_1));
                    }
                }
            }

            /// <summary>
            /// グリッドのオーバーレイ
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.OverlayGrid")]
            [Category("Overlay")]
            public CFviDrawGrid      OverlayGrid
            {
                get
                {
                    return (m_OverlayGrid);
                }
                set
                {
                    // Copies into the fixed grid object instead of replacing it; the other overlay
                    // setters below follow the same pattern.
                    m_OverlayGrid.CopyFrom(value);
                }
            }

            /// <summary>
            /// 処理領域オーバーレイ
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.OverlayProcarea")]
            [Category("Overlay")]
            public CFviDrawProcarea  OverlayProcarea
            {
                get
                {
                    return (m_OverlayProcarea);
                }
                set
                {
                    m_OverlayProcarea.CopyFrom(value);
                }
            }

            /// <summary>
            /// 水準線オーバレイ
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.OverlayAscope")]
            [Category("Overlay")]
            public CFviDrawAscope    OverlayAscope
            {
                get
                {
                    return (m_OverlayAscope);
                }
                set
                {
                    m_OverlayAscope.CopyFrom(value);
                }
            }

            /// <summary>
            /// パターン(登録モード)オーバレイ
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.OverlayPatternRegist")]
            [Category("Overlay")]
            public CFviDrawPatternRegist    OverlayPatternRegist
            {
                get
                {
                    return (m_OverlayPatternRegist);
                }
                set
                {
                    m_OverlayPatternRegist.CopyFrom(value);
                }
            }

            /// <summary>
            /// パターンマッチング(変更モード)オーバレイ
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.OverlayPatternModify")]
            [Category("Overlay")]
            public CFviDrawPatternModify    OverlayPatternModify
            {
                get
                {
                    return (m_OverlayPatternModify);
                }
                set
                {
                    // The MaskColor and EssentialMaskColor setters also write color fields of this
                    // same object.
                    m_OverlayPatternModify.CopyFrom(value);
                }
            }

            /// <summary>
            /// 表示する画像
            /// </summary>
            [XmlIgnore]
            [ReadOnly(true)]
            [Browsable(false)]
            public unsafe Data.CFviImage Image
            {
                get
                {
                    return (m_Image);
                }
                set
                {
                    // The managed reference is kept even when the native side is given null, so
                    // the getter can return an image that is not attached natively; AttachedImage
                    // shows what the native display actually holds.
                    m_Image = value;
                    if (object.ReferenceEquals(value, null))
                    {
                        NativeMethodsB.FvlDisplay_AttachedImage(Body.ToPointer(), null);
                    }
                    else if ((m_Image.Body == IntPtr.Zero))
                    {
                        NativeMethodsB.FvlDisplay_AttachedImage(Body.ToPointer(), null);
                    }
                    else if ((m_Image.GetFIE() == IntPtr.Zero))
                    {
                        NativeMethodsB.FvlDisplay_AttachedImage(Body.ToPointer(), null);
                    }
                    else
                    {
                        FVCL.Data.CFvImage* cfv = (FVCL.Data.CFvImage*)m_Image.Body.ToPointer();
                        NativeMethodsB.FvlDisplay_AttachedImage(Body.ToPointer(), cfv);
                    }
                }
            }

            /// <summary>
            /// 内部で保持している画像
            /// </summary>
            [Browsable(false)]
            [ReadOnly(true)]
            [XmlIgnore]
            public unsafe Data.CFviImage AttachedImage
            {
                get
                {
                    // Each read builds a new wrapper around the native pointer, so two reads give
                    // different objects and neither is m_Image by reference; null is returned when
                    // nothing is attached.
                    FVCL.Data.CFvImage* eval = NativeMethodsB.FvlDisplay_AttachedImage(Body.ToPointer());
                    if ((eval == null))
                        return (null);

                    Data.CFviImage cimg = new Data.CFviImage(new IntPtr(eval));
                    // The native image is held by the display, so the wrapper must not free it
                    // when disposed.
                    cimg.DenyDisposeBody = true;
                    return (cimg);
                }
            }

            /// <summary>
            /// 表示領域
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.DisplayRect")]
            [Category("Parameter")]
            public unsafe Rectangle DisplayRect
            {
                // The rectangle edges are doubles at fixed offsets into the native info block,
                // stored as left and top then right and bottom.
                get
                {
                    double* info = (double*)NativeMethodsB.FvlDisplay_GetWritePtrInfo(Body.ToPointer());
                    // Indices 28, 29, 32 and 33 count doubles while the setter's offsets count
                    // bytes: 28*8 = 224, 29*8 = 232, 32*8 = 256 and 33*8 = 264, so an edit on one
                    // side needs the matching edit on the other. The (int) casts truncate toward
                    // zero, so an edge stored as 10.9 reads back as 10.
                    return Rectangle.FromLTRB((int)info[28], (int)info[29], (int)info[32], (int)info[33]);
                }
                // Only the four edges are stored, and width and height come back as right minus
                // left and bottom minus top. Example: a rectangle at (10, 20) sized 100 by 50
                // writes 10, 20, 110 and 70.
                set
                {
                    *((double*)((long)NativeMethodsB.FvlDisplay_GetWritePtrInfo(Body.ToPointer()) + 224)) = value.Left;
                    *((double*)((long)NativeMethodsB.FvlDisplay_GetWritePtrInfo(Body.ToPointer()) + 232)) = value.Top;
                    *((double*)((long)NativeMethodsB.FvlDisplay_GetWritePtrInfo(Body.ToPointer()) + 256)) = value.Right;
                    *((double*)((long)NativeMethodsB.FvlDisplay_GetWritePtrInfo(Body.ToPointer()) + 264)) = value.Bottom;
                }
            }

            /// <summary>
            /// カーソル操作時の支点情報
            /// </summary>
            [XmlIgnore]
            [ReadOnly(true)]
            [Browsable(false)]
            public unsafe Data.CFviPoint ControlPoint
            {
                // X and Y are doubles at fixed offsets in the native control-status block.
                get
                {
                    double* cs = (double*)NativeMethodsB.FvlDisplay_GetWritePtrControlStatus(Body.ToPointer());
                    // Indices 26 and 27 match byte offsets 208 and 216 in the setter (26*8 and
                    // 27*8); the point keeps full double precision, unlike DisplayRect.
                    return new Data.CFviPoint(cs[26], cs[27]);
                }
                set
                {
                    *((double*)((long)NativeMethodsB.FvlDisplay_GetWritePtrControlStatus(Body.ToPointer()) + 208)) = value.X;
                    *((double*)((long)NativeMethodsB.FvlDisplay_GetWritePtrControlStatus(Body.ToPointer()) + 216)) = value.Y;
                }
            }

            /// <summary>
            /// カーソル操作時の座標
            /// </summary>
            [XmlIgnore]
            [ReadOnly(true)]
            [Browsable(false)]
            public Point CursorPosition
            {
                get
                {
                    // A plain field; reading or setting it never touches native memory.
                    return (m_CursorPosition);
                }
                set
                {
                    m_CursorPosition = value;
                }
            }

            /// <summary>
            /// 表示する画像のサイズ
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.ImageSize")]
            [Category("Parameter")]
            public unsafe Size       ImageSize
            {
                get
                {
                    return NativeMethodsB.FvlDisplay_GetImageSize(Body.ToPointer());
                }
                set
                {
                    // The size is validated by the native side, and a rejection throws error code
                    // 11.
                    if ((!NativeMethodsB.FvlDisplay_SetImageSize(Body.ToPointer(), value.Width, value.Height)))
                        throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDisplay::ImageSize::set"));
                }
            }

            /// <summary>
            /// 画像の拡大率
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.Magnification")]
            [Category("Parameter")]
            public unsafe double     Magnification
            {
                get
                {
                    return (NativeMethodsB.FvlDisplay_GetLatestMagnification(Body.ToPointer()));
                }
                set
                {
                    // The negated test rejects zero, negatives and NaN, because any comparison
                    // with NaN is false; 0.5 passes, while 0.0 and -1.0 throw with the value in
                    // the message.
                    if ((!(0.0 < value)))
                        throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDisplay::Magnification::set", string.Format("mag={0} (0<mag)", value)));

                    NativeMethodsB.FvlDisplay_SetDisplayMagnification(Body.ToPointer(), value);
                }
            }

            /// <summary>
            /// 画像描画時のモード
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.HalftoneMode")]
            [Category("Parameter")]
            public unsafe bool       HalftoneMode
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return (NativeMethodsB.FvlDisplay_GetHalftoneMode(Body.ToPointer()));
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    NativeMethodsB.FvlDisplay_SetHalftoneMode(Body.ToPointer(), value);
                }
            }

            /// <summary>
            /// 画像描画ピクセルモード
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.PixelMode")]
            [Category("Parameter")]
            public unsafe PixelMode  PixelMode
            {
                get
                {
                    return ((PixelMode)NativeMethodsB.FvlDisplay_GetPixelModeMode(Body.ToPointer()));
                }
                set
                {
                    // Which PixelMode values are accepted is decided by the native setter's return
                    // value, not checked here.
                    if ((!NativeMethodsB.FvlDisplay_SetPixelMode(Body.ToPointer(), (int)value)))
                        throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDisplay::PixelMode::set"));
                }
            }

            /// <summary>
            /// 表示チャネル
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.DisplayChannel")]
            [Category("Parameter")]
            public unsafe int        DisplayChannel
            {
                get
                {
                    // The channel value crosses as uint: a negative int such as -1 is passed as
                    // 0xFFFFFFFF, and the getter's (int) cast maps such a value back to -1.
                    return ((int)NativeMethodsB.FvlDisplay_GetDisplayChannelList(Body.ToPointer()));
                }
                set
                {
                    if ((!NativeMethodsB.FvlDisplay_SetDisplayChannelList(Body.ToPointer(), (uint)value)))
                        throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDisplay::DisplayChannel::set"));
                }
            }

            /// <summary>
            /// バックバッファーのモード
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.BackBufferMode")]
            [Category("Parameter")]
            public unsafe BackBufferMode BackBufferMode
            {
                get
                {
                    return ((BackBufferMode)NativeMethodsB.FvlDisplay_GetBackBufferMode(Body.ToPointer()));
                }
                set
                {
                    if ((!NativeMethodsB.FvlDisplay_SetBackBufferMode(Body.ToPointer(), (int)value)))
                        throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDisplay::BackBufferMode::set"));
                }
            }

            /// <summary>
            /// バックバッファーのサイズ
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.BackBufferSize")]
            [Category("Parameter")]
            public unsafe Size       BackBufferSize
            {
                get
                {
                    return NativeMethodsB.FvlDisplay_GetBackDrawSize(Body.ToPointer());
                }
                set
                {
                    // The size goes to the native back-draw buffer and throws if rejected.
                    if ((!NativeMethodsB.FvlDisplay_SetBackDrawSize(Body.ToPointer(), value.Width, value.Height)))
                        throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDisplay::BackBufferSize::set"));
                }
            }

            /// <summary>
            /// 背景塗り潰しモード
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.BkMode")]
            [Category("Parameter")]
            public unsafe BkMode     BkMode
            {
                get
                {
                    return ((BkMode)NativeMethodsB.FvlDisplay_GetBkMode(Body.ToPointer()));
                }
                set
                {
                    // Unlike the other enum properties, BkMode is checked in managed code with
                    // Enum.IsDefined before the native call, so an undefined value throws and the
                    // native state is left as is.
                    if ((!Enum.IsDefined(typeof(FVIL.GDI.BkMode), value)))
                        throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDisplay::BkMode::set", string.Format("value({0}) is not defined.", value)));

                    NativeMethodsB.FvlDisplay_SetBkMode(Body.ToPointer(), (int)value);
                }
            }

            /// <summary>
            /// The native color is a 32-bit value with red in the low byte, green next and blue
            /// above it. Example: R = 0x12, G = 0x34, B = 0x56 packs to 0x563412. Alpha is not
            /// stored, and the getter builds the color with Color.FromArgb(r, g, b), so it always
            /// reads back fully opaque; the property is left out of the XML form.
            /// </summary>
            [XmlIgnore]
            [CFviDescription("P:FVIL.GDI.CFviDisplay.BkColor")]
            [Category("Parameter")]
            public unsafe Color      BkColor
            {
                get
                {
                    uint native = NativeMethodsB.FvlDisplay_GetBkColor(Body.ToPointer());
                    return (Color.FromArgb((byte)native, (byte)(native >> 8), (byte)(native >> 16)));
                }
                set
                {
                    NativeMethodsB.FvlDisplay_SetBkColor(Body.ToPointer(), (uint)(value.R | (value.G << 8) | (value.B << 16)));
                }
            }

            /// <summary>
            /// 背景描画に使用するブラシ
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.Background")]
            [Category("Parameter")]
            public CFviGdiBrush      Background
            {
                get
                {
                    return (m_Background);
                }
                set
                {
                    // Copies into the brush bound to native memory instead of swapping the object,
                    // so the native display keeps using the same storage.
                    m_Background.CopyFrom(value);
                }
            }

            /// <summary>
            /// マスクビットカウント
            /// </summary>
            [Browsable(false)]
            [XmlIgnore]
            public unsafe int        MaskBitCount
            {
                get
                {
                    return (NativeMethodsB.FvlDisplay_GetMaskBitCount(Body.ToPointer()));
                }
            }

            /// <summary>
            /// マスク透明度
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.MaskAlpha")]
            [Category("Parameter")]
            public unsafe byte       MaskAlpha
            {
                get
                {
                    return (NativeMethodsB.FvlDisplay_GetMaskAlpha(Body.ToPointer()));
                }
                set
                {
                    NativeMethodsB.FvlDisplay_SetMaskAlpha(Body.ToPointer(), value);
                }
            }

            /// <summary>
            /// マスク描画の可否
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.MaskEnable")]
            [Category("Parameter")]
            public unsafe bool       MaskEnable
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    // Index 0 selects the normal mask and 1 the essential mask; the same indices
                    // are passed to IsMaskEnable, SetMaskEnable and the mask color functions.
                    return (NativeMethodsB.FvlDisplay_IsMaskEnable(Body.ToPointer(), 0));
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    NativeMethodsB.FvlDisplay_SetMaskEnable(Body.ToPointer(), 0, value);
                }
            }

            /// <summary>
            /// マスク色
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.MaskColor")]
            [Category("Parameter")]
            [XmlIgnore]
            public unsafe Color      MaskColor
            {
                get
                {
                    uint native = NativeMethodsB.FvlDisplay_GetMaskColor(Body.ToPointer(), 0);
                    // Same red-in-low-byte unpacking as BkColor, for mask index 0.
                    return (Color.FromArgb((byte)native, (byte)(native >> 8), (byte)(native >> 16)));
                }
                set
                {
                    NativeMethodsB.FvlDisplay_SetMaskColor(Body.ToPointer(), 0, (uint)(value.R | (value.G << 8) | (value.B << 16)));
                    // The color is read back through the getter rather than taken from value, so
                    // the pattern overlay gets the stored, opaque color; a half-transparent input
                    // reaches m_ColorMask with alpha 255.
                    Color cr = MaskColor;
                    OverlayPatternModify.m_ColorMask = cr;
                }
            }

            /// <summary>
            /// 絶対マスク描画の可否
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.EssentialMaskEnable")]
            [Category("Parameter")]
            public unsafe bool       EssentialMaskEnable
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return (NativeMethodsB.FvlDisplay_IsMaskEnable(Body.ToPointer(), 1));
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    NativeMethodsB.FvlDisplay_SetMaskEnable(Body.ToPointer(), 1, value);
                }
            }

            /// <summary>
            /// 絶対マスク色
            /// </summary>
            [CFviDescription("P:FVIL.GDI.CFviDisplay.EssentialMaskColor")]
            [Category("Parameter")]
            [XmlIgnore]
            public unsafe Color      EssentialMaskColor
            {
                get
                {
                    uint native = NativeMethodsB.FvlDisplay_GetMaskColor(Body.ToPointer(), 1);
                    return (Color.FromArgb((byte)native, (byte)(native >> 8), (byte)(native >> 16)));
                }
                set
                {
                    NativeMethodsB.FvlDisplay_SetMaskColor(Body.ToPointer(), 1
                                                           , (uint)(value.R | (value.G << 8) | (value.B << 16)));
                    // Same read-back as MaskColor, here into m_ColorEssential of the
                    // pattern-modify overlay.
                    Color cr = EssentialMaskColor;
                    OverlayPatternModify.m_ColorEssential = cr;
                }
            }

            /// <summary>
            /// クリップボードから画像を取得する
            /// </summary>
            public unsafe void       CopyFromClipboard(Data.CFviImage image)
            {
                // A null image throws before any native call.
                if ((object.ReferenceEquals(image, null)))
                    throw (new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::GDI::CFviDisplay::CopyFromClipboard"));

                // SaveToBody first pushes the brush and the current image attachment to the native
                // display, so the native copy works on the managed state. On failure the error
                // code is read from the native object rather than fixed here.
                SaveToBody();
                FVCL.Data.CFvImage* l_image = image._fvcl();
                if ((!NativeMethodsB.FvlDisplay_CopyFromClip(Body.ToPointer(), l_image)))
                {
                    throw (new CFviException(NativeMethodsB.CFvObject_GetErrorCode((FVCL.CFvObject*)Body.ToPointer())
                                             , "FVIL::GDI::CFviDisplay::CopyFromClipboard"));
                }
            }

            /// <summary>
            /// ビットマップデータがクリップボードに保持しているか
            /// </summary>
            [return: MarshalAs(UnmanagedType.U1)]
            public unsafe static bool CheckClipboard()
            {
                // Static, so no display instance is needed to check for bitmap data.
                return (NativeMethodsB.FvlDisplay_CheckClip());
            }

            /// <summary>
            /// [内部使用専用]
            /// </summary>
            internal unsafe FVCL.GDI.CFvDisplay*  _fvcl()
            {
                // Raw native pointer for internal callers; it is only meaningful while the body is
                // allocated.
                return (FVCL.GDI.CFvDisplay*)Body.ToPointer();
            }

            [HandleProcessCorruptedStateExceptions]
            protected sealed override void  Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
            {
                // With A_0 true, _DisposeBody releases the native display and the finally block
                // still runs base.Dispose(true) if that release throws. With A_0 false only the
                // base class is called, so the image and overlay list are not touched.
                if (A_0)
                {
                    try
                    {
                        this._DisposeBody();
                    }
                    finally
                    {
                        base.Dispose(true);
                    }
                }
                else
                    base.Dispose(false);
            }
        }
    }
}
