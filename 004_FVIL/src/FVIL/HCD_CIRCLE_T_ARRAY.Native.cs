using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FVIL
{
	// Constructors and the record thunks of the array.
	public unsafe partial class HCD_CIRCLE_T_ARRAY
	{
		public HCD_CIRCLE_T_ARRAY() : base(ArrayBody.New<FVCL.CFvHCD_CIRCLE_T_ARRAY>())
		{
		}

		/// <summary>An array of count zero items.</summary>
		public HCD_CIRCLE_T_ARRAY(int count) : this()
		{
			Resize(count);
		}

		/// <summary>An array holding the given items.</summary>
		public HCD_CIRCLE_T_ARRAY(IEnumerable<braderio.HCD_CIRCLE_T> items) : this()
		{
			CopyFrom(items);
		}

		/// <summary>A view of (attach) or a copy of count items at adrs.</summary>
		public HCD_CIRCLE_T_ARRAY(braderio.HCD_CIRCLE_T_PTR adrs, int count, bool attach) : this()
		{
			ArrayBody.Attach(Body, (IntPtr)adrs.ToPointer(), count, sizeof(braderio.HCD_CIRCLE_T), attach);
		}

		/// <summary>An array holding the items of a sequence of HCD_CIRCLE_T.</summary>
		public HCD_CIRCLE_T_ARRAY(System.Collections.IEnumerable items) : this()
		{
			CopyFrom(items);
		}

		protected HCD_CIRCLE_T_ARRAY(SerializationInfo info, StreamingContext context) : this()
		{
			_Deserialize(info, context);
		}

		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
			ArrayBody.CopyFrom(Body, (braderio.HCD_CIRCLE_T[])info.GetValue("Data", typeof(braderio.HCD_CIRCLE_T[])));
		}

		/// <summary>Number of items.</summary>
		[XmlIgnore, Browsable(false)]
		public virtual int Count
		{
			get { return ArrayBody.Count(Body); }
		}

		/// <summary>Address of the first item.</summary>
		[XmlIgnore, Browsable(false)]
		public virtual braderio.HCD_CIRCLE_T_PTR Address
		{
			get { return new braderio.HCD_CIRCLE_T_PTR(ArrayBody.Address(Body)); }
		}

		/// <summary>Sets the number of items; kept items stay, new ones are zero.</summary>
		public virtual void Resize(int count)
		{
			if (!ArrayBody.Resize(Body, count, sizeof(braderio.HCD_CIRCLE_T)))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::HCD_CIRCLE_T_ARRAY::Resize");
			}
		}

		/// <summary>Removes every item.</summary>
		public virtual void Clear()
		{
			ArrayBody.Clear(Body);
		}

		/// <summary>Takes the items of another HCD_CIRCLE_T_ARRAY, an array or any sequence of items.</summary>
		public virtual object CopyFrom(object @object)
		{
			if (object.ReferenceEquals(@object, this)) return this;
			if (object.ReferenceEquals(@object, null))
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::HCD_CIRCLE_T_ARRAY::CopyFrom", "object is null");
			}
			IEnumerable<braderio.HCD_CIRCLE_T> items = @object as IEnumerable<braderio.HCD_CIRCLE_T>;
			if (items == null)
			{
				throw new CFviException(FVIL.ErrorCode.INVALID_DATATYPE, "FVIL::HCD_CIRCLE_T_ARRAY::CopyFrom");
			}
			ArrayBody.CopyFrom(Body, items);
			if (@object is CFviObject) AllocateOption = ((CFviObject)@object).AllocateOption;
			return this;
		}

		/// <summary>Equal when the items are equal one by one.</summary>
		public override bool Equals(object @object)
		{
			if (!base.Equals(@object)) return false;
			HCD_CIRCLE_T_ARRAY other = (HCD_CIRCLE_T_ARRAY)@object;
			return System.Linq.Enumerable.SequenceEqual(this, other);
		}
	}
}
