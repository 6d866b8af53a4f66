/*
 * Specializes the circle Hough wrapper to work on one source image with no output images, using an
 * edge-correlation parameter set that the native object holds. Construction first runs the base
 * binding of Result and Param, then sizes the image lists and wraps the native edge-parameter
 * block. BorderMode and ContinueOption are not stored in managed code: each get and set goes
 * straight to the native object, and a rejected set throws. Execute and Validate delegate to the
 * base and rethrow its errors with this class's location.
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
	/// クラス FVIL.Hough.CFviCircleHoughCorrelationEdgeを定義します。
	/// 四角エッジ相関法を用いた 円ハフ変換を行うクラスです。
	/// </summary>
	[Serializable]
	public partial class CFviCircleHoughCorrelationEdge : CFviCircleHough 
	{
		/// <summary>
		/// _Constructor uses this to size the source image list to exactly one image.
		/// </summary>
		public			const	int							SrcImageCount	=1;
		/// <summary>
		/// The destination image list is sized empty.
		/// </summary>
		public			const	int							DstImageCount	=0;

		protected CFviEdge2DCorrelationParam		m_ParamEdge;

		internal unsafe void	_Constructor()
		{
			ResizeSrcImages(SrcImageCount);
			ResizeDstImages(DstImageCount);

			// Like Param in the base, ParamEdge wraps a pointer into the native object's memory
			// instead of owning its own block.
			m_ParamEdge	=	new CFviEdge2DCorrelationParam(new IntPtr(FVCL.Hough.ExtFvCircleHoughCorrelationEdge.GetParamEdge(_fvcl())));
			ParamEdge.DenyDisposeBody	=	true;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public CFviCircleHoughCorrelationEdge(IntPtr body):base(body) 
		{
			bool suc = false;
			try{
				// This runs after the base constructor, which has already bound Result and Param
				// through its own _Constructor. The name hides the base method; it does not
				// override it.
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
			// The edge settings are added after the base entries for Param and RefineFlag.
			info.AddValue("ParamEdge",                 	ParamEdge);
			info.AddValue("BorderMode",                	BorderMode);
			info.AddValue("ContinueOption",            	ContinueOption);
		}
		#endregion

		/// <summary>
		/// Nothing managed to release here beyond what the base handles.
		/// </summary>
		private void ReleaseData()
		{

		}

		public override object Clone()
		{
			// The clone gets its own wrapper, and CopyFrom fills it from this instance.
			CFviCircleHoughCorrelationEdge	rv		=	new CFviCircleHoughCorrelationEdge();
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
			// The base copy covers Result, Param and RefineFlag. The cast after it throws
			// InvalidCastException if @object is not this type.
			base.CopyFrom(@object);
			CFviCircleHoughCorrelationEdge	obj		=	(CFviCircleHoughCorrelationEdge)@object;
			// ParamEdge copies contents through its setter. BorderMode and ContinueOption go
			// through native setters, which throw CFviException if the native side rejects the
			// source value.
			ParamEdge	=	obj.ParamEdge;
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
				CFviCircleHoughCorrelationEdge		object2	=	(CFviCircleHoughCorrelationEdge)@object	;
				// The edge settings are compared here; base.Equals then checks Result, Param and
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
		public static bool	operator	==	(CFviCircleHoughCorrelationEdge ope1,CFviCircleHoughCorrelationEdge ope2)
		{
			if(object.ReferenceEquals(ope1,null))
				return object.ReferenceEquals(ope2,null);
			else
				return ope1.Equals(ope2);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool	operator	!=	(CFviCircleHoughCorrelationEdge ope1,CFviCircleHoughCorrelationEdge ope2)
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
		[CFviDescription("P:FVIL.Hough.CFviCircleHoughCorrelationEdge.BorderMode")]
		public virtual unsafe	BorderMode				BorderMode
		{
			get
			{
				// Reads the native integer and casts it to the enum without any range check.
				return	(BorderMode)FVCL.Hough.ExtFvCircleHoughCorrelationEdge.GetBorderMode(_fvcl());
			}

			set
			{
				// The native setter signals rejection by returning false, which becomes
				// INVALID_VALUE here.
				if(!FVCL.Hough.ExtFvCircleHoughCorrelationEdge.SetBorderMode(_fvcl(), ((int)value)))
				{
					throw new CFviException(CFviError.INVALID_VALUE, "FVIL::Hough::CFviCircleHoughCorrelationEdge::BorderMode::set");
				}
			}
		}
		/// <summary>
		/// 指定された特徴点が1つでも得られない時の継続オプションを指定します。
		/// </summary>
		[CategoryAttribute("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviCircleHoughCorrelationEdge.ContinueOption")]
		public virtual unsafe	ContinueOption			ContinueOption
		{
			get
			{
				return	(ContinueOption)FVCL.Hough.ExtFvCircleHoughCorrelationEdge.GetContinueOption(_fvcl());
			}

			set
			{
				if(!FVCL.Hough.ExtFvCircleHoughCorrelationEdge.SetContinueOption(_fvcl(), ((int)value)))
				{
					throw new CFviException(CFviError.INVALID_VALUE, "FVIL::Hough::CFviCircleHoughCorrelationEdge::ContinueOption::set");
				}
			}
		}
		/// <summary>
		/// エッジ検出パラメータを取得または設定します。
		/// </summary>
		[CategoryAttribute("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviCircleHoughCorrelationEdge.ParamEdge")]
		public virtual	CFviEdge2DCorrelationParam				ParamEdge
		{
			get
			{
				return	m_ParamEdge	;
			}

			set
			{
				// Copies into the existing wrapper so it stays bound to the native parameter
				// block.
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
				// Keeps the base error code but replaces the location text with this class's.
				// Exceptions of other types pass through unchanged.
				throw new CFviException(ex.ErrorCode, "FVIL::Hough::CFviCircleHoughCorrelationEdge::Execute");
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
				// Any CFviException from the base becomes INVALID_CALL, so the base's own error
				// code is lost.
				throw new CFviException(CFviError.INVALID_CALL, "FVIL::Hough::CFviCircleHoughCorrelationEdge::Validate");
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
				throw new CFviException(CFviError.INVALID_CALL, "FVIL::Hough::CFviCircleHoughCorrelationEdge::Validate");
			}
		}
		public static unsafe int CheckValidity(CFviImage src)
		{
			// src must not be null, because its native pointer is read directly. The integer code
			// from the native check is returned unchanged.
			return FVCL.Hough.ExtFvCircleHoughCorrelationEdge.CheckValidity	(	src._fvcl());
		}
		internal unsafe FVCL.Hough.CFvCircleHoughCorrelationEdge*			_fvcl()
		{
			return	(FVCL.Hough.CFvCircleHoughCorrelationEdge*)Body.ToPointer();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAsAttribute(UnmanagedType.U1)] bool  disposing )
		{
			try
			{
				// ReleaseData does nothing here, but the finally still guarantees base.Dispose
				// runs.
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
