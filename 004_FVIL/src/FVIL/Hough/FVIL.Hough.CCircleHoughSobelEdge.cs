/*
 * Specializes the abstract circle Hough wrapper for Sobel edge detection on a single source image,
 * with no output images. After the base constructor binds Result and Param, this class sizes its
 * image lists and wraps the native Sobel parameter block as ParamEdge. BorderMode and
 * ContinueOption live only in the native object and are read or written there on each access, and
 * a rejected value raises INVALID_VALUE. Copying, equality and serialization add these three
 * settings on top of the base members.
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
using FVIL.Data;
using FVIL.Edge;
using DRAVELIN.Hough;
using BorderMode = FVIL.Filter.BorderMode;
using DRAVELIN.Edge;


namespace FVIL.Hough
{
	/// <summary>
	/// クラス FVIL.Hough.CFviCircleHoughSobelEdgeを定義します。
	/// Sobelエッジ検出を用いた 円ハフ変換を行うクラスです。
	/// </summary>
	[Serializable]
	public partial class CFviCircleHoughSobelEdge : CFviCircleHough 
	{
		/// <summary>
		/// One source image, which _Constructor uses to size the source list.
		/// </summary>
		public			const	int									SrcImageCount	=1;
		/// <summary>
		/// The destination list is sized empty.
		/// </summary>
		public			const	int									DstImageCount	=0;

		protected CFviEdge2DSobelParam m_ParamEdge;

		internal unsafe void	_Constructor()
		{
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);

			// ParamEdge wraps the pointer that the native object hands out for its Sobel settings
			// instead of allocating its own.
			m_ParamEdge   =   new CFviEdge2DSobelParam(new IntPtr(FVCL.Hough.ExtFvCircleHoughSobelEdge.GetParamEdge(_fvcl())));
			ParamEdge.DenyDisposeBody   =  true;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public CFviCircleHoughSobelEdge(IntPtr body):base(body) 
		{
			bool suc = false;
			try{
				// This _Constructor hides the base one. The base already ran its own during
				// base(body), so both bindings are in place when this call returns.
				_Constructor();
				suc = true;
			}finally{
				if(!suc)
					base.Dispose(true);
			}
		}

		#region	ISerializable
		[SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info,context);
			info.AddValue("ParamEdge",                 	ParamEdge);
			info.AddValue("BorderMode",                	BorderMode);
			// These are stored after the base's Param and RefineFlag entries.
			info.AddValue("ContinueOption",            	ContinueOption);
		}
		#endregion

		private void ReleaseData()
		{

		}

		public override object Clone()
		{
			// The copy gets its own wrapper and receives its contents through CopyFrom.
			CFviCircleHoughSobelEdge	rv		=	new CFviCircleHoughSobelEdge();
			rv.CopyFrom(this);
			return	rv;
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
			// A self-copy has already returned above. The base members are copied here, before the
			// cast, which throws if @object is of another type.
			base.CopyFrom(@object);
			CFviCircleHoughSobelEdge	obj		=	(CFviCircleHoughSobelEdge)@object;
			ParamEdge	=	obj.ParamEdge;
			// Both assignments go through native setters, so a value the native side rejects
			// throws CFviException partway through the copy, after ParamEdge has already been
			// copied.
			BorderMode          =	obj.BorderMode;
			ContinueOption                 =	obj.ContinueOption;
			return	this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			if(!GetType().IsInstanceOfType(@object))
				return	false;
			try{
				CFviCircleHoughSobelEdge		object2	=	(CFviCircleHoughSobelEdge)@object	;
				// The Sobel settings are checked here; base.Equals then covers Result, Param and
				// RefineFlag.
				if(	ParamEdge	!=	object2.ParamEdge            )	return false;
				if(	BorderMode          !=	object2.BorderMode     )	return false;
				if(	ContinueOption                 !=	object2.ContinueOption )	return false;
				return	base.Equals(@object)	;
			}
			catch(Exception){
				return	false	;
			}
		}
		public override int GetHashCode(){
			return	0	;
		}


		[return: MarshalAs(UnmanagedType.U1)]
		public static bool	operator	==	(CFviCircleHoughSobelEdge ope1,CFviCircleHoughSobelEdge ope2)
		{
			if(object.ReferenceEquals(ope1,null))
				return object.ReferenceEquals(ope2,null);
			else
				return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool	operator	!=	(CFviCircleHoughSobelEdge ope1,CFviCircleHoughSobelEdge ope2)
		{
			return	(ope1==ope2)?false:true;
		}

		//	データオブジェクトを直接編集するため
		//	通常は使いません！
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
			ParamEdge.SaveToBody();
		}

		//	データオブジェクトを直接編集するため
		//	通常は使いません！
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
			ParamEdge.LoadFromBody();
		}

		/// <summary>
		/// 画像データ外の扱いを指定します。
		/// </summary>
		[CategoryAttribute("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviCircleHoughSobelEdge.BorderMode")]
		public virtual unsafe	BorderMode				BorderMode
		{
			get
			{
				// The native integer is cast straight to BorderMode, so values outside the enum
				// are not filtered.
				return	(BorderMode)FVCL.Hough.ExtFvCircleHoughSobelEdge.GetBorderMode(_fvcl());
			}

			set
			{
				if(!FVCL.Hough.ExtFvCircleHoughSobelEdge.SetBorderMode(_fvcl(), ((int)value)))
				{
					throw new CFviException(CFviError.INVALID_VALUE, "FVIL::Hough::CFviCircleHoughSobelEdge::BorderMode::set");
				}
			}
		}
		/// <summary>
		/// 指定された特徴点が1つでも得られない時の継続オプションを指定します。
		/// </summary>
		[CategoryAttribute("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviCircleHoughSobelEdge.ContinueOption")]
		public virtual unsafe	ContinueOption			ContinueOption
		{
			get
			{
				return	(ContinueOption)FVCL.Hough.ExtFvCircleHoughSobelEdge.GetContinueOption(_fvcl());
			}

			set
			{
				// A false return from the native setter becomes a CFviException with
				// INVALID_VALUE.
				if(!FVCL.Hough.ExtFvCircleHoughSobelEdge.SetContinueOption(_fvcl(), ((int)value)))
				{
					throw new CFviException(CFviError.INVALID_VALUE, "FVIL::Hough::CFviCircleHoughSobelEdge::ContinueOption::set");
				}
			}
		}
		/// <summary>
		/// エッジ検出パラメータを取得または設定します
		/// </summary>
		[CategoryAttribute("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviCircleHoughSobelEdge.ParamEdge")]
		public virtual  CFviEdge2DSobelParam ParamEdge
		{
			get
			{
				return  m_ParamEdge;
			}

			set
			{
				// Copying contents keeps m_ParamEdge pointing at native memory.
				m_ParamEdge.CopyFrom(value);
			}
		}

		/// <summary>
		/// 処理を実行します。
		/// </summary>
		public override void Execute()
		{
			try{
				base.Execute();
			}
			catch(CFviException ex ){
				// Keeps the same error code with a new location string. Errors that are not
				// CFviException escape unwrapped.
				throw new CFviException(ex.ErrorCode, "FVIL::Hough::CFviCircleHoughSobelEdge::Execute");
			}
		}

		/// <summary>
		/// 他の全ての引数と共にオブジェクトが 
		/// 有効か有効でないかという情報を返す。
		/// </summary>
		/// <returns>有効な場合・・・true　無効または未定義の場合・・・false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool IsValid()
		{
			return base.IsValid();
		}

		/// <summary>
		/// 引数が適切か検査し、不適切な場合は例外を発生させます。
		/// </summary>
		/// <param name="option">検査に関するオプション</param>
		public override void Validate(int option)
		{
			try{
				base.Validate(option);
			}
			catch(CFviException){
				// Whatever error code the base raised collapses to INVALID_CALL.
				throw new CFviException(CFviError.INVALID_CALL, "FVIL::Hough::CFviCircleHoughSobelEdge::Validate");
			}
		}

		/// <summary>
		/// 引数が適切か検査し、不適切な場合は例外を発生させます。
		/// </summary>
		public override void Validate()
		{
			try{
				base.Validate();
			}
			catch(CFviException){
				throw new CFviException(CFviError.INVALID_CALL, "FVIL::Hough::CFviCircleHoughSobelEdge::Validate");
			}
		}
		public static unsafe int CheckValidity(CFviImage src)
		{
			// Needs a non-null src, whose native pointer is passed on. The native result code is
			// returned as is.
			return FVCL.Hough.ExtFvCircleHoughSobelEdge.CheckValidity	(	src._fvcl());
		}
		internal unsafe FVCL.Hough.CFvCircleHoughSobelEdge*			_fvcl()
		{
			return	(FVCL.Hough.CFvCircleHoughSobelEdge*)Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAsAttribute(UnmanagedType.U1)] bool  disposing )
		{
			try
			{
				// ReleaseData is empty but stays on the explicit-dispose path, and base.Dispose
				// always runs.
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
