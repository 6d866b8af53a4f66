/*
 * Wraps a native circle Hough transform object, reached through the inherited Body pointer, as an
 * abstract managed base class. Construction binds a Result collection and a Param wrapper that
 * points into the native object's own parameter block. SaveToBody pushes Param and the Result
 * pointer to the native side, and LoadFromBody pulls Param back. Copying, equality and
 * serialization each cover Result, Param and RefineFlag and also defer to the base class.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Xml.Schema;
using DRAVELIN.Hough;


namespace FVIL.Hough
{
	/// <summary>
	/// クラス FVIL.Hough.CFviCircleHoughを定義します。
	/// 円ハフ変換のベースとなるクラスです。
	/// </summary>
	[Serializable]
	public abstract partial class CFviCircleHough : CFviImageParser 
	{
		protected	CFviCircleHoughResult				m_Result	;
		protected	CFviCircleHoughParam				m_Param		;

		internal unsafe void	_Constructor()
		{
			Result	=				new CFviCircleHoughResult	();
			// Param wraps a pointer that the native Hough object hands out, not a fresh
			// allocation, and DenyDisposeBody is set on it at once.
			m_Param	=	new CFviCircleHoughParam(new IntPtr(FVCL.Hough.ExtFvCircleHough.GetParam(_fvcl())));
			Param.DenyDisposeBody	=	true;

		}

		#region	ISerializable
		[SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info,context);
			info.AddValue("Param",                     	Param);
			info.AddValue("RefineFlag",                	RefineFlag);
		}
		#endregion

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public CFviCircleHough(IntPtr body):base(body) 
		{
			// suc stays false if _Constructor throws, so the finally disposes the base part before
			// the exception propagates instead of leaving a half-built object.
			bool suc = false;
			try{
				_Constructor();
				suc = true;
			}finally{
				if(!suc)
					base.Dispose(true);
			}
		}

		private void ReleaseData()
		{
			if(Body!=IntPtr.Zero)
			{
				if(Result!=null)
				{
					Result.Clear();
				}
			}
		}

		/// <summary>
		/// 引数で与えられたオブジェクトと内容をコピーします。
		/// </summary>
		/// <param name="object">コピーもとのCFviObjectオブジェクトを指定します。</param>
		/// <returns>コピー後のCFviObjectオブジェクトを返します。</returns>
		public override object CopyFrom(object  @object)
		{
			if(object.ReferenceEquals(@object,this))
				return	this;
			base.CopyFrom(@object);
			CFviCircleHough	obj		=	(CFviCircleHough)@object;
			// Result becomes whatever XmlUtil.CopyFrom returns when given the source result and
			// the current one.
			Result	=	XmlUtil.CopyFrom(obj.Result	,Result);
			// This goes through the Param setter, which copies contents into the existing m_Param
			// instead of sharing obj's wrapper.
			Param	=	obj.Param;
			RefineFlag	=	obj.RefineFlag;
			return	this	;
		}


		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// Only an object of this instance's runtime type or a subtype passes, and null fails
			// here. A base instance can therefore match a derived argument while the reverse call
			// returns false.
			if(!GetType().IsInstanceOfType(@object))
				return	false;
			try{
				CFviCircleHough		object2	=	(CFviCircleHough)@object	;
				if(Result != object2.Result	)	return	false	;
				if(Param != object2.Param	)	return	false	;
				if(RefineFlag != object2.RefineFlag	)	return	false	;
				return	base.Equals(@object)	;
			}
			catch(Exception){
				// Any exception during comparison, for example from the cast or a getter, is
				// reported as inequality instead of escaping.
				return	false	;
			}
		}
		public override int GetHashCode(){
			// Every instance hashes to 0, which stays consistent with Equals whatever the
			// contents.
			return	0	;
		}


		[return: MarshalAs(UnmanagedType.U1)]
		public static bool	operator	==	(CFviCircleHough ope1,CFviCircleHough ope2)
		{
			// Two nulls are equal and null against non-null is not; in every other case Equals
			// decides.
			if(object.ReferenceEquals(ope1,null))
				return object.ReferenceEquals(ope2,null);
			else
				return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool	operator	!=	(CFviCircleHough ope1,CFviCircleHough ope2)
		{
			return	(ope1==ope2)?false:true;
		}

		//	データオブジェクトを直接編集するため
		//	通常は使いません！
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
			Param.SaveToBody();
			// Writes Result's native pointer into the native Result field, or null when no Result
			// is set. LoadFromBody does not read this field back.
			unsafe { _fvcl()->Result = ReferenceEquals(m_Result, null) ? null : m_Result._fvcl(); }
		}

		//	データオブジェクトを直接編集するため
		//	通常は使いません！
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
			Param.LoadFromBody();
		}

		/// <summary>
		/// ハフ変換結果を取得または設定します。
		/// </summary>
		[XmlIgnore]
		[CategoryAttribute("OUT")]
		[ReadOnly(true)]
		[CFviDescription("P:FVIL.Hough.CFviCircleHough.Result")]
		public virtual	CFviCircleHoughResult	Result
		{
			get
			{
				return	m_Result	;
			}

			protected set
			{
				m_Result	=	value	;
			}
		}

		/// <summary>
		/// パラメータを取得または設定します。
		/// </summary>
		[CategoryAttribute("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviCircleHough.Param")]
		public virtual	CFviCircleHoughParam	Param
		{
			get
			{
				return	m_Param	;
			}

			set
			{
				// Copies value's contents into m_Param, so the wrapper that is bound to native
				// memory is kept.
				m_Param.CopyFrom(value)	;
			}
		}

		internal unsafe FVCL.Hough.CFvCircleHough*			_fvcl()
		{
			// Reinterprets Body as the native type, so the pointer is only meaningful while Body
			// is non-zero.
			return	(FVCL.Hough.CFvCircleHough*)Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAsAttribute(UnmanagedType.U1)] bool  disposing )
		{
			try
			{
				// Managed cleanup runs only on an explicit dispose. The finally still runs
				// base.Dispose if ReleaseData throws.
				if( disposing ){
					ReleaseData();
				}
			}
			finally
			{
				base . Dispose( disposing );
			}
		}
	}
}
