/*
 * Presents a set of FPM data items, kept behind an unmanaged body pointer, as an enumerable,
 * cloneable data object that can be written with binary or XML serialization. Count is read from
 * the unmanaged result through Module1.GetCount. Enumeration, ToArray and ToList all fetch items
 * by index up to that count. The XML form is an AllocateOption element followed by an Item element
 * that wraps one serialized entry per item. ReadXml must be given a reader that sits on the outer
 * element's start tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;


using FVCL;
using FVIL.Data;
using FVIL;

namespace FVIL.FPM
{
	[Serializable]
	public partial class CFviFPMResult : CFviDataObject , IEnumerable<CFviFPMData>
	, IXmlSerializable
	{
	
		#region Constant
	
		/// <summary>
		/// Returned by GetDataID to identify this data type among data objects.
		/// </summary>
		public const int DataID = 1301;
		
		#endregion
		
		#region _fvcl_runonly_partial_Initialize
		
		/// <summary>
		/// Reinterprets the Body handle as a pointer to the unmanaged result structure.
		/// </summary>
		internal unsafe FVCL.FPM.CFvFPMResult* _fvcl()
		{
			return ( FVCL.FPM.CFvFPMResult* ) Body.ToPointer();
		}
		
		internal void _Constructor()
		{
		
		}
		#endregion
		
		#region Constructor
		
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public CFviFPMResult( IntPtr body ) : base( body )
		{
			 // Constructor
		}
		
		
		#endregion
	

		#region _ReadElement
		
		[return:MarshalAs(UnmanagedType.U1)]
		protected virtual bool _ReadElement( XmlReader reader )
		{
		
			string elementName;
			int allocateOption;
			List<CFviFPMData> items;
			elementName = "AllocateOption";
			// The reader.Name check that follows relies on this call leaving the reader past the
			// AllocateOption element.
			allocateOption = ( int ) Module1.ReadXmlElement( reader , elementName , typeof( int ) );
			AllocateOption = allocateOption;
			// If no Item element follows, AllocateOption is still applied but the current contents
			// are left as they are.
			if ( reader.Name == "Item" )
			{
				// An empty Item element clears the current contents.
				if ( reader.IsEmptyElement )
				{
					reader.ReadStartElement( reader.Name );
					Clear();
				}
				else
				{
					reader.ReadStartElement( reader.Name );
					items = new List<CFviFPMData>();
					// Reads items until the closing Item tag; each DeserializeFpmData call must consume exactly
					// one item element or the loop never ends.
					if ( reader.NodeType != System.Xml.XmlNodeType.EndElement )
					{
						do
						{
							items.Add( Module1.DeserializeFpmData( reader ) );
						} while ( reader.NodeType != System.Xml.XmlNodeType.EndElement );
					}
					// The collected items are handed to CopyFrom in one call, and the temporary
					// list is emptied afterwards.
					CopyFrom( items );
					items.Clear();
					reader.ReadEndElement();
				}
			}
			// Always returns true, and ReadXml ignores the result.
			return true;
		}
		#endregion
		
		#region ISerializable
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
			// Items are stored as a managed array under the key "Data", after the values the base
			// class adds.
			CFviFPMData[] data = ToArray();
			info.AddValue( "Data", data );
		}
		#endregion
	
		#region Xml-Serialization
		public virtual void ReadXml( XmlReader reader )
		{
			// Consumes the wrapper's start tag, so the reader must be positioned on it; the
			// matching end tag is consumed once the contents have been read.
			reader.ReadStartElement();
			_ReadElement( reader );
			reader.ReadEndElement();
		}
		
		public virtual void WriteXml( XmlWriter writer )
		{
			// The order must match _ReadElement, which reads AllocateOption first and then the
			// Item wrapper.
			Module1.WriteXmlElement( writer , "AllocateOption" , AllocateOption );
			writer.WriteStartElement( "Item" );
			IEnumerator<CFviFPMData> enumerator = ((IEnumerable<CFviFPMData>)this).GetEnumerator();
			try
			{
				while ( enumerator.MoveNext() )
				{
					CFviFPMData value = enumerator.Current;
					Module1.Serialize( writer , value , null , null );
				}
			}
			finally
			{
				if ( enumerator != null )
				{
					enumerator.Dispose();
				}
			}
			writer.WriteEndElement();
		}
		
		public virtual XmlSchema GetSchema()
		{
			return null;
		}
		#endregion
		

		
		private void ClearBody()
		{
			// Clear is called only when a body handle exists.
			if ( Body != IntPtr.Zero )
			{
				Clear();
			}
		}
		
		public override int GetDataID()
		{
			return DataID;
		}
		
		public override object Clone()
		{
			// Creates a new instance and fills it from this one through CopyFrom.
			CFviFPMResult result = new CFviFPMResult();
			result.CopyFrom( this );
			return result;
		}
		
		[return:MarshalAs(UnmanagedType.U1)]
		public static bool operator ==
		(CFviFPMResult ope1, CFviFPMResult ope2 )
		
		{
			// null == null gives true and null == x gives false for a non-null x; in every other
			// case ope1.Equals(ope2) decides.
			if ( Object.ReferenceEquals( ope1 , null ) )
			return Object.ReferenceEquals( ope2 , null );
			return ope1.Equals( ope2 );
		}
		
		[return:MarshalAs(UnmanagedType.U1)]
		public static bool operator != (CFviFPMResult ope1, CFviFPMResult ope2)
		
		{
			return !( ope1 == ope2 );
		}
		
		public override int GetHashCode()
		{
			// Every instance returns the same hash, so the hash can never disagree with Equals.
			return 0;
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}
		
		[XmlIgnore]
		[CFviDescription("P:FVIL.FPM.CFviFPMResult.mmmmm")]
		[Category("Parameter")]
		public virtual unsafe int Count
		{
			get{
					// Each read queries the unmanaged result, so a loop that tests Count queries
					// it again on every pass.
					return ( int ) Module1.GetCount( ( FVCL.FPM.CFvFPMResult* ) Body.ToPointer() );
					
			}
		}
	
		public virtual System.Collections.IEnumerator GetEnumerator()
		{
			// The enumerator captures Count once, at this point; a later change in the number of
			// items does not change its length.
			return new FPMResultEnumerator( this , Count );
		}
	
		
		public virtual IEnumerator<CFviFPMData> GetEnumeratorExplicit()
		{
			return new FPMResultEnumerator( this , Count );
		}
		
		System.Collections.Generic.IEnumerator<CFviFPMData> System.Collections.Generic.IEnumerable<CFviFPMData>.GetEnumerator()
		{
			return this.GetEnumeratorExplicit();
		}
		
		public virtual CFviFPMData[] ToArray()
		{
			int index;
			// The array size and the loop bound both come from Count; with zero items an empty
			// array is returned and GetData is never called.
			CFviFPMData[] array = new CFviFPMData[ Count ];
			index = 0;
			if ( 0 < Count )
			{
				do
				{
					array[ index ] = GetData( index );
					index = index + 1;
				} while ( index < Count );
			}
			return array;
		}
		
		public virtual List<CFviFPMData> ToList()
		{
			int index;
			List<CFviFPMData> list = new List<CFviFPMData>( Count );
			index = 0;
			if ( 0 < Count )
			{
				do
				{
					list.Add( GetData( index ) );
					index = index + 1;
				} while ( index < Count );
			}
			return list;
		}
		
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			// On explicit disposal the contents are cleared first, and the finally block makes
			// base.Dispose(true) run even if clearing throws; the finalizer path calls only the
			// base.
			if ( disposing )
			{
				try
				{
					ClearBody();
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}
		
	}
}
