/*
 * Exposes the parameters of a focus mark over a native memory block reached through Body. Size,
 * BkMode and BkColor are read and written directly at fixed byte offsets. The pen and brush are
 * wrapper objects that _Constructor builds over addresses inside the same block. Setting Pen or
 * Brush copies into those existing wrappers rather than replacing them, so they stay bound to the
 * block. That is also why SaveToBody and LoadFromBody only forward to the pen and brush. XML
 * reading and writing go element by element through Module1 helpers, while binary serialization,
 * copying and equality cover Size, Pen, Brush, BkMode and BkColor.
 */
namespace FVIL
{
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	namespace GDI
	{
		using System;
		using System.Drawing;
		using FVIL.Data;

		/// <summary>
		/// FocusMarkのパラメタクラス

		/// </summary>
		[Serializable()]
		public partial class CFviFocusMarkParam : CFviObject, System.ICloneable, System.Runtime.Serialization.ISerializable, System.Xml.Serialization.IXmlSerializable, FVIL.IFviCopyable
		{
			/// <summary>
			/// Wraps the pen at byte offset 16 of the native block and is flagged with
			/// DenyDisposeBody. It is created once in _Constructor and never replaced, because the
			/// Pen setter copies into it.
			/// </summary>
			protected CFviGdiPen m_Pen;
			/// <summary>
			/// Wraps the brush at byte offset 44 of the native block and is flagged with
			/// DenyDisposeBody. Like m_Pen, it lives as long as this object.
			/// </summary>
			protected CFviGdiBrush m_Brush;

			internal unsafe void _Constructor()
			{
                IntPtr focusmark_param_12;
                IntPtr focusmark_param_13;
                CFviGdiBrush brush;
                CFviGdiPen pen;
				// Stays false until both wrappers exist, so if either constructor throws, the
				// finally block disposes this object before the exception propagates.
				bool flag = false;
				try
				{
					focusmark_param_13 = new IntPtr((byte*)this.Body.ToPointer() + 16);
					pen = new CFviGdiPen(focusmark_param_13);
					this.m_Pen = pen;
					pen.DenyDisposeBody = true;
					focusmark_param_12 = this.Body;
					brush = new CFviGdiBrush(new IntPtr((byte*)focusmark_param_12.ToPointer() + 44));
					this.m_Brush = brush;
					brush.DenyDisposeBody = true;
					flag = true;
				}
				finally
				{
					if (!flag)
					{
						base.Dispose(true);
					}
				}
			}

			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
			public CFviFocusMarkParam(IntPtr body)
			    	: base(body)
			{
				this._Constructor();
			}

			/// <summary>

			/// 派生クラスはXMLの要素の読み込みを、このメソッドで実装すること。

			/// </summary>
			[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			protected virtual bool _ReadElement(XmlReader reader)
			{
				int tmp;
				string element_name;
				int tmp_12;
				string element_name_6;
				// Elements are read in the order WriteXml writes them: BkMode, Brush, Pen, Size,
				// AllocateOption. Each value goes through its property setter, so an undefined
				// BkMode throws.
				string element_name_7 = "BkMode";
				FVIL.GDI.BkMode tmp_0 = (FVIL.GDI.BkMode)Module1.ReadXmlElement(reader, element_name_7, typeof(FVIL.GDI.BkMode));
				this.BkMode = tmp_0;
				this.Brush = Module1.ReadBrush(reader, "Brush");
				this.Pen = Module1.ReadXmlPen(reader, "Pen");
				element_name_6 = "Size";
				tmp_12 = (int)Module1.ReadXmlElement(reader, element_name_6, typeof(int));
				this.Size = tmp_12;
				element_name = "AllocateOption";
				tmp = (int)Module1.ReadXmlElement(reader, element_name, typeof(int));
				this.AllocateOption = tmp;
				// Always returns true, so a failed read can surface only as an exception.
				return true;
			}
			// シリアライズ 
			[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
			public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
                object tmp_14, tmp_15, tmp_16;
				// The base data comes first, then Size, Pen, Brush, BkMode and BkColor under those
				// names.
				base.GetObjectData(info, context);
				int tmp_13 = this.Size;
				object tmp_12 = tmp_13;
				FVIL.CFviObject tmp_17 = this.Pen;
				tmp_16 = tmp_17;
				FVIL.CFviObject tmp_18 = this.Brush;
				tmp_15 = tmp_18;
				FVIL.GDI.BkMode tmp_19 = this.BkMode;
				tmp_14 = tmp_19;
				Color tmp_20 = this.BkColor;
				Color serial_param_0 = tmp_20;
				info.AddValue("Size", tmp_12);
				info.AddValue("Pen", tmp_16);
				info.AddValue("Brush", tmp_15);
				info.AddValue("BkMode", tmp_14);
				info.AddValue("BkColor", serial_param_0);
			}

			// XMLシリアライズ読み込みをするPublic Virtualメソッド

			public virtual void ReadXml(XmlReader reader)
			{
				// Consumes the start tag of the wrapping element, reads the children and consumes
				// the end tag. WriteXml writes only the children, because under IXmlSerializable
				// the caller writes the wrapper.
				reader.ReadStartElement();
				this._ReadElement(reader);
				reader.ReadEndElement();
			}

			// XMLシリアライズ保存をするPublic Virtualメソッド

			public virtual void WriteXml(XmlWriter writer)
			{
                object BkMode_tmp_20;
                object tmp_28;
                object tmp_29;
				// BkColor is marked XmlIgnore and is neither written here nor read back, so an XML
				// round trip leaves the reader's BkColor unchanged.
				BkMode_tmp_20 = this.BkMode;
				Module1.WriteXmlElement(writer, "BkMode", BkMode_tmp_20);
				FVIL.GDI.CFviGdiBrush serial_param_1 = this.Brush;
				tmp_29 = serial_param_1;
				Module1.WriteXmlElement(writer, "Brush", tmp_29);
				FVIL.GDI.CFviGdiPen serial_param_0 = this.Pen;
				tmp_28 = serial_param_0;
				Module1.WriteXmlElement(writer, "Pen", tmp_28);
				int tmp_30 = this.Size;
				Module1.WriteXmlElement(writer, "Size", tmp_30);
				int tmp_31 = this.AllocateOption;
				Module1.WriteXmlElement(writer, "AllocateOption", tmp_31);
			}
				
			// XMLスキーマをが必要なときは、このメソッドを上書きすること。

			public virtual XmlSchema GetSchema()
			{
				return null;
			}

			private unsafe void _Destructor()
			{}

            public virtual object Clone()
			{
				CFviFocusMarkParam clone = new CFviFocusMarkParam();
				clone.CopyFrom(this);
				return clone;
			}

			public virtual object CopyFrom(object @object)
			{
				// Copying onto itself returns at once, so the pen and brush never copy from
				// themselves.
				if (object.ReferenceEquals(@object, this))
				{
					return this;
				}
				// The cast throws for other types, and a null argument fails with
				// NullReferenceException when its Size is read.
				CFviFocusMarkParam obj = (CFviFocusMarkParam)@object;
				int tmp;
				tmp = obj.Size;
				this.Size = tmp;
				// The Pen and Brush setters copy the values into this object's own wrappers, so no
				// wrapper is shared with the source.
				this.Pen = obj.Pen;
				this.Brush = obj.Brush;
				FVIL.GDI.BkMode tmp_12;
				tmp_12 = obj.BkMode;
				this.BkMode = tmp_12;
				Color tmp_13;
				tmp_13 = obj.BkColor;
				this.BkColor = tmp_13;
				return this;
			}

			public override bool Equals(object @object)
			{
				// IsInstanceOfType rejects null and any object that is neither this runtime type
				// nor derived from it.
				if (!this.GetType().IsInstanceOfType(@object))
				{
					return false;
				}
				try
				{
					CFviFocusMarkParam obj = (CFviFocusMarkParam)@object;
					int tmp;
					tmp = obj.Size;
					if (this.Size != tmp)
					{
						return false;
					}
					FVIL.GDI.CFviGdiPen tmp_12;
					tmp_12 = obj.Pen;
					// Pen and brush are compared through their own operators. For the brush, this
					// compares style, color, hatch and pattern handle rather than references.
					if (this.Pen != tmp_12)
					{
						return false;
					}
					FVIL.GDI.CFviGdiBrush tmp_13;
					tmp_13 = obj.Brush;
					if (this.Brush != tmp_13)
					{
						return false;
					}
					FVIL.GDI.BkMode tmp_14;
					tmp_14 = obj.BkMode;
					if (this.BkMode != tmp_14)
					{
						return false;
					}
					Color tmp_15;
					tmp_15 = obj.BkColor;
					if (this.BkColor != tmp_15)
					{
						return false;
					}
					return true;
				}
				catch
				{
					return false;
				}
			}

			public override int GetHashCode()
			{
				// A constant keeps equal objects on equal hashes even though Equals compares
				// values that can change at any time.
				return 0;
			}

			[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			public static bool operator ==(CFviFocusMarkParam ope1, CFviFocusMarkParam ope2)
			{
				// Two nulls are equal, a null left side differs from any object, and otherwise
				// Equals decides, which returns false for a null right side.
				if (object.ReferenceEquals(ope1, null))
				{
					return object.ReferenceEquals(ope2, null);
				}
				return ope1.Equals(ope2);
			}
			[return : System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			public static bool operator !=(CFviFocusMarkParam ope1, CFviFocusMarkParam ope2)
			{
				return !(ope1 == ope2);
			}

			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
			public override void SaveToBody()
			{
				// Only the pen and brush need syncing, because Size, BkMode and BkColor live in
				// the native block and are accessed there directly.
				this.Pen.SaveToBody();
				this.Brush.SaveToBody();
			}

			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
			public override void LoadFromBody()
			{
				this.Pen.LoadFromBody();
				this.Brush.LoadFromBody();
			}

			/// <summary>
			/// スポットサイズ
			/// </summary>
			[System.ComponentModel.Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviFocusMarkParam.Size")]
			public virtual unsafe int Size
			{
				get
				{
					// Size is the int at byte offset 88 of the native body.
					return *(int*)((byte*)this.Body.ToPointer() + 88);
				}
				set
				{
					*(int*)((byte*)this.Body.ToPointer() + 88) = value;
				}
			}

			/// <summary>
			/// スポットペン

			/// </summary>
			[System.ComponentModel.Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviFocusMarkParam.Pen")]
			public virtual FVIL.GDI.CFviGdiPen Pen
			{
				get
				{
					return this.m_Pen;
				}
				set
				{
					// Copies into the existing wrapper instead of replacing it, so m_Pen stays
					// bound to offset 16 of the block.
					this.m_Pen.CopyFrom(value);
				}
			}

			/// <summary>
			/// スポットブラシ

			/// </summary>
			[System.ComponentModel.Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviFocusMarkParam.Brush")]
			public virtual FVIL.GDI.CFviGdiBrush Brush
			{
				get
				{
					return this.m_Brush;
				}
				set
				{
					// Copies into the existing wrapper at offset 44. A null value makes
					// CFviGdiBrush.CopyFrom throw CFviException.
					this.m_Brush.CopyFrom(value);
				}
			}

			/// <summary>
			/// スポット背景色モード
			/// </summary>
			[System.ComponentModel.Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviFocusMarkParam.BkMode")]
			public virtual unsafe FVIL.GDI.BkMode BkMode
			{
				get
				{
					// The raw int is cast without validation, so an undefined native value comes
					// back as an unnamed enum value.
					return (FVIL.GDI.BkMode) (*(int*)((byte*)this.Body.ToPointer() + 80));
				}
				set
				{
					if (!Enum.IsDefined(typeof(FVIL.GDI.BkMode), value))
					{
						throw new FVIL.CFviException(CFviError.FVIERROR_ERROR_OCCURED, "FVIL::GDI::CFviFocusMarkParam::BkMode::set", String.Format("value({0}) is not defined.", value));
					}
					*(int*)((byte*)this.Body.ToPointer() + 80) = (int)value;
				}
			}

			/// <summary>
			/// スポット背景色
			/// </summary>
			[System.ComponentModel.Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviFocusMarkParam.BkColor")]
			[XmlIgnore()]
			public virtual unsafe Color BkColor
			{
				get
				{
					// The int holds red in the low byte, then green, then blue. For example,
					// 0x563412 reads as R 0x12, G 0x34, B 0x56, and alpha comes back as 255
					// because the three-argument FromArgb makes the color opaque.
					uint brush_param_0 = (uint) (*(int*)((byte*)this.Body.ToPointer() + 84));
					return Color.FromArgb((byte)brush_param_0, (byte)(brush_param_0 >> 8), (byte)(brush_param_0 >> 16));
				}
				set
				{
					// Packs the color in the same layout. R 0x12, G 0x34, B 0x56 give 0x5600, then
					// 0x563400, then 0x563412, and alpha is dropped.
					uint App_param_57 = (uint)value.B << 8;
					uint App_param_56 = (value.G | App_param_57) << 8;
					*(int*)((byte*)this.Body.ToPointer() + 84) = value.R | (int)App_param_56;
				}
			}

			internal unsafe FVCL.GDI.CFvFocusMarkParam* _fvcl()
			{
				// Reinterprets the whole block as the native parameter struct for callers inside
				// the assembly.
				return (FVCL.GDI.CFvFocusMarkParam*)this.Body.ToPointer();
			}

			[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected override void Dispose(bool disposing)
			{
				// Base disposal sits in a finally block, so it still runs if _Destructor throws.
				if (disposing)
				{
					try
					{
						this._Destructor();
					}
					finally
					{
						base.Dispose(true);
					}
				}
				else
				{
					base.Dispose(false);
				}
			}
		}
	}
}
