/*
 * Holds a caliper rectangle as two pairs of lengths (long1 with short1, long2 with short2) plus a
 * center point, exposed through plain get/set properties grouped under the Parameter category.
 * Equality compares all five values, and the properties can be set in any order because none of
 * them is checked against or derived from another.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using FVIL.Data;

namespace FVIL.Caliper
{
	[Serializable]
	public partial struct CFviCaliperRectangle
	{
		public CFviCaliperRectangle(double long1, double short1, double long2, double short2, CFviPoint center)
		{
			this.long1 = long1;
			this.short1 = short1;
			this.long2 = long2;
			this.short2 = short2;
			CFviPoint point = center;
			this.center = point;
		}

		/// <summary>Equal when both are caliper rectangles with the same lengths and center.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Equality(ValueType ope1, ValueType ope2)
		{
			// Both operands arrive boxed as ValueType, so a null or any other type makes the
			// result false rather than throwing; two nulls also compare unequal.
			if (!(ope1 is CFviCaliperRectangle) || !(ope2 is CFviCaliperRectangle)) return false;
			CFviCaliperRectangle a = (CFviCaliperRectangle)ope1, b = (CFviCaliperRectangle)ope2;
			// Lengths use exact double equality, so 1.0 and 1.0000001 differ; the center is
			// compared with CFviPoint's own == operator.
			return a.long1 == b.long1 && a.short1 == b.short1 && a.long2 == b.long2 && a.short2 == b.short2 && a.center == b.center;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool op_Inequality(ValueType ope1, ValueType ope2)
		{
			// This is the exact negation of op_Equality, so a null or non-rectangle operand makes
			// it true.
			return !op_Equality(ope1, ope2);
		}

		public override int GetHashCode()
		{
			// A constant hash keeps equal values hashing alike, whatever their fields hold.
			return 0;
		}

		/// <summary>
		/// Setters store the value as given; no range or sign check is made, so negative lengths
		/// are kept.
		/// </summary>
		[CFviDescription("P:FVIL.Caliper.CFviCaliperRectangle.Long1")]
		[Category("Parameter")]
		public double Long1
		{
			get
			{
				return this.long1;
			}
			set
			{
				this.long1 = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Caliper.CFviCaliperRectangle.Short1")]
		public double Short1
		{
			get
			{
				return this.short1;
			}
			set
			{
				this.short1 = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Caliper.CFviCaliperRectangle.Long2")]
		public double Long2
		{
			get
			{
				return this.long2;
			}
			set
			{
				this.long2 = value;
			}
		}

		[Category("Parameter")]
		[CFviDescription("P:FVIL.Caliper.CFviCaliperRectangle.Short2")]
		public double Short2
		{
			get
			{
				return this.short2;
			}
			set
			{
				this.short2 = value;
			}
		}

		[CFviDescription("P:FVIL.Caliper.CFviCaliperRectangle.Center")]
		[Category("Parameter")]
		public CFviPoint Center
		{
			get
			{
				return this.center;
			}
			set
			{
				this.center = value;
			}
		}

		private double long1;

		private double short1;

		private double long2;

		private double short2;

		private CFviPoint center;
	}
}
