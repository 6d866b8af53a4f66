/*
 * Reads and writes 16-bit grayscale PNG files byte by byte. IsPng16Gray checks the signature and
 * header bytes and returns the image size. DecodePng16 then joins the IDAT chunks, inflates them
 * and undoes the row filters, giving one ushort per pixel. EncodePng16 builds unfiltered rows,
 * wraps them in a zlib stream and writes the chunks through WriteChunk, which takes its CRC from
 * the table that Crc builds on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using FVIL.Data;

namespace FVIL.File
{
	// 16-bit gray PNG, which the System.Drawing codecs cannot write or read without losing bits:
	// written and read here (zlib stream, row filters, CRCs).
	public abstract partial class CFviImageFile
	{
		static readonly byte[] PngSignature = { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A };

		/// <summary>
		/// Reads four bytes as a big-endian int, the byte order of every PNG length and size field;
		/// 00 00 01 00 gives 256.
		/// </summary>
		static int BigEndian(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];

		/// <summary>True for a PNG of 16-bit gray pixels (colour type 0, depth 16).</summary>
		static bool IsPng16Gray(byte[] data, out int w, out int h)
		{
			w = h = 0;
			// 33 bytes hold the 8-byte signature plus the whole IHDR chunk (4 length, 4 type, 13
			// body, 4 CRC); width sits at offset 16 and height at 20.
			if (data.Length < 33) return false;
			for (int i = 0; i < 8; i++) if (data[i] != PngSignature[i]) return false;
			w = BigEndian(data, 16); h = BigEndian(data, 20);
			// Offset 24 is the bit depth and 25 the colour type; w and h are set even when this
			// returns false.
			return data[24] == 16 && data[25] == 0;
		}

		/// <summary>The pixels of a 16-bit gray PNG, row by row.</summary>
		static ushort[] DecodePng16(byte[] data, int w, int h)
		{
			try
			{
				// Offset 28 is the IHDR interlace byte; only non-interlaced rows are decoded.
				if (data[28] != 0) throw new InvalidDataException();   // interlaced
				MemoryStream idat = new MemoryStream();
				for (int pos = 8; pos + 8 <= data.Length;)
				{
					int len = BigEndian(data, pos);
					string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
					if (type == "IDAT") idat.Write(data, pos + 8, len);
					if (type == "IEND") break;
					// A chunk is 4 length bytes, 4 type bytes, the body and a 4-byte CRC, hence 12
					// plus len.
					pos += 12 + len;
				}
				// Skips the 2-byte zlib header, since DeflateStream expects raw deflate data.
				idat.Position = 2;   // zlib header
				int stride = w * 2;
				// Each row is one filter byte plus two bytes per pixel; w = 3 gives 7 bytes a row.
				byte[] raw = new byte[(stride + 1) * h];
				using (DeflateStream z = new DeflateStream(idat, CompressionMode.Decompress))
				{
					int got = 0, n;
					while (got < raw.Length && (n = z.Read(raw, got, raw.Length - got)) > 0) got += n;
					if (got < raw.Length) throw new InvalidDataException();
				}
				byte[] prev = new byte[stride], cur = new byte[stride];
				ushort[] v = new ushort[w * h];
				for (int y = 0; y < h; y++)
				{
					int f = raw[y * (stride + 1)];
					for (int i = 0; i < stride; i++)
					{
						// a is the byte one pixel to the left (2 bytes back), b the byte above, c
						// the one above-left; on the first row prev is all zero.
						int x = raw[y * (stride + 1) + 1 + i], a = i >= 2 ? cur[i - 2] : 0, b = prev[i], c = i >= 2 ? prev[i - 2] : 0;
						int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
						// Filter types 0 to 4 are none, sub, up, average and Paeth; on ties Paeth
						// prefers a, then b, then c.
						int pred = f == 0 ? 0 : f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : (pa <= pb && pa <= pc ? a : pb <= pc ? b : c);
						if (f > 4) throw new InvalidDataException();
						cur[i] = (byte)(x + pred);
					}
					for (int x = 0; x < w; x++) v[y * w + x] = (ushort)((cur[2 * x] << 8) | cur[2 * x + 1]);
					// Swapping makes the decoded row the next row's prev without allocating a new
					// buffer.
					byte[] t = prev; prev = cur; cur = t;
				}
				return v;
			}
			catch (Exception)
			{
				throw Error(FVIL.ErrorCode.FAILED_TO_READ, "Load");
			}
		}

		static uint[] s_Crc;

		static uint Crc(byte[] b, int start, int count)
		{
			if (s_Crc == null)
			{
				uint[] t = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					// Builds the reflected CRC-32 table that PNG chunk CRCs use.
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					t[n] = c;
				}
				s_Crc = t;
			}
			uint crc = 0xFFFFFFFFu;
			for (int i = start; i < start + count; i++) crc = s_Crc[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}

		static void WriteChunk(Stream s, string type, byte[] body)
		{
			// The CRC covers the type and the body but not the length.
			byte[] c = new byte[body.Length + 4];
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, c, 0);
			Buffer.BlockCopy(body, 0, c, 4, body.Length);
			byte[] len = BitConverter.GetBytes(body.Length), crc = BitConverter.GetBytes(Crc(c, 0, c.Length));
			// BitConverter gives host byte order; reversing it gives big-endian on a little-endian
			// host.
			Array.Reverse(len); Array.Reverse(crc);
			s.Write(len, 0, 4); s.Write(c, 0, c.Length); s.Write(crc, 0, 4);
		}

		/// <summary>Writes 16-bit gray pixels as a PNG; level 0 stores, 1-5 fast, 6-9 best compression.</summary>
		static void EncodePng16(string name, ushort[] v, int w, int h, int level)
		{
			// Every row's filter byte stays 0, so each row is stored unfiltered.
			byte[] raw = new byte[(w * 2 + 1) * h];
			uint a = 1, b = 0;
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					raw[y * (w * 2 + 1) + 1 + 2 * x] = (byte)(v[y * w + x] >> 8);
					raw[y * (w * 2 + 1) + 2 + 2 * x] = (byte)v[y * w + x];
				}
			// Adler-32 of the uncompressed data, which ends the zlib stream after the deflate
			// data.
			foreach (byte d in raw) { a = (a + d) % 65521; b = (b + a) % 65521; }
			MemoryStream z = new MemoryStream();
			z.WriteByte(0x78); z.WriteByte(0x9C);
			CompressionLevel cl = level == 0 ? CompressionLevel.NoCompression : level < 6 ? CompressionLevel.Fastest : CompressionLevel.Optimal;
			// leaveOpen keeps z usable after disposal; the disposal flushes the last deflate block
			// before the checksum is appended.
			using (DeflateStream d = new DeflateStream(z, cl, true)) d.Write(raw, 0, raw.Length);
			uint adler = (b << 16) | a;
			z.Write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
			byte[] ihdr = new byte[13];
			ihdr[0] = (byte)(w >> 24); ihdr[1] = (byte)(w >> 16); ihdr[2] = (byte)(w >> 8); ihdr[3] = (byte)w;
			ihdr[4] = (byte)(h >> 24); ihdr[5] = (byte)(h >> 16); ihdr[6] = (byte)(h >> 8); ihdr[7] = (byte)h;
			// The colour type, compression, filter and interlace bytes stay 0.
			ihdr[8] = 16;
			try
			{
				using (FileStream fs = new FileStream(name, FileMode.Create, FileAccess.Write))
				{
					fs.Write(PngSignature, 0, 8);
					WriteChunk(fs, "IHDR", ihdr);
					WriteChunk(fs, "IDAT", z.ToArray());
					WriteChunk(fs, "IEND", new byte[0]);
				}
			}
			catch (Exception)
			{
				throw Error(FVIL.ErrorCode.FAILED_TO_WRITE, "Save");
			}
		}
	}
}
