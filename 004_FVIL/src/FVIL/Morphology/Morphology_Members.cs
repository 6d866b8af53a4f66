using System;
using System.ComponentModel;

// Parameterless constructors of the morphology operations (each allocates its record) and the
// parameters and structure element members the files use but do not declare.

namespace FVIL.Morphology
{
	public partial class CFviErosion
	{
		/// <summary>A new object with its own record.</summary>
		public CFviErosion() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvErosion>()) { }
	}

	public partial class CFviDilation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviDilation() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvDilation>()) { }
	}

	public partial class CFviOpening
	{
		/// <summary>A new object with its own record.</summary>
		public CFviOpening() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvOpening>()) { }
	}

	public partial class CFviClosing
	{
		/// <summary>A new object with its own record.</summary>
		public CFviClosing() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvClosing>()) { }
	}

	public partial class CFviTopHat
	{
		/// <summary>A new object with its own record.</summary>
		public CFviTopHat() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvTopHat>()) { }
	}

	public partial class CFviBottomHat
	{
		/// <summary>A new object with its own record.</summary>
		public CFviBottomHat() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvBottomHat>()) { }
	}

	public partial class CFviHitOrMiss
	{
		/// <summary>A new object with its own record.</summary>
		public CFviHitOrMiss() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvHitOrMiss>()) { }

		/// <summary>Constrained hit-or-miss: a pixel fits only when it is the minimum over the hit cells.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Morphology.CFviHitOrMiss.Constrain")]
		public virtual unsafe bool Constrain
		{
			get { return ((FVCL.Morphology.CFvMorphology*)Body.ToPointer())->Constrain != 0; }
			set { ((FVCL.Morphology.CFvMorphology*)Body.ToPointer())->Constrain = value ? 1 : 0; }
		}
	}

	public partial class CFviThinning
	{
		/// <summary>A new object with its own record.</summary>
		public CFviThinning() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvThinning>()) { }

		/// <summary>Constrained hit-or-miss: a pixel fits only when it is the minimum over the hit cells.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Morphology.CFviThinning.Constrain")]
		public virtual unsafe bool Constrain
		{
			get { return ((FVCL.Morphology.CFvMorphology*)Body.ToPointer())->Constrain != 0; }
			set { ((FVCL.Morphology.CFvMorphology*)Body.ToPointer())->Constrain = value ? 1 : 0; }
		}
	}

	public partial class CFviThickening
	{
		/// <summary>A new object with its own record.</summary>
		public CFviThickening() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvThickening>()) { }

		/// <summary>Constrained hit-or-miss: a pixel fits only when it is the minimum over the hit cells.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Morphology.CFviThickening.Constrain")]
		public virtual unsafe bool Constrain
		{
			get { return ((FVCL.Morphology.CFvMorphology*)Body.ToPointer())->Constrain != 0; }
			set { ((FVCL.Morphology.CFvMorphology*)Body.ToPointer())->Constrain = value ? 1 : 0; }
		}
	}

	public partial class CFviErosion3x3
	{
		/// <summary>A new object with its own record.</summary>
		public CFviErosion3x3() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvErosion3x3>()) { }
	}

	public partial class CFviDilation3x3
	{
		/// <summary>A new object with its own record.</summary>
		public CFviDilation3x3() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvDilation3x3>()) { }
	}

	public partial class CFviOpening3x3
	{
		/// <summary>A new object with its own record.</summary>
		public CFviOpening3x3() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvOpening3x3>()) { }
	}

	public partial class CFviClosing3x3
	{
		/// <summary>A new object with its own record.</summary>
		public CFviClosing3x3() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvClosing3x3>()) { }
	}

	public partial class CFviTopHat3x3
	{
		/// <summary>A new object with its own record.</summary>
		public CFviTopHat3x3() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvTopHat3x3>()) { }
	}

	public partial class CFviBottomHat3x3
	{
		/// <summary>A new object with its own record.</summary>
		public CFviBottomHat3x3() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvBottomHat3x3>()) { }
	}

	public partial class CFviThinningPre
	{
		/// <summary>A new object with its own record.</summary>
		public CFviThinningPre() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvThinningPre>()) { }
	}

	public partial class CFviThickeningPre
	{
		/// <summary>A new object with its own record.</summary>
		public CFviThickeningPre() : this(FVCL.Morphology.Morphologies.Create<FVCL.Morphology.CFvThickeningPre>()) { }
	}

	public abstract partial class CFviMorphology3x3
	{
		/// <summary>Neighbourhood of the 3 x 3 element: eight (square) or four (cross).</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Morphology.CFviMorphology3x3.Mode")]
		public virtual unsafe DRAVELIN.Morphology.Mode Mode
		{
			get { return (DRAVELIN.Morphology.Mode)((FVCL.Morphology.CFvMorphology3x3*)Body.ToPointer())->Mode; }
			set
			{
				if (value != DRAVELIN.Morphology.Mode.Eight && value != DRAVELIN.Morphology.Mode.Four) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Morphology::CFviMorphology3x3::Mode::set");
				((FVCL.Morphology.CFvMorphology3x3*)Body.ToPointer())->Mode = (int)value;
			}
		}

		/// <summary>Number of times each erosion and dilation is applied (1 or more).</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Morphology.CFviMorphology3x3.FilterNum")]
		public virtual unsafe int FilterNum
		{
			get { return ((FVCL.Morphology.CFvMorphology3x3*)Body.ToPointer())->FilterNum; }
			set
			{
				if (value < 1) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Morphology::CFviMorphology3x3::FilterNum::set");
				((FVCL.Morphology.CFvMorphology3x3*)Body.ToPointer())->FilterNum = value;
			}
		}
	}

	public abstract partial class CFviMorphologyPre
	{
		/// <summary>Golay element pair (L, E or I, in 4 or 8 connectivity).</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Morphology.CFviMorphologyPre.PairedSE")]
		public virtual unsafe DRAVELIN.Morphology.PairedSE PairedSE
		{
			get { return (DRAVELIN.Morphology.PairedSE)((FVCL.Morphology.CFvMorphologyPre*)Body.ToPointer())->PairedSE; }
			set
			{
				if (value < DRAVELIN.Morphology.PairedSE.L4 || value > DRAVELIN.Morphology.PairedSE.I8) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Morphology::CFviMorphologyPre::PairedSE::set");
				((FVCL.Morphology.CFvMorphologyPre*)Body.ToPointer())->PairedSE = (int)value;
			}
		}

		/// <summary>Number of passes (0: until nothing changes).</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Morphology.CFviMorphologyPre.FilterNum")]
		public virtual unsafe int FilterNum
		{
			get { return ((FVCL.Morphology.CFvMorphologyPre*)Body.ToPointer())->FilterNum; }
			set
			{
				if (value < 0) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Morphology::CFviMorphologyPre::FilterNum::set");
				((FVCL.Morphology.CFvMorphologyPre*)Body.ToPointer())->FilterNum = value;
			}
		}
	}

	public partial class CFviStructureElement
	{
		/// <summary>A new empty 3 x 3 element (call SetMask and Create to use it).</summary>
		public CFviStructureElement() : this(FVCL.Morphology.CFvStructureElement.New()) { }

		unsafe FVCL.Morphology.CFvStructureElement* _record() => (FVCL.Morphology.CFvStructureElement*)Body.ToPointer();

		/// <summary>Width of the element.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Morphology.CFviStructureElement.HorzSize")]
		public virtual unsafe int HorzSize { get { return _record()->Horz; } }

		/// <summary>Height of the element.</summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Morphology.CFviStructureElement.VertSize")]
		public virtual unsafe int VertSize { get { return _record()->Vert; } }

		/// <summary>Sets the size; the mask is cleared and the anchor put at the centre.</summary>
		public virtual unsafe void SetSize(int horz, int vert)
		{
			if (!FVCL.Morphology.CFvStructureElement.SetSize(_record(), horz, vert))
				throw new CFviException(NativeMethods.GetErrorCode((FVCL.CFvObject*)Body.ToPointer()), "FVIL::Morphology::CFviStructureElement::SetSize");
		}

		/// <summary>Sets a mask cell (non-zero: on the element).</summary>
		public virtual unsafe void SetMask(int x, int y, byte value)
		{
			if (x < 0 || y < 0 || x >= HorzSize || y >= VertSize) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Morphology::CFviStructureElement::SetMask");
			_record()->Mask[y * HorzSize + x] = value;
		}

		/// <summary>Gets a mask cell.</summary>
		public virtual unsafe byte GetMask(int x, int y)
		{
			if (x < 0 || y < 0 || x >= HorzSize || y >= VertSize) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Morphology::CFviStructureElement::GetMask");
			return _record()->Mask[y * HorzSize + x];
		}

		/// <summary>Builds the element from the mask; an empty mask throws.</summary>
		public virtual unsafe void Create()
		{
			if (!FVCL.Morphology.CFvStructureElement.Create(_record()))
				throw new CFviException(NativeMethods.GetErrorCode((FVCL.CFvObject*)Body.ToPointer()), "FVIL::Morphology::CFviStructureElement::Create");
		}

		/// <summary>True once Create has built the element.</summary>
		public virtual unsafe bool IsCreate()
		{
			return _record()->Handle != IntPtr.Zero;
		}
	}
}

