/*
 * Wraps native matrix and vector bodies reached through _fvcl(). The constructors first create an
 * empty native object, and Resize or _Deserialize then fill it, so every later call finds a body
 * in place. Resize zeroes all elements. CopyFrom, the vector's params constructor and _Deserialize
 * resize before writing elements one at a time through bounds-checked indexers. Failed native
 * calls become a CFviException: INVALID_PARAMETER for Resize, or the native result code for
 * Inverse. The two enums name int arguments that matrix methods take.
 */
using System;
using System.Runtime.Serialization;
using FVCL.Data;

namespace FVIL
{
	/// <summary>Inversion methods of CFviMatrix.Inverse.</summary>
	public enum FCinverseMethod
	{
		/// <summary>
		/// Value passed as the int method argument of Inverse.
		/// </summary>
		General = 0,
	}

	/// <summary>Direction of CFviMatrix.flipdim.</summary>
	public enum FCdimOrient
	{
		FC_HORZ = 0,
		FC_VERT = 1,
	}
}

namespace FVIL.Data
{
	// Constructors, size and element access of the matrix.
	public partial class CFviMatrix
	{
		/// <summary>An empty (0 x 0) matrix.</summary>
		public CFviMatrix() : base(F.NewMatrix())
		{
		}

		/// <summary>A rows x cols matrix of zeros.</summary>
		public CFviMatrix(int rows, int cols) : this()
		{
			// Sizes that the native Resize rejects throw INVALID_PARAMETER out of this
			// constructor.
			Resize(rows, cols);
		}

		protected CFviMatrix(SerializationInfo info, StreamingContext context) : this()
		{
			_Deserialize(info, context);
		}

		/// <summary>Sets the size; every element becomes 0.</summary>
		public virtual unsafe void Resize(int rows, int cols)
		{
			if (!F.Resize(_fvcl(), rows, cols))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviMatrix::Resize");
			}
		}

		/// <summary>Element at row r, column c.</summary>
		public virtual unsafe double this[int r, int c]
		{
			get
			{
				// For a 2 x 3 matrix, r runs from 0 to 1 and c from 0 to 2, so this[1, 3] throws
				// before the native element pointer is formed.
				if (r < 0 || r >= Rows || c < 0 || c >= Columns) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviMatrix::default::get");
				return *F.At(_fvcl(), r, c);
			}
			set
			{
				if (r < 0 || r >= Rows || c < 0 || c >= Columns) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviMatrix::default::set");
				*F.At(_fvcl(), r, c) = value;
			}
		}

		/// <summary>Inverse by the given FCinverseMethod.</summary>
		public virtual unsafe CFviMatrix Inverse(int method)
		{
			CFviMatrix dst = new CFviMatrix();
			// The native call writes the inverse into the empty dst, and any non-zero return
			// becomes the exception's error code.
			int result = F.FVInverse(_fvcl(), dst._fvcl(), method);
			if (result != 0)
			{
				throw new CFviException(result, "FVIL::Data::CFviMatrix::Inverse");
			}
			return dst;
		}

		/// <summary>Takes the size and elements of another matrix.</summary>
		public override object CopyFrom(object @object)
		{
			base.CopyFrom(@object);
			// Self-copy returns after base.CopyFrom, because resizing this would zero the very
			// elements the loop then reads.
			if (object.ReferenceEquals(@object, this)) return this;
			CFviMatrix src = (CFviMatrix)@object;
			// Resize both sizes and zeroes this to match the source, so the loops below fill every
			// element.
			Resize(src.Rows, src.Columns);
			for (int r = 0; r < Rows; r++)
				for (int c = 0; c < Columns; c++) this[r, c] = src[r, c];
			AllocateOption = src.AllocateOption;
			return this;
		}

		/// <summary>Equal size and elements.</summary>
		public override bool Equals(object @object)
		{
			if (!base.Equals(@object)) return false;
			CFviMatrix m = (CFviMatrix)@object;
			// Sizes are compared first so that the element loop stays inside the bounds of both
			// matrices.
			if (m.Rows != Rows || m.Columns != Columns) return false;
			for (int r = 0; r < Rows; r++)
				for (int c = 0; c < Columns; c++)
					if (m[r, c] != this[r, c]) return false;
			return true;
		}

		void ReleaseManaged()
		{
		}
	}

	/// <summary>A column vector for CFviMatrix (multiplication and solve).</summary>
	[Serializable]
	public class CFviVector : CFviDataObject
	{
		public const int DataID = 201;

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public CFviVector(IntPtr body) : base(body)
		{
		}

		/// <summary>An empty vector.</summary>
		public CFviVector() : this(F.NewVector())
		{
		}

		/// <summary>A vector of the given values.</summary>
		public CFviVector(params double[] values) : this()
		{
			// An empty values array resizes to 0 elements, and the loop then does nothing.
			Resize(values.Length);
			for (int i = 0; i < values.Length; i++) this[i] = values[i];
		}

		protected CFviVector(SerializationInfo info, StreamingContext context) : this()
		{
			_Deserialize(info, context);
		}

		internal new unsafe CFvVector* _fvcl()
		{
			// Reads Body as the native vector record that Count and the indexer use.
			return (CFvVector*)Body.ToPointer();
		}

		/// <summary>Number of elements.</summary>
		public virtual unsafe int Count => _fvcl()->Rows;

		/// <summary>Sets the number of elements; every element becomes 0.</summary>
		public virtual unsafe void Resize(int count)
		{
			// A vector is held as a count x 1 matrix, or as 0 x 0 when empty. Resize(3) gives 3
			// rows, and Count reads Rows, so it reports 3.
			if (!F.Resize((CFvMatrix*)_fvcl(), count, count == 0 ? 0 : 1))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviVector::Resize");
			}
		}

		public virtual unsafe double this[int index]
		{
			get
			{
				if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviVector::default::get");
				// Elements are read directly from the native Data array once the index check
				// passes.
				return _fvcl()->Data[index];
			}
			set
			{
				if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Data::CFviVector::default::set");
				_fvcl()->Data[index] = value;
			}
		}

		public virtual double[] ToArray()
		{
			double[] v = new double[Count];
			for (int i = 0; i < v.Length; i++) v[i] = this[i];
			return v;
		}

		public override int GetDataID()
		{
			return DataID;
		}

		public override object Clone()
		{
			CFviVector clone = new CFviVector();
			clone.CopyFrom(this);
			return clone;
		}

		public override object CopyFrom(object @object)
		{
			base.CopyFrom(@object);
			if (object.ReferenceEquals(@object, this)) return this;
			// The source is copied out to an array before this is resized.
			double[] v = ((CFviVector)@object).ToArray();
			Resize(v.Length);
			for (int i = 0; i < v.Length; i++) this[i] = v[i];
			return this;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// The "Data" key is the one _Deserialize reads back with F.GetDoubleArray.
			info.AddValue("Data", ToArray());
		}

		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
			double[] v = F.GetDoubleArray(info, "Data");
			Resize(v.Length);
			for (int i = 0; i < v.Length; i++) this[i] = v[i];
		}

		public override bool Equals(object @object)
		{
			if (!base.Equals(@object)) return false;
			double[] a = ToArray(), b = ((CFviVector)@object).ToArray();
			// Vectors of different counts fail on array length before any element is compared.
			if (a.Length != b.Length) return false;
			for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false;
			return true;
		}

		public override int GetHashCode()
		{
			// A constant hash stays consistent with Equals, whose result depends on element values
			// that can change.
			return 0;
		}
	}
}
