using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FVIL
{
	// Constructors and the record thunks of the array.
	public unsafe partial class USHORT_ARRAY
	{
		public USHORT_ARRAY() : base(ArrayBody.New<FVCL.CFvUSHORT_ARRAY>())
		{
		}

		/// <summary>An array of count zero items.</summary>
		public USHORT_ARRAY(int count) : this()
		{
			Resize(count);
		}

		/// <summary>An array holding the given items.</summary>
		public USHORT_ARRAY(IEnumerable<ushort> items) : this()
		{
			CopyFrom(items);
		}

		/// <summary>A view of (attach) or a copy of count items at adrs.</summary>
		public USHORT_ARRAY(braderio.USHORT_PTR adrs, int count, bool attach) : this()
		{
			ArrayBody.Attach(Body, (IntPtr)adrs.ToPointer(), count, sizeof(ushort), attach);
		}

		protected USHORT_ARRAY(SerializationInfo info, StreamingContext context) : this()
		{
			_Deserialize(info, context);
		}

		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
			ArrayBody.CopyFrom(Body, (ushort[])info.GetValue("Data", typeof(ushort[])));
		}

		/// <summary>Number of items.</summary>
		[XmlIgnore, Browsable(false)]
		public virtual int Count
		{
			get { return ArrayBody.Count(Body); }
		}

		/// <summary>Address of the first item.</summary>
		[XmlIgnore, Browsable(false)]
		public virtual braderio.USHORT_PTR Address
		{
			get { return new braderio.USHORT_PTR(ArrayBody.Address(Body)); }
		}

		/// <summary>Sets the number of items; kept items stay, new ones are zero.</summary>
		public virtual void Resize(int count)
		{
			if (!ArrayBody.Resize(Body, count, sizeof(ushort)))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::USHORT_ARRAY::Resize");
			}
		}

		/// <summary>Removes every item.</summary>
		public virtual void Clear()
		{
			ArrayBody.Clear(Body);
		}

		/// <summary>Takes the items of another USHORT_ARRAY, an array or any sequence of items.</summary>
		public virtual object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this)) return this;
			if (object.ReferenceEquals(@object, null))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::USHORT_ARRAY::CopyFrom", "object is null");
			}
			IEnumerable<ushort> items = @object as IEnumerable<ushort>;
			if (items == null)
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_DATATYPE, "FVIL::USHORT_ARRAY::CopyFrom");
			}
			ArrayBody.CopyFrom(Body, items);
			if (@object is CFviObject) AllocateOption = ((CFviObject)@object).AllocateOption;
			return this;
		}

		/// <summary>Equal when the items are equal one by one.</summary>
		public override bool Equals(object @object)
		{
			if (!base.Equals(@object)) return false;
			USHORT_ARRAY other = (USHORT_ARRAY)@object;
			return System.Linq.Enumerable.SequenceEqual(this, other);
		}
	}
}
