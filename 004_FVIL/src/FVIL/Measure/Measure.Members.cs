/*
 * Gives the measurement and result wrappers parameterless constructors that allocate native
 * records through New. Properties read and write those records through _fvcl(). Histogram and
 * projection results expose a count, bounds-checked indexers, Clear, and copying that resizes the
 * native item array first. Equality compares counts and items before deferring to the base class.
 * The projection enumerator reads native items by Index. FviInterop.Copy overloads copy into a
 * target and create one when it is null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace FVIL.Measure
{
	/// <summary>Error code the measurement classes give when Validate fails (they have no destination).</summary>
	internal static class MESSAGE_STRING
	{
		public const int INVALID_IMAGE_PARSER = ErrorCode.NOT_SUPPORTED;
	}

	public partial class CFviStatistics
	{
		public CFviStatistics() : this(FVCL.Measure.CFvStatistics.New()) { }

		[CFviDescription("P:FVIL.Measure.CFviStatistics.Channel")]
		[Category("Parameter")]
		public virtual unsafe int Channel
		{
			// Read and written straight on the native record, with no range check here.
			get { return _fvcl()->Channel; }
			set { _fvcl()->Channel = value; }
		}
	}

	public partial class CFviStatisticsEx
	{
		public CFviStatisticsEx() : this(FVCL.Measure.CFvStatisticsEx.New()) { }
	}

	public partial class CFviProjection
	{
		public CFviProjection() : this(FVCL.Measure.CFvProjection.New()) { }
	}

	public partial class CFviHistogram
	{
		public CFviHistogram() : this(FVCL.Measure.CFvHistogram.New()) { }
	}

	public partial class CFviHistogramResult
	{
		public CFviHistogramResult() : this(FVCL.Measure.CFvHistogramResult.New()) { }

		/// <summary>Number of bins.</summary>
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual unsafe int Count { get { return _fvcl()->Count; } }

		/// <summary>Pixel count of bin index.</summary>
		public virtual unsafe uint this[int index]
		{
			get
			{
				// Valid indexes are 0 to Count − 1; with 256 bins, 0 to 255.
				if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Measure::CFviHistogramResult::default::get");
				return _fvcl()->Items[index];
			}
		}

		/// <summary>
		/// Clearing resizes the native array to zero bins.
		/// </summary>
		public virtual unsafe void Clear() { FVCL.Measure.CFvHistogramResult.Resize(_fvcl(), 0); }

		public virtual unsafe void CopyFrom(IList<uint> values)
		{
			// Resizing first gives Items room for every value. A null list throws
			// NullReferenceException at values.Count.
			FVCL.Measure.CFvHistogramResult.Resize(_fvcl(), values.Count);
			for (int i = 0; i < values.Count; i++) _fvcl()->Items[i] = values[i];
		}

		public override object CopyFrom(object @object)
		{
			// Copying onto itself returns at once.
			if (ReferenceEquals(@object, this)) return this;
			base.CopyFrom(@object);
			CopyFrom(((CFviHistogramResult)@object).ToArray());
			return this;
		}

		public override bool Equals(object @object)
		{
			// The argument must be this runtime type or derived from it, and null gives false. A
			// derived instance can therefore equal a base one in one direction only.
			if (!GetType().IsInstanceOfType(@object)) return false;
			CFviHistogramResult other = (CFviHistogramResult)@object;
			if (other.Count != Count) return false;
			// Bins are compared one by one before base.Equals runs.
			for (int i = 0; i < Count; i++) if (other[i] != this[i]) return false;
			return base.Equals(@object);
		}
	}

	public partial class CFviProjectionResult
	{
		public CFviProjectionResult() : this(FVCL.Measure.CFvProjectionResult.New()) { }

		/// <summary>Number of lines.</summary>
		[XmlIgnore]
		[ReadOnly(true)]
		public virtual unsafe int Count { get { return _fvcl()->Count; } }

		/// <summary>Statistics of line index.</summary>
		public virtual unsafe Statistics this[int index]
		{
			get
			{
				if (index < 0 || index >= Count) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Measure::CFviProjectionResult::default::get");
				return Statistics.fvil_cast(&_fvcl()->Items[index]);
			}
		}

		public virtual unsafe void Clear() { FVCL.Measure.CFvProjectionResult.Resize(_fvcl(), 0); }

		public virtual unsafe void CopyFrom(IList<Statistics> values)
		{
			FVCL.Measure.CFvProjectionResult.Resize(_fvcl(), values.Count);
			// Each Statistics is written into the native item through copy_to_fvcl.
			for (int i = 0; i < values.Count; i++) Statistics.copy_to_fvcl(values[i], &_fvcl()->Items[i]);
		}

		/// <summary>
		/// Snapshot built through the bounds-checked indexer.
		/// </summary>
		public virtual Statistics[] ToArray()
		{
			Statistics[] ret = new Statistics[Count];
			for (int i = 0; i < ret.Length; i++) ret[i] = this[i];
			return ret;
		}

		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this)) return this;
			base.CopyFrom(@object);
			CFviProjectionResult src = (CFviProjectionResult)@object;
			// Items are copied first, then Window and Direction.
			CopyFrom(src.ToArray());
			Window = src.Window;
			Direction = src.Direction;
			return this;
		}

		public override bool Equals(object @object)
		{
			if (!GetType().IsInstanceOfType(@object)) return false;
			CFviProjectionResult other = (CFviProjectionResult)@object;
			// Count, Direction and Window are compared before any item.
			if (other.Count != Count || other.Direction != Direction || other.Window != Window) return false;
			for (int i = 0; i < Count; i++)
			{
				Statistics a = this[i], b = other[i];
				// Only these five fields count, compared with exact double equality.
				if (a.Count != b.Count || a.Sum != b.Sum || a.Min != b.Min || a.Max != b.Max || a.Variance != b.Variance) return false;
			}
			return base.Equals(@object);
		}
	}

	internal partial class CFviProjectionResultEnumerator
	{
		public virtual unsafe bool MoveNext()
		{
			// Index is advanced before the check. The call returns false when Body is null or
			// Index falls outside 0 to Count − 1.
			Index++;
			return Body != null && Index >= 0 && Index < Body->Count;
		}

		/// <summary>
		/// No bounds check here; only valid after MoveNext has returned true.
		/// </summary>
		public virtual unsafe object Current { get { return Statistics.fvil_cast(&Body->Items[Index]); } }

		unsafe Statistics IEnumerator<Statistics>.Current { get { return Statistics.fvil_cast(&Body->Items[Index]); } }
	}
}

namespace FVIL
{
	/// <summary>Copies between result objects and hands back the target.</summary>
	internal static partial class FviInterop
	{
		internal static Statistics Copy(Statistics src, Statistics dst)
		{
			// A null src returns dst unchanged, which may itself be null. A null dst gets a new
			// instance to copy into.
			if (src == null) return dst;
			if (dst == null) dst = new Statistics();
			dst.CopyFrom(src);
			return dst;
		}

		internal static Measure.CFviProjectionResult Copy(Measure.CFviProjectionResult src, Measure.CFviProjectionResult dst)
		{
			if (src == null) return dst;
			if (dst == null) dst = new Measure.CFviProjectionResult();
			dst.CopyFrom(src);
			return dst;
		}
	}
}
