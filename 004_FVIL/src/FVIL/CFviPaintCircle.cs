/*
 * Wraps a native paint-circle record used to draw a circle onto an image. The circle geometry has
 * no managed field: it sits inside the native body at a fixed byte offset, and the Figure property
 * reads and writes it there. Copy, compare and serialize each handle Figure first and then defer
 * to CFviPaintFigure for the densities and fill mode. Draw forwards to the base drawing path.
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
	public partial class CFviPaintCircle : CFviPaintFigure
	{
		#region Copy Constructor

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Figure is read from native memory at this moment and stored under "Figure", after
			// the base has written its own entries.
			var Value = Figure;
			info.AddValue("Figure", Value);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviPaintCircle(IntPtr body) : base(body)
		{
		}
		private void Copy_Constructor_Helper()
		{
		}
		public override object Clone()
		{
			var To = new CFviPaintCircle();
			To.CopyFrom(this);
			return To;
		}

		public override object CopyFrom(object @object)
		{
			if (ReferenceEquals(@object, this))
			{
				return this;
			}
			// The base copies Densities and FillMode and rejects null. A figure of another type
			// therefore has those copied before the cast below throws InvalidCastException.
			base.CopyFrom(@object);
			var From = (CFviPaintCircle)@object;
			var From2 = From.Figure;
			Figure = From2;
			return this;
		}

		#endregion

		#region Comparison
		public override bool Equals(object @object)
		{
			if (!GetType().IsInstanceOfType(@object))
			{
				return false;
			}
			try
			{
				var RightHandSide = (CFviPaintCircle)@object;
				{
					var LeftHandSide = Figure;
					var RightHandSide2 = RightHandSide.Figure;
					if (LeftHandSide != RightHandSide2)
					{
						return false;
					}
				}
				return base.Equals(@object);
			}
			catch (Exception ex)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return 0;
		}

		public static bool operator ==(CFviPaintCircle ope1, CFviPaintCircle ope2)
		{
			if (ReferenceEquals(ope1, null))
			{
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}

		public static bool operator !=(CFviPaintCircle ope1, CFviPaintCircle ope2)
		{
			return !(ope1 == ope2);
		}

		#endregion Comparison

		#region External function
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}
		public override void Draw(CFviImage image)
		{
try
{
			// A CFviException from the base keeps its ErrorCode but is rethrown with this class's
			// location string; other exception types pass through unchanged.
			base.Draw(image);
}
catch(CFviException e)
{			throw new CFviException(e.ErrorCode, "FVIL::Paint::CFviPaintCircle::Draw");
}
		}

		public static unsafe int CheckValidity(CFviImage image)
		{
			// Hands the image's native pointer to the native check and returns its integer result
			// as is.
			return FVCL.Paint.CFvPaintCircle.CheckValidity(image._fvcl());
		}

		[CFviDescription("P:FVIL.Paint.CFviPaintCircle.Figure")]
		[Category("Parameter")]
		public virtual unsafe CFviCircle Figure
		{
			get
			{
				// Reads the circle from the native body at byte offset 32 and converts it with
				// FviInterop, so each get reflects the current native memory.
				return FviInterop.ToManaged((FVCL.Data.CFvCircle*)((byte*)Body.ToPointer() + 32));
			}
			set
			{
				// Writes into the native body at the same offset, so the native record holds the
				// new circle at once.
				FviInterop.ToNative(value, (FVCL.Data.CFvCircle*)((byte*)Body.ToPointer() + 32));
			}
		}

		internal unsafe FVCL.Paint.CFvPaintCircle* _fvcl()
		{
			return (FVCL.Paint.CFvPaintCircle*)Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}

		#endregion External function
	}
	}
}
