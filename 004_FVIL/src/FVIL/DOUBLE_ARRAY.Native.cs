using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FVIL
{
	// Constructors and the record thunks of the array.
	public unsafe partial class DOUBLE_ARRAY
	{
		public DOUBLE_ARRAY() : base(ArrayBody.New<FVCL.CFvDOUBLE_ARRAY>())
		{
		}

		/// <summary>An array of count zero items.</summary>
		public DOUBLE_ARRAY(int count) : this()
		{
			Resize(count);
		}

		/// <summary>An array holding the given items.</summary>
		public DOUBLE_ARRAY(IEnumerable<double> items) : this()
		{
			CopyFrom(items);
		}

		/// <summary>A view of (attach) or a copy of count items at adrs.</summary>
		public DOUBLE_ARRAY(braderio.DOUBLE_PTR adrs, int count, bool attach) : this()
		{
			ArrayBody.Attach(Body, (IntPtr)adrs.ToPointer(), count, sizeof(double), attach);
		}

		protected DOUBLE_ARRAY(SerializationInfo info, StreamingContext context) : this()
		{
			_Deserialize(info, context);
		}

		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
			ArrayBody.CopyFrom(Body, (double[])info.GetValue("Data", typeof(double[])));
		}

		/// <summary>Number of items.</summary>
		[XmlIgnore, Browsable(false)]
		public virtual int Count
		{
			get { return ArrayBody.Count(Body); }
		}

		/// <summary>Address of the first item.</summary>
		[XmlIgnore, Browsable(false)]
		public virtual braderio.DOUBLE_PTR Address
		{
			get { return new braderio.DOUBLE_PTR(ArrayBody.Address(Body)); }
		}

		/// <summary>Sets the number of items; kept items stay, new ones are zero.</summary>
		public virtual void Resize(int count)
		{
			if (!ArrayBody.Resize(Body, count, sizeof(double)))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DOUBLE_ARRAY::Resize");
			}
		}

		/// <summary>Removes every item.</summary>
		public virtual void Clear()
		{
			ArrayBody.Clear(Body);
		}

		/// <summary>Takes the items of another DOUBLE_ARRAY, an array or any sequence of items.</summary>
		public virtual object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this)) return this;
			if (object.ReferenceEquals(@object, null))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DOUBLE_ARRAY::CopyFrom", "object is null");
			}
			IEnumerable<double> items = @object as IEnumerable<double>;
			if (items == null)
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_DATATYPE, "FVIL::DOUBLE_ARRAY::CopyFrom");
			}
			ArrayBody.CopyFrom(Body, items);
			if (@object is CFviObject) AllocateOption = ((CFviObject)@object).AllocateOption;
			return this;
		}

		/// <summary>Equal when the items are equal one by one.</summary>
		public override bool Equals(object @object)
		{
			if (!base.Equals(@object)) return false;
			DOUBLE_ARRAY other = (DOUBLE_ARRAY)@object;
			return System.Linq.Enumerable.SequenceEqual(this, other);
		}
	}
}
