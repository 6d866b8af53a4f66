// Parameterless constructors of the operations: each allocates its record.

namespace FVIL.Operation
{
	public partial class CFviAddOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviAddOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvAddOperation>()) { }
	}

	public partial class CFviDiffOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviDiffOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvDiffOperation>()) { }
	}

	public partial class CFviDivOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviDivOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvDivOperation>()) { }
	}

	public partial class CFviOrOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviOrOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvOrOperation>()) { }
	}

	public partial class CFviXorOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviXorOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvXorOperation>()) { }
	}

	public partial class CFviMaskOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviMaskOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvMaskOperation>()) { }
	}

	public partial class CFviAbsOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviAbsOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvAbsOperation>()) { }
	}

	public partial class CFviInvertOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviInvertOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvInvertOperation>()) { }
	}

	public partial class CFviNotOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviNotOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvNotOperation>()) { }
	}

	public partial class CFviShiftOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviShiftOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvShiftOperation>()) { }
	}

	public partial class CFviAddScalar
	{
		/// <summary>A new object with its own record.</summary>
		public CFviAddScalar() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvAddScalar>()) { }
	}

	public partial class CFviDiffScalar
	{
		/// <summary>A new object with its own record.</summary>
		public CFviDiffScalar() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvDiffScalar>()) { }
	}

	public partial class CFviDivScalar
	{
		/// <summary>A new object with its own record.</summary>
		public CFviDivScalar() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvDivScalar>()) { }
	}

	public partial class CFviMaxScalar
	{
		/// <summary>A new object with its own record.</summary>
		public CFviMaxScalar() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvMaxScalar>()) { }
	}

	public partial class CFviMinScalar
	{
		/// <summary>A new object with its own record.</summary>
		public CFviMinScalar() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvMinScalar>()) { }
	}

	public partial class CFviMulScalar
	{
		/// <summary>A new object with its own record.</summary>
		public CFviMulScalar() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvMulScalar>()) { }
	}

	public partial class CFviSubScalar
	{
		/// <summary>A new object with its own record.</summary>
		public CFviSubScalar() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvSubScalar>()) { }
	}

	public partial class CFviAndScalar
	{
		/// <summary>A new object with its own record.</summary>
		public CFviAndScalar() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvAndScalar>()) { }
	}

	public partial class CFviNandScalar
	{
		/// <summary>A new object with its own record.</summary>
		public CFviNandScalar() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvNandScalar>()) { }
	}

	public partial class CFviOrScalar
	{
		/// <summary>A new object with its own record.</summary>
		public CFviOrScalar() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvOrScalar>()) { }
	}

	public partial class CFviXorScalar
	{
		/// <summary>A new object with its own record.</summary>
		public CFviXorScalar() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvXorScalar>()) { }
	}
}

namespace DRAVELIN.Operation
{
	public partial class CFviAndOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviAndOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvAndOperation>()) { }
	}

	public partial class CFviNandOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviNandOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvNandOperation>()) { }
	}

	public partial class CFviMaxOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviMaxOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvMaxOperation>()) { }
	}

	public partial class CFviMinOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviMinOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvMinOperation>()) { }
	}

	public partial class CFviMulOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviMulOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvMulOperation>()) { }
	}

	public partial class CFviSubOperation
	{
		/// <summary>A new object with its own record.</summary>
		public CFviSubOperation() : this(FVCL.Operation.Operations.Create<FVCL.Operation.CFvSubOperation>()) { }
	}
}
