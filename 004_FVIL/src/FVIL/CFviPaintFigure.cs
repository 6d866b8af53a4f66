/*
 * Holds the state that every paint figure shares: a 16-slot density array kept on the managed side
 * and a fill mode kept in the native body. Subclasses chain CopyFrom, Equals and GetObjectData to
 * this class after handling their own geometry, so densities and fill mode travel with each copy,
 * comparison and serialization. The density array is allocated once and afterwards only
 * overwritten element by element.
 */
namespace FVIL
{
	namespace Paint
	{
	using System;
	using FVCL;
	using FVIL;
	using FVIL.Data;
	using FVIL.Paint;
	using System.Runtime.CompilerServices;
	using System.Runtime.ExceptionServices;
	using System.ComponentModel;

	[Serializable()]
	public abstract partial class CFviPaintFigure : CFviObject, ICloneable, IFviCopyable
	{
		#region Copy Constructor

		/// <summary>
		/// Allocated with 16 elements in the constructor; the Densities setter writes into it in
		/// place and never swaps in another array.
		/// </summary>
		protected double[] m_Densities;
		private void Copy_Constructor_Helper()
		{
		}
		public abstract object Clone();

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Densities", Densities);
			info.AddValue("FillMode", this.FillMode);
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviPaintFigure(IntPtr body) : base(body)
		{
			var success = false;
			try
			{
				// If this allocation throws, success stays false, and Dispose(true) releases what
				// the base constructor set up before the exception propagates.
				m_Densities = new double[16];
				success = true;
			}
			finally
			{
				if (!success)
				{
					Dispose(true);
				}
			}
		}
		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					Copy_Constructor_Helper();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}

		public virtual object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this))
			{
				return this;
			}
			if (ReferenceEquals(@object, null))
			{
				// Null is rejected here; an argument of an unrelated type throws
				// InvalidCastException at the cast below.
				throw new CFviException(MESSAGE_STRING.WORNG_PARAMETER, "FVIL::Paint::CFviPaintFigure::CopyFrom", "object is null");
			}
			var From = (CFviPaintFigure)@object;
			// Goes through the setter, so elements are copied into this object's own array and the
			// two figures never share one.
			Densities = From.Densities;
			this.FillMode = From.FillMode;
			return this;
		}

		#endregion

		#region Comparison
		public override bool Equals(object @object)
		{
			// Passes only when the argument is of this object's runtime type or derived from it;
			// null fails here, so the cast below never receives null.
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			else
			{
				try
				{
					var RightHandSide = (CFviPaintFigure)@object;
					{
						var p1 = Densities;
						var p2 = RightHandSide.Densities;
						var count = p2.Length;
						if (p1.Length != count)
						{
							return false;
						}
						for (var i = 0; i < RightHandSide.Densities.Length; i += 1)
						{
							if (p1[i] != p2[i])
							{
								return false;
							}
						}
					}
					if (this.FillMode != RightHandSide.FillMode)
					{
						return false;
					}
					return base.Equals(@object);
				}
				catch (Exception ex)
				{
					return false;
				}
			}
		}

		public override int GetHashCode()
		{
			// A constant hash stays consistent with Equals for any state, including densities or
			// fill mode changed after the object was hashed.
			return 0;
		}

		public static bool operator ==(CFviPaintFigure ope1, CFviPaintFigure ope2)
		{
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		public static bool operator !=(CFviPaintFigure ope1, CFviPaintFigure ope2)
		{
			return !(ope1 == ope2);
		}

		#endregion Comparison

		#region External function

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		[CFviDescription("P:FVIL.Paint.CFviPaintFigure.Densities")]
		[Category("Parameter")]
		public virtual double[] Densities
		{
			get
			{
				// Returns the internal array itself, so writing an element of the result changes
				// this figure directly.
				return m_Densities;
			}
			set
			{
				if (ReferenceEquals(value, null))
				{
					throw new CFviException(MESSAGE_STRING.WORNG_PARAMETER, "FVIL::Paint::CFviPaintFigure::Densities::set");
				}
				// Copies only the overlapping prefix. A 3-element value overwrites slots 0 to 2
				// and keeps slots 3 to 15; a 20-element value fills all 16 and ignores the last 4.
				var count = System.Math.Min(m_Densities.Length, value.Length);
				for (var i = 0; i < count; i += 1)
				{
					m_Densities[i] = value[i];
				}
			}
		}

		[CFviDescription("P:FVIL.Paint.CFviPaintFigure.FillMode")]
		[Category("Parameter")]
		public virtual unsafe FillMode FillMode
		{
			get
			{
				return (FillMode)FVCL.Paint.CFvPaintFigure.GetFillMode(_fvcl());
			}
			set
			{
				// The native setter signals a rejected mode by returning false, which is turned
				// into a CFviException.
				if (!FVCL.Paint.CFvPaintFigure.SetFillMode(_fvcl(), (int)value))
				{
					throw new CFviException(MESSAGE_STRING.WORNG_PARAMETER, "FVIL::Paint::CFviPaintFigure::FillMode::set");
				}
			}
		}

		internal unsafe FVCL.Paint.CFvPaintFigure* _fvcl()
		{
			return (FVCL.Paint.CFvPaintFigure*)Body.ToPointer();
		}

		#endregion External function
	}
	}
}
