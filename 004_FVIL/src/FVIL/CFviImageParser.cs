using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using FVIL.Data;
using System.Runtime.ExceptionServices;

namespace FVIL {
	// ========
	// Class Definition (CFviImageParser)
	//

	/// <summary>
	/// Class that perform image processing (abstract class).
	/// </summary>
	[Serializable]
	public abstract partial class CFviImageParser: CFviObject, ICloneable, IFviCopyable
	{
		// Atributes
		protected List<CFviImage> m_SrcImages;
		/// <summary>
		/// Both lists hold references only; clearing or shrinking them never disposes the images,
		/// and other parsers may share the same image objects.
		/// </summary>
		protected List<CFviImage> m_DstImages;

		/// <summary>
		/// Generates a clone of the object.
		/// </summary>
		/// <returns>New object.</returns>
		public abstract object Clone();

		// Constructor/Destructor
		internal void _Constructor()
		{
			// Atributes
			m_SrcImages = new List<CFviImage>();
			// The lists start empty, so Validate does nothing until SrcImages and DstImages have
			// been assigned.
			m_DstImages = new List<CFviImage>();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// Images are released only on an explicit dispose; on the finalizer path they are left
			// alone, since finalizers should not touch other managed objects.
			if(disposing){
				try {
					ReleaseImages();
				}
				finally {
					// The finally block makes sure the base class releases the body even if
					// ReleaseImages throws.
					base.Dispose(true);
				}
			}
			else {
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Restores data.
		/// </summary>
		/// <param name="info">Additional information.</param>
		/// <param name="context">Destination.</param>
		protected override void _Deserialize(SerializationInfo info, StreamingContext context)
		{
			base._Deserialize(info, context);
		}

		/// <summary>
		/// Outputs serialization data.
		/// </summary>
		/// <param name="info">Additional information.</param>
		/// <param name="context">Destination.</param>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviImageParser(IntPtr body) : base(body)
		{
			// If _Constructor throws, the base body is disposed here so that a half-built object
			// does not keep its native body.
			bool constructed = false;
			try {
				this._Constructor();
				constructed = true;
			} finally {
				if (!constructed)
					base.Dispose(true);
			}
		}
		/// <summary>
		/// This sets every slot to null but keeps the list length, so Count does not change after
		/// release.
		/// </summary>
		private void ReleaseImages()
		{
			// Release
			if(Body != IntPtr.Zero) {
				int srcIndex = 0;
				if(srcIndex < this.SrcImages.Count) {
					do {
						this.SrcImages[srcIndex] = null;
						srcIndex = srcIndex + 1;
					} while(srcIndex < this.SrcImages.Count);
				}
				int dstIndex;
				dstIndex = 0;
				if(dstIndex < this.DstImages.Count) {
					do {
						this.DstImages[dstIndex] = null;
						dstIndex = dstIndex + 1;
					} while(dstIndex < this.DstImages.Count);
				}
			}
		}

		/// <summary>
		/// Generates a copy of the specified object.
		/// </summary>
		/// <param name="object">Target object.</param>
		/// <returns>Copied object.</returns>
		public virtual object CopyFrom(object @object)
		{
			// Copying from itself returns at once; without this check the setters would resize and
			// rewrite the same list while reading it.
			if(ReferenceEquals(@object, this)) {
				return this;
			}
			if(ReferenceEquals(@object, null)) {
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::CFviImageParser::CopyFrom", "object is null");
			}
			CFviImageParser source;
			// A source that is not a CFviImageParser throws InvalidCastException, not a
			// CFviException.
			source = (CFviImageParser)@object;
			// The setters copy element references into this object's own lists, so the two parsers
			// share images but not lists.
			SrcImages = source.SrcImages;
			DstImages = source.DstImages;
			return this;
		}

		/// <summary>
		/// Determines whether or not the specified object is equal to the current object.
		/// </summary>
		/// <param name="object">The object to be compared at equale.</param>
		/// <returns>Returns of value true if the specified object and the current object are the same. Otherwise, returns value false.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			int srcIndex;
			int dstIndex;
			// A subclass instance can equal a base instance one way but not the other, because
			// IsInstanceOfType tests only this object's type.
			if(!GetType().IsInstanceOfType(@object)) {
				return false;
			}
			if(ReferenceEquals(@object, null)) {
				return false;
			}
			try {
				CFviImageParser other = (CFviImageParser)@object;
				if(SrcImages.Count != other.SrcImages.Count) {
					return false;
				}
				srcIndex = 0;
				while(srcIndex < SrcImages.Count) {
					// Images are compared by identity, so two images with the same pixels and size
					// still count as different here.
					if(!ReferenceEquals(SrcImages[srcIndex], other.SrcImages[srcIndex])) {
						return false;
					}
					srcIndex = srcIndex + 1;
				}
				if(DstImages.Count != other.DstImages.Count) {
					return false;
				}
				dstIndex = 0;
				while(dstIndex < DstImages.Count) {
					if(!ReferenceEquals(DstImages[dstIndex], other.DstImages[dstIndex])) {
						return false;
					}
					dstIndex = dstIndex + 1;
				}
				// Any exception thrown while comparing, including one from the base class, makes
				// the result false rather than propagating.
				return base.Equals(@object);
			} catch(Exception) {
			}
			return false;
		}

		/// <summary>
		/// Gets the hash code of the object.
		/// </summary>
		/// <returns>Retrns the hash code of the object.</returns>
		public override int GetHashCode()
		{
			// Every instance returns the same constant, so it stays consistent with Equals while
			// the lists change; hashed collections still work but put every parser in one bucket.
			return 0;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator==(CFviImageParser ope1, CFviImageParser ope2)
		{
			// Null is checked by reference here, because calling == on this type inside the
			// operator would recurse.
			if(ReferenceEquals(ope1, null)) {
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator!=(CFviImageParser ope1, CFviImageParser ope2)
		{
			return !(ope1 == ope2);
		}

		/// <summary>
		/// Copies data to the body.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override unsafe void SaveToBody()
		{
			int srcIndex, dstIndex, srcNum, dstNum;
			unsafe {
				// The native body fixes how many slots exist; extra managed entries past srcNum or
				// dstNum are never passed down.
				srcNum = Module1.CFvImageParser_GetSrcImageNum(Body.ToPointer());
				dstNum = Module1.CFvImageParser_GetDstImageNum(Body.ToPointer());
				for(srcIndex = 0; srcIndex < srcNum; srcIndex = srcIndex + 1) {
					// Native slots that have no managed entry, or whose entry is null, are set to
					// null so that no stale pointer from an earlier call stays behind.
					if(srcIndex >= SrcImages.Count) {
						Module1.CFvImageParser_SetSrcImage(Body.ToPointer(), srcIndex, (FVCL.Data.CFvImage*)null);
						continue;
					}
					if(ReferenceEquals(SrcImages[srcIndex], null)) {
						Module1.CFvImageParser_SetSrcImage(Body.ToPointer(), srcIndex, (FVCL.Data.CFvImage*)null);
						continue;
					}
					Module1.CFvImageParser_SetSrcImage(Body.ToPointer(), srcIndex, SrcImages[srcIndex]._fvcl());
				}
				for(dstIndex = 0; dstIndex < dstNum; dstIndex = dstIndex + 1) {
					if(dstIndex >= DstImages.Count) {
						Module1.CFvImageParser_SetDstImage(Body.ToPointer(), dstIndex, (FVCL.Data.CFvImage*)null);
						continue;
					}
					if(ReferenceEquals(DstImages[dstIndex], null)) {
						Module1.CFvImageParser_SetDstImage(Body.ToPointer(), dstIndex, (FVCL.Data.CFvImage*)null);
						continue;
					}
					Module1.CFvImageParser_SetDstImage(Body.ToPointer(), dstIndex, DstImages[dstIndex]._fvcl());
				}
			} // unsafe
		}

		/// <summary>
		/// Restores the value from the body.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}

		/// <summary>
		/// <para>Validate proccess: size and information is valided image after dest image is created and initialized.</para>
		/// <para>If new original image is created in the initializing, creaging image information becomes valid image.</para>
		/// </summary>
		/// <param name="parser">Image processing class.</param>
		/// <param name="mode">Methods that assign image size. (choices: NotNeeded and Image)</param>
		/// <param name="option">New option.</param>
		public static void Validate(CFviImageParser parser, OriginMode mode, int option)
		{
			int index;
			if(parser == null) {
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::CFviImageParser::Validate");
			}
			// Only SrcImages[0] is used as the reference, whatever the destination index is; with
			// no source images nothing is resized.
			if(parser.SrcImages.Count > 0) {
				CFviImage srcImage, dstImage;
				index = 0;
				if(index < parser.DstImages.Count) {
					do {
						srcImage = parser.SrcImages[0];
						dstImage = parser.DstImages[index];
				// Comparison input and output images
						if(!ReferenceEquals(srcImage, null) && !ReferenceEquals(dstImage, null)) {
							ImageSize validSize;
							// The valid size comes from the subclass and sets the type and
							// channel; in Image mode only the width and height are taken from the
							// source.
							validSize = parser.GetValidSize(index, option);
							ImageSize newSize;
							newSize = validSize;
							switch(mode) {
								case OriginMode.NotNeeded:
									break;
								case OriginMode.Image:
									newSize.HorzSize = srcImage.HorzSize;
									newSize.VertSize = srcImage.VertSize;
									break;
								default:
									throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::CFviImageParser::Validate");
							}
							// SetSize is called only when something actually differs, so a
							// destination that already has the right size keeps its buffer.
							if(dstImage.HorzSize != newSize.HorzSize || dstImage.VertSize != newSize.VertSize || dstImage.ImageType != newSize.ImageType || dstImage.Channel != newSize.Channel) {
								dstImage.SetSize(newSize);
							}
							// The image info is always taken from the valid size, even in Image
							// mode.
							if(dstImage.ImageInfo != validSize.ImageInfo) {
								dstImage.ImageInfo = validSize.ImageInfo;
							}
							// The window is checked against the valid size, not newSize, so in
							// Image mode it can be smaller than the image.
							if(dstImage.Window.Width != validSize.HorzSize || dstImage.Window.Height != validSize.VertSize) {
								// The source window is reused only when the two images have the
								// same size and the source window already has the valid size.
								// Otherwise the window is reset to start at the origin, for
								// example (0,0,W,H).
								if(dstImage.Size == srcImage.Size && srcImage.Window.Width == validSize.HorzSize && srcImage.Window.Height == validSize.VertSize) {
									dstImage.Window = srcImage.Window;
								}
								else {
									dstImage.Window = new Rectangle(0, 0, validSize.HorzSize, validSize.VertSize);
								}
							}
						}
						index = index + 1;
					} while(index < parser.DstImages.Count);
				}
			}
		}

		/// <summary>
		/// Runs the processing: saves the parameters and images to the body, runs the record's
		/// execute and loads the results back. A non-zero status throws CFviException.
		/// </summary>
		public virtual void Execute()
		{
			SaveToBody();
			int status = FVCL.Record.Execute(Body);
			if(status != 0) {
				throw new CFviException(status, "FVIL::CFviImageParser::Execute");
			}
			LoadFromBody();
		}

		/// <summary>
		/// True when every source and destination image is set and each destination has the
		/// valid size.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsValid()
		{
			if(SrcImages.Count == 0) return false;
			foreach(CFviImage image in SrcImages) {
				if(ReferenceEquals(image, null)) return false;
			}
			for(int index = 0; index < DstImages.Count; index++) {
				CFviImage dstImage = DstImages[index];
				if(ReferenceEquals(dstImage, null)) return false;
				ImageSize size;
				try {
					size = GetValidSize(index, 0);
				} catch(CFviException) {
					return false;
				}
				if(dstImage.Window.Width != size.HorzSize || dstImage.Window.Height != size.VertSize || dstImage.ImageType != size.ImageType || dstImage.Channel != size.Channel) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Makes every destination image valid for the sources (size, type, channels and window).
		/// </summary>
		public virtual void Validate()
		{
			Validate(0);
		}

		/// <summary>
		/// Makes every destination image valid for the sources with an option.
		/// </summary>
		/// <param name="option">Option passed to GetValidSize.</param>
		public virtual void Validate(int option)
		{
			Validate(this, OriginMode.NotNeeded, option);
		}

		/// <summary>
		/// Returns the valid destination image size: by default the window size, type and
		/// channels of the first source image.
		/// </summary>
		/// <param name="index">Target index.</param>
		/// <param name="option">Option.</param>
		/// <returns>Valid image size.</returns>
		public virtual ImageSize GetValidSize(int index, int option)
		{
			// Records whose destination differs from the source (colour, layout, size) register it.
			Func<CFviImageParser, int, ImageSize> size = FVCL.Proc.ValidSizeOf(Body);
			return size != null ? size(this, index) : FVCL.Proc.SourceSize(this);
		}

		/// <summary>
		/// <para>Returns the vaild destination image size for this class.</para>
		/// <para>Option parameter is 0.</para>
		/// </summary>
		/// <param name="index">Target index.</param>
		/// <returns>Valid image size.</returns>
		public virtual ImageSize GetValidSize(int index)
		{
			return GetValidSize(index, 0);
		}
		/// _CustomCodeStart_ , 1, CFviImageParser, ManagedCode, SrcImages

		/// <summary>
		/// List of source image refference.
		/// </summary>
		[ReadOnly(true)]
		[XmlIgnore]
		[Browsable(false)]
		public virtual List<CFviImage> SrcImages
		{
			get {
				return m_SrcImages;
			}
			set {
				// AssignCollection
				ResizeSrcImages(value.Count);
				int index = 0;
				if(0 < value.Count) {
					do {
						m_SrcImages[index] = value[index];
						index = index + 1;
					} while(index < value.Count);
				}
			}
		}
		/// _CustomCodeEnd_

		/// _CustomCodeStart_ , 2, CFviImageParser, ManagedCode, DstImages

		/// <summary>
		/// List of desuntination image refference.
		/// </summary>
		[XmlIgnore]
		[ReadOnly(true)]
		[Browsable(false)]
		public virtual List<CFviImage> DstImages
		{
			get {
				return m_DstImages;
			}
			set {
				// AssignCollection
				ResizeDstImages(value.Count);
				int index = 0;
				if(0 < value.Count) {
					do {
						m_DstImages[index] = value[index];
						index = index + 1;
					} while(index < value.Count);
				}
			}
		}
		/// _CustomCodeEnd_
		/// <summary>
		/// Changes the number of SrcImages elements.
		/// </summary>
		/// <param name="size">Number of elements.</param>
		protected void ResizeSrcImages(int size)
		{
			if(size < 0) {
				// A negative size is rejected; any value from 0 up is accepted.
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::CFviImageParser::ResizeSrcImages", string.Format("size={0} (0~)", size));
			}
			int count = m_SrcImages.Count;
			// Shrinking cuts entries off the end; growing pads the end with null slots, which
			// Validate and SaveToBody skip.
			if(size < count) {
				m_SrcImages.RemoveRange(size, count - size);
			}
			else if(size > count) {
				int remaining;
				int addCount = size - count;
				if(0 < addCount) {
					remaining = addCount;
					do {
						m_SrcImages.Add(null);
						remaining = remaining - 1;
					} while(remaining > 0);
				}
			}
		}
		/// <summary>
		/// Changes the number of DstImages elements.
		/// </summary>
		/// <param name="size">Number of elements.</param>
		protected void ResizeDstImages(int size)
		{
			if(size < 0) {
				throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::CFviImageParser::ResizeDstImages", string.Format("size={0} (0~)", size));
			}
			int count = m_DstImages.Count;
			// Shrinking cuts entries off the end; growing pads the end with null slots, which
			// Validate and SaveToBody skip.
			if(size < count) {
				m_DstImages.RemoveRange(size, count - size);
			}
			else if(size > count) {
				int remaining;
				int addCount = size - count;
				if(0 < addCount) {
					remaining = addCount;
					do {
						m_DstImages.Add(null);
						remaining = remaining - 1;
					} while(remaining > 0);
				}
			}
		}
		// _CustomCodeStart_, 3, CFviImageParser, ManagedCode

		//
		/// <summary>
		/// Changes to a pointer of the CFvImageParser type for FVCL.
		/// </summary>
		/// <returns>Pointer of the CFvImageParser class.</returns>
		internal unsafe FVCL.CFvImageParser* _fvcl()
		{
			// The pointer is valid only while this object's body is alive; it must not be used
			// after Dispose.
			return ((FVCL.CFvImageParser*)Body.ToPointer());
		}

		// _CustomCodeEnd_
	}
}
