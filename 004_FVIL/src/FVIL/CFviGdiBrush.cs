/*
 * Wraps a native brush reached through Body. Style and Color are fetched from and stored into the
 * native brush through Module1 calls on every access. The hatch style and the pattern handle are
 * held in managed fields. SaveToBody pushes either the hatch or the pattern handle into the native
 * brush, choosing by the current Style, so Style must be set before saving for the right branch to
 * run. LoadFromBody pulls the hatch back only for non-pattern styles. CopyFrom assigns through the
 * property setters, so its enum values pass the same checks as any caller's.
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

		[Serializable()]
		public partial class CFviGdiBrush : CFviGdiObject, System.Runtime.Serialization.ISerializable, System.Xml.Serialization.IXmlSerializable
		{
			/// <summary>
			/// The hatch is kept here and reaches native memory only through SaveToBody.
			/// LoadFromBody refreshes it for non-pattern styles.
			/// </summary>
			internal HatchStyle m_Hatch;
			[NonSerialized]
			internal IntPtr m_PatternHandle;

			internal unsafe void _Constructor()
			{
			}

			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
			public CFviGdiBrush(IntPtr body)
			    	: base(body)
			{
			}
			
			// シリアライズ 
			[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
			public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				// Style, Color and Hatch are added after the base data. The pattern handle is left
				// out.
				base.GetObjectData(info, context);
				object tmp;
				tmp = Style;
				info.AddValue("Style", tmp);
				Color brush_param_0 = Color;
				info.AddValue("Color", brush_param_0);
				tmp = Hatch;
				info.AddValue("Hatch", tmp);
			}

			private unsafe void _Destructor()
			{
			}

            public override object Clone()
			{
				CFviGdiBrush clone = new CFviGdiBrush();
				clone.CopyFrom(this);
				return clone;
			}

			public override object CopyFrom(object @object)
			{
				// Self-copy returns at once, and a null argument throws before base.CopyFrom runs.
				if (object.ReferenceEquals(@object, this))
				{
					return this;
				}
				if (object.ReferenceEquals(@object, null))
				{
					throw new CFviException(CFviError.FVIERROR_ERROR_OCCURED, "FVIL::GDI::CFviGdiBrush::CopyFrom");
				}
				base.CopyFrom(@object);
				// The cast throws if the argument is not a CFviGdiBrush. Style and Color are then
				// written straight into this brush's native body.
				CFviGdiBrush obj = (CFviGdiBrush)@object;
				Style = obj.Style;
				Color brush_param_0 = obj.Color;
				Color = brush_param_0;
				Hatch = obj.Hatch;
				IntPtr brush_param_1 = obj.PatternHandle;
				PatternHandle = brush_param_1;
				return this;
			}

			public static bool operator ==(CFviGdiBrush ope1, CFviGdiBrush ope2)
			{
				if (object.ReferenceEquals(ope1, null))
				{
					return object.ReferenceEquals(ope2, null);
				}
				// A null left side is equal only to null. Otherwise Equals decides, which rejects
				// a null right side.
				return ope1.Equals(ope2);
			}
			public static bool operator !=(CFviGdiBrush ope1, CFviGdiBrush ope2)
			{
				return !(ope1 == ope2);
			}

			public override bool Equals(object @object)
			{
				// Rejects null and unrelated types. Style and Color are then read from both native
				// bodies, and any exception counts as inequality.
				if (!this.GetType().IsInstanceOfType(@object))
				{
					return false;
				}
				try
				{
                    IntPtr brush_param_2;
                    IntPtr brush_param_3;
                	CFviGdiBrush obj = (CFviGdiBrush)@object;
					if (this.Style != obj.Style)
					{
						return false;
					}
					Color brush_param_1 = obj.Color;
					if (this.Color != brush_param_1)
					{
						return false;
					}
					if (this.Hatch != obj.Hatch)
					{
						return false;
					}

					brush_param_3 = obj.PatternHandle;
					brush_param_2 = this.PatternHandle;
					// Handles compare as addresses, so two brushes holding separate handles are
					// unequal even if the patterns look alike.
					if (brush_param_2 != brush_param_3)
					{
						return false;
					}
					// The base comparison runs only after every brush-specific value matches.
					return base.Equals(@object);
				}
				catch
				{
					return false;
				}
			}

			public override int GetHashCode()
			{
				// A constant keeps equal brushes on equal hashes, because every compared value can
				// change after the brush is hashed.
				return 0;
			}

			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
			public override unsafe void SaveToBody()
			{
				base.SaveToBody();
				FVIL.GDI.BrushStyle style = Style;
				// The hatch is pushed for every style other than Pattern and DIBPattern. A false
				// return from SetHatch becomes a CFviException.
				if ((style != FVIL.GDI.BrushStyle.Pattern && style != FVIL.GDI.BrushStyle.DIBPattern))
				{
					void* ret = Body.ToPointer();
					if (!Module1.SetHatch((FVCL.GDI.CFvGdiBrush*)ret, (uint)this.m_Hatch))
					{
						throw new CFviException(CFviError.FVIERROR_ERROR_OCCURED, "FVIL::GDI::CFviGdiBrush::SaveToBody");
					}
				}
				else
				{
                    // For pattern styles, the stored handle is passed as a raw pointer, and a
                    // false return from SetPattern becomes a CFviException.
                    IntPtr brush_param_8 = this.PatternHandle;
					if (!Module1.SetPattern((FVCL.GDI.CFvGdiBrush*)Body.ToPointer(), brush_param_8.ToPointer()))
					{
						throw new CFviException(CFviError.FVIERROR_ERROR_OCCURED, "FVIL::GDI::CFviGdiBrush::SaveToBody");
					}
				}
			}

			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
			public override unsafe void LoadFromBody()
			{
				base.LoadFromBody();
				FVIL.GDI.BrushStyle style = Style;
				if ((style != FVIL.GDI.BrushStyle.Pattern && style != FVIL.GDI.BrushStyle.DIBPattern))
				{
					void* ret = Body.ToPointer();
					uint hatch_0 = Module1.GetHatch((FVCL.GDI.CFvGdiBrush*)ret);
					FVIL.GDI.HatchStyle tmp = (FVIL.GDI.HatchStyle)((int)hatch_0);
					// An undefined native hatch value is ignored and the previous m_Hatch is kept,
					// so a bad native value never throws here.
					if (Enum.IsDefined(typeof(HatchStyle), tmp))
					{
						Hatch = tmp;
					}
				}
			}

			/// <summary>
			/// ブラシのパターン
			/// </summary>
			[System.ComponentModel.Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviGdiBrush.Style")]
			public virtual unsafe FVIL.GDI.BrushStyle Style
			{
				get
				{
					void* ret = Body.ToPointer();
					// Read from the native brush on each call, so the value reflects any change
					// made to the body.
					uint brush_0 = Module1.GetStyle((FVCL.GDI.CFvGdiBrush*)ret);
					return (FVIL.GDI.BrushStyle)((int)brush_0);
				}
				set
				{
					// Undefined values throw before native memory is touched.
					if (!Enum.IsDefined(typeof(BrushStyle), value))
					{
						throw new CFviException(CFviError.FVIERROR_ERROR_OCCURED, "FVIL::GDI::CFviGdiBrush::Style::set", String.Format("style({0}) is not defined.", value));
					}
					void* ret = Body.ToPointer();
					Module1.SetStyle((FVCL.GDI.CFvGdiBrush*)ret, (uint)value);
				}
			}

			/// <summary>
			/// ブラシの色
			/// </summary>
			[System.ComponentModel.Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviGdiBrush.Color")]
			public virtual unsafe System.Drawing.Color Color
			{
				get
				{
					void* ret = Body.ToPointer();
					uint object_0 = Module1.GetColor((FVCL.GDI.CFvGdiBrush*)ret);
					// Uses the same layout as CFviFocusMarkParam.BkColor, with red in the low
					// byte, green next and blue above. Alpha is not stored and reads back as 255.
					return System.Drawing.Color.FromArgb((byte)object_0, (byte)(object_0 >> 8), (byte)(object_0 >> 16));
				}
				set
				{
					void* ret = Body.ToPointer();
					uint object_4 = (uint)value.B << 8;
					// For R 0x12, G 0x34, B 0x56, this builds 0x5600, then 0x563400, and then
					// passes 0x563412 to SetColor.
					uint object_3 = (value.G | object_4) << 8;
					Module1.SetColor((FVCL.GDI.CFvGdiBrush*)ret, value.R | object_3);
				}
			}

			/// <summary>
			/// ハッチの副パターン
			/// </summary>
			[System.ComponentModel.Category("Parameter")]
			[CFviDescription("P:FVIL.GDI.CFviGdiBrush.Hatch")]
			public virtual FVIL.GDI.HatchStyle Hatch
			{
				get
				{
					return this.m_Hatch;
				}
				set
				{
					// Validated here, so CopyFrom and any caller cannot store an undefined hatch.
					if (!Enum.IsDefined(typeof(HatchStyle), value))
					{
						throw new CFviException(CFviError.FVIERROR_ERROR_OCCURED, "FVIL::GDI::CFviGdiBrush::Hatch::set", String.Format("style({0}) is not defined.", value));
					}
					this.m_Hatch = value;
				}
			}

			/// <summary>
			/// ブラシのパターンハンドル
			/// </summary>
			[System.ComponentModel.ReadOnly(true)]
			[System.ComponentModel.Browsable(false)]
			[XmlIgnore()]
			public virtual IntPtr PatternHandle
			{
				get
				{
					return this.m_PatternHandle;
				}
				set
				{
					this.m_PatternHandle = value;
				}
			}

			internal unsafe FVCL.GDI.CFvGdiBrush* _fvcl()
			{
				// Reinterprets Body as the native brush struct for callers inside the assembly.
				return (FVCL.GDI.CFvGdiBrush*)Body.ToPointer();
			}

			[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					try
					{
						// _Destructor is empty, and the finally block still runs base disposal if
						// it throws.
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
