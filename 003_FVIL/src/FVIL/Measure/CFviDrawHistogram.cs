/*
 * Computes a histogram for every channel of the attached image each time the overlay is drawn, and
 * draws the result through a histogram figure it owns. Play fills HistogramData from fresh
 * per-channel results and then hands drawing to the base class, which returns the count it
 * reports. HistogramData is one instance, added to Figures at construction; its setter, cloning
 * and deserialization copy values into it rather than replacing it.
 */
using FVIL.Data;
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FVIL.Measure
{
	[Serializable()]
	public class CFviDrawHistogram : GDI.CFviDrawFigure
	{
		#region Member

		/// <summary>
		/// Created once and kept for the object's lifetime, because the default constructor adds
		/// this instance to Figures.
		/// </summary>
		private CFvGdiHistogramData m_HistogramData = new CFvGdiHistogramData();

		#endregion //Member

		#region Constructor/Destructor

		public CFviDrawHistogram() : base()
		{
			Figures.Add(HistogramData);
		}

		/// <summary>
		/// The saved histogram is applied through the property setter, which copies it into the
		/// existing instance.
		/// </summary>
		protected CFviDrawHistogram(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			SerializationInfoEnumerator e = info.GetEnumerator();
			while (e.MoveNext())
			{
				SerializationEntry entry = e.Current;

				System.Reflection.PropertyInfo propertyInfo;
				Type type;
				object value;

				switch (entry.Name)
				{
					case "HistogramData":
						propertyInfo = GetType().GetProperty(entry.Name);

						if (propertyInfo != null)
						{
							type = propertyInfo.PropertyType;
							value = info.GetValue(entry.Name, type);
							propertyInfo.SetValue(this, value, null);
						}
						break;
				}
			}
		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
			info.AddValue("HistogramData", HistogramData);
		}
		#endregion //Constructor/Destructor

		#region Property

		[XmlIgnore]
		[System.ComponentModel.ReadOnly(false)]
		[System.ComponentModel.Category("Data")]
		[FVIL.CFviDescription("P:FVIL.GDI.CFviDrawHistogram.HistogramData")]
		public virtual CFvGdiHistogramData HistogramData 
		{
			get {return m_HistogramData;}
			// Copies into the existing object so any reference held elsewhere, such as in Figures,
			// sees the new data.
			set
			{
				m_HistogramData.CopyFrom(value);
			}	
		}

		#endregion //Property

		#region Override Method

		public override object Clone()
		{
			CFviDrawHistogram obj = new CFviDrawHistogram();
			obj.CopyFrom(this);
			return obj;
		}
		
		public override object CopyFrom(object src)
		{
			if (object.ReferenceEquals(this, src)) return this;

			base.CopyFrom(src);
			
			if (src is CFviDrawHistogram)
			{
				CFviDrawHistogram copy = (CFviDrawHistogram)src;
				
				this.HistogramData = copy.HistogramData;
			}
			
			return this;
		}

		protected override void CopyFigures(GDI.CFviOverlay src)
		{
			if (src is CFviDrawHistogram)
			{
				CFviDrawHistogram copy = (CFviDrawHistogram)src;
			}
		}


		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		
		/// <summary>
		/// A wrong type makes the cast throw, which is caught and reported as not equal.
		/// </summary>
		public override bool Equals(object src)
		{
			if (object.ReferenceEquals(src, null)) return false;
			
			try
			{
				CFviDrawHistogram copy = (CFviDrawHistogram)src;
				if (HistogramData != copy.HistogramData) return false;
				return base.Equals(src);
			}
			catch (System.Exception e)
			{
				e.ToString();
				return false;
			}
		}		

		public static bool	operator == (CFviDrawHistogram ope1, CFviDrawHistogram ope2)
		{
			if (object.ReferenceEquals(ope1, null)) return object.ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}
		
		public static bool	operator != (CFviDrawHistogram ope1, CFviDrawHistogram ope2)
		{
			return !(ope1 == ope2);
		}		
				
		
		/// <summary>
		/// Recomputes the histogram on every draw, so it always reflects the current image
		/// contents. Returns 0 without work when the figure is neither enabled nor active.
		/// </summary>
		public override int Play(System.IntPtr hdc, System.Drawing.Rectangle region)
		{
			if (!Enable && !Active) return 0;

			#region Histogram Calc

			if (!object.ReferenceEquals(Image, null)) 
			{
				CFviImage image = Image;
				try
				{
					CFviHistogramResult[] ref_result = null;

					// The 16-bit packed RGB formats get three results, one for each colour
					// component; other types get one per channel, so an 8-bit greyscale image
					// gives one.
					if (image.ImageType == ImageType.RGB555 || image.ImageType == ImageType.RGB565)
					{
						ref_result = new CFviHistogramResult[3];
					}
					else
					{
						ref_result = new CFviHistogramResult[image.Channel];
					}

					for(int i = 0; i<ref_result.Length; i++)
					{
						ref_result[i] = new CFviHistogramResult();
						// The loop index selects the channel each histogram is computed for.
						CFviHistogram histogram = new CFviHistogram(image, ref_result[i], i);
						histogram.Execute();
					}

					this.HistogramData.CopyFrom(ref_result);

				}
				catch(CFviException fe)
				{
					fe.ToString();
				}
				finally
				{
					// Disposes the image read at the start only when Image now returns a different
					// object, leaving the current image untouched.
					if (!object.ReferenceEquals(image, Image)) image.Dispose();
				}
			}

			#endregion //Histogram Calc

			#region Draw
	
			// Drawing happens after the calculation so the figures show the data just computed.
			int draw_fig_count = base.Play(hdc, region);

			#endregion //Draw	

			return draw_fig_count;
		}
		#endregion //Override Method
	}
}
