/*
 * Wraps a native CFvDMParam record as a data object identified by DataID 2102. Clone builds a new
 * instance and fills it through CopyFrom, and the serialization method records eight named values
 * read through properties. A static DefaultTimeout property gets and sets a library-wide timeout
 * through FV, not a per-instance value. Dispose calls the empty _OnClear and then disposes the
 * base.
 */
using System;
using FVIL.Data;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using FVCL.DM;


namespace FVIL.DM
{
	[Serializable]
	public partial class CFviDMParam : CFviDataObject
	{
		/// <summary>
		/// <see cref="CFviDMParam"/> に割り当てられたデータIDです。
		/// </summary>
		public const int DataID = 2102;

		/// <summary>
		/// Empty; this class adds no managed members to initialize.
		/// </summary>
		internal void _Constructor()
		{
		}


		internal unsafe FVCL.DM.CFvDMParam *_fvcl()
		{
			return (FVCL.DM.CFvDMParam *)Body.ToPointer();
		}



		/// <summary>
		/// Only hands the pointer to the base, with no extra set-up or rollback.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviDMParam(System.IntPtr body) : base(body)
		{
		}

		
		/// <summary>
		/// シリアライズします。
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission( SecurityAction.Demand, SerializationFormatter = true )]
		public override void GetObjectData(
			SerializationInfo info,
			StreamingContext context
			)
		{
			base.GetObjectData( info, context );
			
			// Each value is read through its property when serialization happens.
			info.AddValue( "SlantAllowance", this.SlantAllowance );
			info.AddValue( "SizeMin", this.SizeMin );
			info.AddValue( "SizeMax", this.SizeMax );
			info.AddValue( "CellWidthMin", this.CellWidthMin );
			info.AddValue( "CellWidthMax", this.CellWidthMax );
			info.AddValue( "MinVar", this.MinVar );
			info.AddValue( "ColorType", this.ColorType );
			info.AddValue( "SymbolType", this.SymbolType );
		}
		
		/// <summary>
		/// Empty, so Dispose has nothing of its own to release.
		/// </summary>
		private void _OnClear()
		{
		}

		
		// --- データコピー ---//
		public override object Clone()
		{
			// CopyFrom is not overridden here, so the inherited copy logic fills the new instance.
			CFviDMParam clone = new CFviDMParam();
			clone.CopyFrom( this );
			return clone;
		}


		// --- データ比較 ---//
		public static bool operator ==( CFviDMParam ope1, CFviDMParam ope2 )
		{
			// 参照比較も含めて
			if( object.ReferenceEquals( ope1, null ) )
			{
				// True only when both sides are null; otherwise Equals decides.
				return object.ReferenceEquals( ope2, null );
			}

			return ope1.Equals( ope2 );
		}

		public static bool operator !=( CFviDMParam ope1, CFviDMParam ope2 )
		{
			return !( ope1 == ope2 );
		}

		public override int GetHashCode()
		{
			// Returns the same value for every instance.
			return 0;
		}


		/// <summary>
		/// データ変換
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}

		// --- データ変換 ---//
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		public override int GetDataID()
		{
			// Always 2102, matching the DataID constant.
			return DataID;
		}
		

		#region プロパティ

		/// <summary>
		/// Static, so setting it affects all users of FV rather than one instance.
		/// </summary>
		public static double DefaultTimeout
		{
			set
			{
				// When FV.SetDMTimeout returns false, the value is rejected by throwing
				// CFviException with INVALID_PARAMETER.
				if( ! FV.SetDMTimeout( value ) )
				{
					throw new CFviException( FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::DM::CFviDMParam::DefaultTimeout::set" );
				}
			}
			get
			{
				// Returns whatever FV currently reports, not a value cached here.
				return FV.GetDefaultDMTimeout();
			}
		}
		#endregion


		///<exclude/><summary>リソースを開放する</summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( bool disposing )
		{
			if( disposing == true )
			{
				try
				{
					// A no-op, followed by the base dispose in the finally.
					_OnClear();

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
