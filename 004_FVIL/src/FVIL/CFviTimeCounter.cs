/*
 * Wraps a native FVCL.CFvTimeCounter held at Body and forwards Start, Stop and QueryFrequency to
 * it. Start and QueryFrequency turn a false native result into a CFviException with NOT_SUPPORTED,
 * while Stop passes the native value straight through. GetTime reads the elapsed time through the
 * native Stop and, when asked, starts counting again. Both constructors call GetTime(true), so a
 * new instance measures from the moment it was built. Serialization, SaveToBody, LoadFromBody and
 * equality add nothing to the base class.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml.Schema;
#pragma warning disable 1591

namespace FVIL
{
	/// <include file='doc_ex.xml' path='docs/class[@name="CFviTimeCounter"]/*'/>
	[Serializable]
	public sealed partial class CFviTimeCounter : CFviObject
	{
		#region "基本"

		/// <summary>
		/// Casts Body to the native counter type. It is only meaningful while Body still points at
		/// that native object.
		/// </summary>
		internal unsafe global::FVCL.CFvTimeCounter* _fvcl()
		{
			return (global::FVCL.CFvTimeCounter*)Body;
		} // _fvcl

        /// <summary>
        /// Restarts the counter the same way the constructors do.
        /// </summary>
        internal void _Constructor()
        {
            GetTime(true);
        } // _Constructor

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviTimeCounter(global::System.IntPtr body) : base(body)
		{
			// If GetTime throws, constructed stays false and the finally block calls
			// base.Dispose(true) before the exception leaves the constructor.
			bool constructed = false;
			try
			{
				GetTime(true);
				constructed = true;
			} // try
			finally
			{
				if (!constructed) base.Dispose(true);
			}
		} // fviCFviTimeCounter

		/// <summary>
		/// Allocates a fresh native counter with Record.New and passes it to the IntPtr
		/// constructor, which starts the timing.
		/// </summary>
		public CFviTimeCounter() : this(global::FVCL.Record.New<global::FVCL.CFvTimeCounter>()) { }

        #endregion

		/// <summary>Deserializes the object data to the specified body.</summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected sealed override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
		} // _Deserialize

		/// <include file='doc_ex.xml' path='docs/para[@name="iserializable_getobjectdata"]/*'/>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public sealed override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		} // GetObjectData

		#region "Native functions"
		/// <summary>
		/// 非公開・補助メソッドです
		/// </summary>
		private void __Finalize()
		{
		} // __Finalize
		#endregion

		#region Equals, operator ==, !=

		/////////////////////////////////////////////////////////////////////////////
		// 等値性チェック

		/// <include file='doc_ex.xml' path='docs/IFviComparable[@name="default"]/*'/>
		public sealed override bool Equals(object @object)
		{
			// Returns false for null and for any object that is not an instance of this runtime
			// type.
			if (!this.GetType().IsInstanceOfType(@object)) return false;
			try
			{
				CFviTimeCounter opeT = (CFviTimeCounter)@object;
				// Equality is decided entirely by the base class.
				return base.Equals(@object);
			} // try
			catch (Exception)
			{
				// Any exception during the comparison counts as not equal.
				return false;
			}
		} // Equals

		/// <summary>
		/// Every instance returns the same hash code, so equal objects always hash alike.
		/// </summary>
		public sealed override int GetHashCode() { return 0; }

		public static bool operator ==(CFviTimeCounter ope1, CFviTimeCounter ope2)
		{
			// Two nulls are equal, and null against a non-null value is not. Otherwise the
			// comparison goes to Equals.
			if (ReferenceEquals(ope1, null)) return ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		} // operator ==

		public static bool operator !=(CFviTimeCounter ope1, CFviTimeCounter ope2)
		{
			return (!(ope1 == ope2));
		} // operator !=

		#endregion Equals, operator ==, !=

		/// <include file='doc_ex.xml' path='docs/para[@name="save_to_body"]/*'/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public sealed override void SaveToBody()
		{
		} // SaveToBody

		/// <include file='doc_ex.xml' path='docs/para[@name="load_from_body"]/*'/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public sealed override void LoadFromBody()
		{
		} // LoadFromBody

		/// <include file='doc_ex.xml' path='docs/IFviCountable[@name="default"]/*'/>
		/// <include file='doc_ex.xml' path='docs/seealso[@cref="Start()"]/*'/>
		public void QueryFrequency()
		{
			unsafe
			{
				// A false result from the native call becomes a CFviException with NOT_SUPPORTED,
				// carrying the method name as text.
				if (!global::FVCL.CFvTimeCounter.QueryFrequency(_fvcl())) throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::CFviTimeCounter::QueryFrequency");
			}
		}

		/// <include file='doc_ex.xml' path='docs/IFviCountable[@name="default"]/*'/>
		/// <include file='doc_ex.xml' path='docs/seealso[@cref="Start()"]/*'/>
		public void Start()
		{
			unsafe
			{
				if (!global::FVCL.CFvTimeCounter.Start(_fvcl())) throw new CFviException(FVIL.ErrorCode.NOT_SUPPORTED, "FVIL::CFviTimeCounter::Start");
			}
		}

		/// <include file='doc_ex.xml' path='docs/IFviCountable[@name="stop"]/*'/>
		/// <include file='doc_ex.xml' path='docs/seealso[@cref="Start()"]/*'/>
		public double Stop()
		{
			unsafe
			{
				// Returns the native double unchanged, with no success check.
				return global::FVCL.CFvTimeCounter.Stop(_fvcl());
			}
		}

		/// <include file='doc_ex.xml' path='docs/IFviCountable[@name="gettime"]/*'/>
		/// <summary>Milliseconds since the reference point; restart sets a new reference point.</summary>
		public double GetTime(bool restart)
		{
			unsafe
			{
				// The elapsed time comes from the native Stop. When restart is true, Start follows
				// at once, so the next reading measures from this call. When it is false, no Start
				// follows.
				double t = global::FVCL.CFvTimeCounter.Stop(_fvcl());
				if (restart) global::FVCL.CFvTimeCounter.Start(_fvcl());
				return t;
			}
		}
		public double GetTime()
		{
			// The parameterless form always restarts, so two calls in a row each return the time
			// since the previous call.
			return GetTime(true);
		} // GetTime

		/// <summary>
		/// dispose とマネージ リソースの解放という 2 つのタスクを実行するために，独自の clean-up コードをオーバーライドします
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected sealed override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// There are no resources of its own to release. The disposing path still calls
			// base.Dispose(true) in a finally block, and the finalizer path calls
			// base.Dispose(false).
			if (disposing)
			{
				try
				{
				}
				finally
				{
					base.Dispose(true);
				} // try finally
			} // if
			else
			{
				base.Dispose(false);
			} // if else
		} // Dispose
	} // CFviTimeCounter
}