namespace FVIL.Morphology
{
	public partial class CFviStructureElement
	{
		/// <summary>Frees the mask and the built element.</summary>
		internal void Destroy()
		{
			FVCL.Morphology.CFvStructureElement.Release(Body);
		}
	}

	/// <summary>Reading and writing the structure element's stored values.</summary>
	internal static class StructureElementStore
	{
		static bool Has(System.Runtime.Serialization.SerializationInfo info, string name)
		{
			foreach (System.Runtime.Serialization.SerializationEntry e in info) if (e.Name == name) return true;
			return false;
		}

		internal static int _I32(this System.Runtime.Serialization.SerializationInfo info, string name, int current)
		{
			return Has(info, name) ? info.GetInt32(name) : current;
		}

		internal static System.Drawing.Point _PNT32(this System.Runtime.Serialization.SerializationInfo info, string name, System.Drawing.Point current)
		{
			return Has(info, name) ? (System.Drawing.Point)info.GetValue(name, typeof(System.Drawing.Point)) : current;
		}

		internal static byte[] _ArrayI8(this System.Runtime.Serialization.SerializationInfo info, string name)
		{
			return (byte[])info.GetValue(name, typeof(byte[]));
		}

		internal static object _ReadFvilValue(this System.Xml.XmlReader reader, string name, Type type)
		{
			return Module1.ReadXmlElement(reader, name, type);
		}

		internal static System.Drawing.Point _PNT32(this System.Xml.XmlReader reader, string name)
		{
			return (System.Drawing.Point)Module1.ReadXmlElement(reader, name, typeof(System.Drawing.Point));
		}

		internal static void _WriteFvilValue(this System.Xml.XmlWriter writer, string name, object value)
		{
			Module1.WriteXmlElement(writer, name, value);
		}
	}
}
