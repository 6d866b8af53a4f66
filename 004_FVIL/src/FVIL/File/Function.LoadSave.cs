/*
 * Holds static helpers for loading images and for saving and loading objects as XML or
 * BinaryFormatter files. The image loaders choose the pattern or image class from the file
 * extension. The serialization helpers each open the file themselves and close it in a finally
 * block.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace FVIL.File
{
	public abstract partial class Function
	{
		/// <summary>
		/// Uses CFviImageFile.DefaultPixelMode for the pixel mode.
		/// </summary>
		public static ImageSize CheckImageFileInfo(string strFileName)
		{
			return CheckImageFileInfo(strFileName, CFviImageFile.DefaultPixelMode);
		}

		public static FVIL.Data.CFviImage LoadImageFile(string strFileName, PixelMode pixelmode)
		{
			FVIL.Data.CFviImage rv = null;
			try
			{
				// The ".pat" suffix is matched without regard to case, so "A.PAT" also loads as a
				// CFviPattern. A null file name throws here, before anything is created.
				if (strFileName.EndsWith(".pat", StringComparison.OrdinalIgnoreCase))
				{
					ImageSize zero;

					zero = default(ImageSize);
					// The object is created with a default size before Load runs. That way, a
					// failing Load still leaves rv set so the catch can dispose it.
					rv = new FVIL.Data.CFviPattern(zero);
					rv.Load(strFileName, pixelmode);
				}
				else
				{
					ImageSize zero2;

					zero2 = default(ImageSize);
					rv = new FVIL.Data.CFviImage(zero2);
					rv.Load(strFileName, pixelmode);
				}
				return rv;
			}
			catch (Exception ex)
			{
				// Disposes a half-loaded object before the exception propagates.
				if (rv != null)
				{
					((IDisposable)rv).Dispose();
				}
				throw ex;
			}
		}

		public static FVIL.Data.CFviImage LoadImageFile(string strFileName)
		{
		    FVIL.Data.CFviImage rv = null;
		    
			try
			{
				if (strFileName.EndsWith(".pat", StringComparison.OrdinalIgnoreCase))
				{
					// Loading happens inside the constructor. If it throws, rv stays null and the
					// catch has nothing to dispose.
					rv = new FVIL.Data.CFviPattern(strFileName);
				}
				else
				{
					rv = new FVIL.Data.CFviImage(strFileName);
				}
				return rv;
			}
			catch (Exception ex)
			{
				if (rv != null)
				{
					((IDisposable)rv).Dispose();
				}
				throw ex;
			}
		}

		/// <summary>
		/// Throws InvalidCastException when the file deserializes to something that is not a T.
		/// </summary>
		public static T LoadXml<T>(string xmlfile)
		{
			return (T)LoadXml(xmlfile, typeof(T));
		}

		public static object LoadXml(string xmlfile, Type target_type)
		{
			FileStream fs;
			XmlSerializer serializer;
			
			// The file is opened read-only before the try, so an open failure throws without
			// reaching the finally block.
			fs = new FileStream(xmlfile, FileMode.Open, FileAccess.Read);
			try
			{
				serializer = new XmlSerializer(target_type);
				return serializer.Deserialize(fs);
			}
			finally
			{
				// Closes the stream even when deserialization throws.
				fs.Close();
			}
		}

		public static void SaveXml(string xmlfile, object target, Encoding encoding)
		{
			StreamWriter sw;
			XmlSerializer serializer;
			
			// Passing false for append truncates an existing file. A null target then throws at
			// GetType with the file already truncated.
			sw = new StreamWriter(xmlfile, false, encoding);
			try
			{
				serializer = new XmlSerializer(target.GetType());
				serializer.Serialize(sw, target);
			}
			finally
			{
				sw.Close();
			}
		}

		public static void SaveXml(string xmlfile, object target)
		{
			// Encoding.UTF8 writes a byte-order mark at the start of the file.
			SaveXml(xmlfile, target, Encoding.UTF8);
		}

		public static object LoadBinaryFormat(string filename)
		{
			FileStream fs;

			fs = null;
			try
			{
				// FileMode.Open requires the file to exist, and the relative name is resolved
				// against the current directory.
				fs = new FileStream(Path.GetFullPath(filename), FileMode.Open);
				BinaryFormatter serializer = new BinaryFormatter();
				return serializer.Deserialize(fs);
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
		}

		public static void SaveBinaryFormat(string filename, object target)
		{
			System.IO.MemoryStream memory_stream = null;
			FileStream fs = null;
			
			try
			{
				// Serializing into memory first means a serialization failure throws before the
				// target file is created or truncated.
				memory_stream = new System.IO.MemoryStream();
				BinaryFormatter serializer = new BinaryFormatter();
				serializer.Serialize(memory_stream, target);
				memory_stream.Flush();
				memory_stream.Seek(0, System.IO.SeekOrigin.Begin);

				// GetBuffer can return more bytes than were written, so only memory_stream.Length
				// bytes go to the file.
				byte[] data = memory_stream.GetBuffer();
				fs = new FileStream(Path.GetFullPath(filename), FileMode.Create);
				fs.Write(data, 0, (int)memory_stream.Length);
			}
			finally
			{
				if (memory_stream != null)
				{
					memory_stream.Close();
				}
				if (fs != null)
				{
					fs.Close();
				}
			}
		}
	}
}
