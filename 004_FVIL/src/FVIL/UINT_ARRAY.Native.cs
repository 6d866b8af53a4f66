using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FVIL
{
	// The per-array interface of UINT_ARRAY (the IFviArray role).
	public interface IUIntArray : IFviArray { }

	// Constructors and the record thunks of the array.
	public unsafe partial class UINT_ARRAY
	{
		public UINT_ARRAY() : base(ArrayBody.New<FVCL.CFvUINT_ARRAY>())
		{
		}

		/// <summary>An array of count zero items.</summary>
		public UINT_ARRAY(int count) : this()
		{
			Resize(count);
		}

		/// <summary>An array holding the given items.</summary>
		public UINT_ARRAY(IEnumerable<uint> items) : this()
		{
			CopyFrom(items);
		}

		/// <summary>A view of (attach) or a copy of count items at adrs.</summary>
		public UINT_ARRAY(braderio.UINT_PTR adrs, int count, bool attach) : this()
		{
			ArrayBody.Attach(Body, (IntPtr)adrs.ToPointer(), count, sizeof(uint), attach);
		}

		protected UINT_ARRAY(SerializationInfo info, StreamingContext context) : this()
		{
			_Deserialize(info, context);
		}

		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
			ArrayBody.CopyFrom(Body, (uint[])info.GetValue("Data", typeof(uint[])));
		}

		/// <summary>Number of items.</summary>
		[XmlIgnore, Browsable(false)]
		public virtual int Count
		{
			get { return ArrayBody.Count(Body); }
		}

		/// <summary>Address of the first item.</summary>
		[XmlIgnore, Browsable(false)]
		public virtual braderio.UINT_PTR Address
		{
			get { return new braderio.UINT_PTR(ArrayBody.Address(Body)); }
		}

		/// <summary>Sets the number of items; kept items stay, new ones are zero.</summary>
		public virtual void Resize(int count)
		{
			if (!ArrayBody.Resize(Body, count, sizeof(uint)))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UINT_ARRAY::Resize");
			}
		}

		/// <summary>Removes every item.</summary>
		public virtual void Clear()
		{
			ArrayBody.Clear(Body);
		}

		/// <summary>Takes the items of another UINT_ARRAY, an array or any sequence of items.</summary>
		public virtual object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this)) return this;
			if (object.ReferenceEquals(@object, null))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::UINT_ARRAY::CopyFrom", "object is null");
			}
			IEnumerable<uint> items = @object as IEnumerable<uint>;
			if (items == null)
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_DATATYPE, "FVIL::UINT_ARRAY::CopyFrom");
			}
			ArrayBody.CopyFrom(Body, items);
			if (@object is CFviObject) AllocateOption = ((CFviObject)@object).AllocateOption;
			return this;
		}

		/// <summary>Equal when the items are equal one by one.</summary>
		public override bool Equals(object @object)
		{
			if (!base.Equals(@object)) return false;
			UINT_ARRAY other = (UINT_ARRAY)@object;
			return System.Linq.Enumerable.SequenceEqual(this, other);
		}
	}
}
