/*
 * Wraps a native edge-detection body behind a managed parser base and pairs it with a managed
 * result object created at construction. SaveToBody links that result's native object into the
 * body, while CopyFrom and Equals extend the base versions by also cloning or comparing the
 * result.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Runtime.ExceptionServices;
using FVCL.Edge;
using FVIL.Data;

namespace FVIL.Edge{
/// <summary>
/// This class allows edge points to be detected using an edge detection filter.
///
/// </summary><seealso  cref="CFviImage.Channel">CFviImage.Channel</seealso>
/// <seealso  cref="CFviEdgeResult">CFviEdgeResult</seealso>
[Serializable()]
public abstract class CFviEdge : CFviImageParser
{
	/// <summary>Returns the measurement results. </summary>
	protected CFviEdgeResult m_Result;
	
	protected override void _Deserialize(SerializationInfo info, StreamingContext context)
	{
		base._Deserialize(info, context);
	}
	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
	}
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public CFviEdge(IntPtr body):base(body)
	{
			var success = false;
			try {
				// If creating the result throws, success stays false and the finally block
				// disposes the base, so the body is released before the exception propagates.
				m_Result = new CFviEdgeResult();
				success = true;
			} finally {
				if (!success) {
					base.Dispose(true);
				}
			}
	}
	void ReleaseResources()
	{
	}
	public override object CopyFrom(object @object)
	{
		if(object.ReferenceEquals(@object, this)){ return this; }
		base.CopyFrom(@object);
		CFviEdge tSrc = (CFviEdge)@object;
		// The source result is cloned with this instance's current result passed in, and the
		// returned object replaces m_Result.
		m_Result = tSrc.Result.Clone(Result);		// Deep copy
		return this;
	}
	public override bool Equals(object @object) {
		if(!GetType().IsInstanceOfType(@object)) { return false; }
		try {
			CFviEdge t = (CFviEdge)@object; 
			// Results are compared before the base parameters; any exception during the cast or
			// the comparisons makes Equals return false.
			if(Result != t.Result) { return false; }
			return base.Equals(@object);
		} catch {
			return false;
		}
	}
	public override int GetHashCode(){ return 0; }
	public static bool operator==(CFviEdge ope1, CFviEdge ope2) {
		// A null left operand equals only a null right operand; otherwise Equals decides.
		if(ReferenceEquals(ope1, null)){ return ReferenceEquals(ope2, null); }
		return ope1.Equals(ope2);
	}
	public static bool operator!=(CFviEdge ope1, CFviEdge ope2)
	{
		return !(ope1==ope2);
	}
	
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override unsafe void SaveToBody()
	{
		base.SaveToBody();
		// Runs after the base save; a null result stores a null pointer in the body.
		_fvcl()->Result = ReferenceEquals(m_Result, null) ? null : m_Result._fvcl();
	}
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public override void LoadFromBody()
	{
		base.LoadFromBody();
	}
	/// <summary>
	/// This property returns the measurement results.
	///
	/// </summary>
	[XmlIgnore]
	[Category("OUT")]
	[ReadOnly(true)]
	[CFviDescription("P:FVIL.Edge.CFviEdge.Result")]
	public virtual CFviEdgeResult Result{
		get{ return m_Result; }
	}

	internal unsafe FVCL.Edge.CFvEdge* _fvcl()
	{
		return(FVCL.Edge.CFvEdge*)Body.ToPointer();
	}
	
	[HandleProcessCorruptedStateExceptions]protected override void Dispose(bool disposing)	{
		if(disposing) {
			try {
				// The finally block makes base.Dispose(true) run even if ReleaseResources throws.
				ReleaseResources();
			} finally {
				base.Dispose(true);
			}
		} else {
			base.Dispose(false);
		}
	}
}
}
