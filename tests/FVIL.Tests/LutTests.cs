/*
 * Tests type conversion between binary and 8-bit images and lookup-table conversion of pixel
 * values. Each test builds small images with SetPixelI32, runs one converter by filling
 * SrcImages[0] and DstImages[0] and calling Execute, and then checks chosen pixels against values
 * traced by hand. The last test also passes a per-channel converter through XmlSerializer and
 * checks its equality by table contents.
 */
using System;
using System.Linq;
using FVIL;
using FVIL.Conversion;
using FVIL.Data;
using FVIL.Enhance;
using Xunit;

namespace FVIL.Tests
{
    public class LutTests
    {
        // A BIN pixel written through the scanner is read by the engine at the same place (also
        // through a window that starts inside a 32-bit word), and the reverse.
        [Fact]
        public void BinaryPixelsAgreeBetweenScannerAndEngine()
        {
            var bin = new CFviImage(70, 2, ImageType.BIN, 1);
            // The set pixel (35, 1) lies at window x 35 - 30 = 5 once the window starts at x 30.
            bin.SetPixelI32(0, 35, 1, 1);
            bin.Window = new System.Drawing.Rectangle(30, 0, 8, 2);
            var gray = new CFviImage(8, 2, ImageType.UC8, 1);
            var convert = new CFviTypeConvert();
            convert.SrcImages[0] = bin;
            convert.DstImages[0] = gray;
            // The expected value is 1, not 255: a set binary pixel converts to gray value 1.
            convert.Execute();
            for (int y = 0; y < 2; y++)
                for (int x = 0; x < 8; x++)
                    Assert.Equal(x == 5 && y == 1 ? 1 : 0, gray.GetPixelI32(0, x, y));

            var back = new CFviImage(8, 2, ImageType.BIN, 1);
            // A second mark is added on the gray side, and the same converter is reused with
            // source and destination swapped, so both marks must come back as binary ones.
            gray.SetPixelI32(0, 2, 0, 1);
            convert.SrcImages[0] = gray;
            convert.DstImages[0] = back;
            convert.Execute();
            for (int y = 0; y < 2; y++)
                for (int x = 0; x < 8; x++)
                    Assert.Equal((x == 5 && y == 1) || (x == 2 && y == 0) ? 1 : 0, back.GetPixelI32(0, x, y));
        }

        // LUTConvert maps every channel through one table, LUTConvertCH each channel
        // through its own; a table too short for the values and a source type a table cannot
        // index throw.
        [Fact]
        public void LutConversionsMapValuesThroughTheirTables()
        {
            var invert = new CFviLUT();
            invert.AddRange(Enumerable.Range(0, 256).Select(v => 255 - v));
            var doubled = new CFviLUT();
            // Doubled values reach 510, past 8-bit range, which is why this table is used only
            // with a 16-bit destination.
            doubled.AddRange(Enumerable.Range(0, 256).Select(v => 2 * v));
            var src = new CFviImage(4, 2, ImageType.UC8, 2);
            for (int c = 0; c < 2; c++)
                for (int y = 0; y < 2; y++)
                    for (int x = 0; x < 4; x++)
                        src.SetPixelI32(c, x, y, 10 * x + y + 100 * c);

            var dst = new CFviImage(4, 2, ImageType.UC8, 2);
            var convert = new CFviLUTConvert { LUT = invert };
            convert.SrcImages[0] = src;
            convert.DstImages[0] = dst;
            convert.Execute();
            Assert.Equal(255 - 31, dst.GetPixelI32(0, 3, 1));
            // One table serves both channels: 255 - 31 on channel 0 and 255 - 131 on channel 1.
            Assert.Equal(255 - 131, dst.GetPixelI32(1, 3, 1));

            var wide = new CFviImage(4, 2, ImageType.US16, 2);
            var ch = new CFviLUTConvertCH { LUT = new[] { invert, doubled } };
            ch.SrcImages[0] = src;
            ch.DstImages[0] = wide;
            ch.Execute();
            // Channel 0 uses the invert table (255 - 20), and channel 1 uses the doubled table,
            // giving 262, which fits only because the destination is US16.
            Assert.Equal(255 - 20, wide.GetPixelI32(0, 2, 0));
            Assert.Equal(2 * 131, wide.GetPixelI32(1, 3, 1));

            // GetRange keeps entries 0 to 99, while the source holds values up to 131.
            convert.LUT = invert.GetRange(0, 100);
            Assert.Equal(FVIL.ErrorCode.INVALID_PARAMETER, Assert.Throws<CFviException>(() => convert.Execute()).ErrorCode);
            // The short table is still set, yet the expected error is the source-type one, so an
            // S16 source is rejected whatever the table length.
            convert.SrcImages[0] = new CFviImage(4, 2, ImageType.S16, 2);
            Assert.Equal(FVIL.ErrorCode.INVALID_SRC_IMAGETYPE, Assert.Throws<CFviException>(() => convert.Execute()).ErrorCode);
        }

        // A per-channel converter read back from XML keeps usable tables, and converters compare
        // by the contents of their tables.
        [Fact]
        public void LutConvertCHReadFromXmlMapsAndComparesByContent()
        {
            // Builds a fresh 256-entry table from a mapping, so each call yields a distinct object
            // with the given contents.
            Func<Func<int, int>, CFviLUT> table = f => { var t = new CFviLUT(); t.AddRange(Enumerable.Range(0, 256).Select(f)); return t; };
            var ch = new CFviLUTConvertCH { LUT = new[] { table(v => 255 - v) } };
            // The two converters hold different table objects with equal entries and compare
            // equal. A table with other entries compares unequal.
            Assert.True(ch.Equals(new CFviLUTConvertCH { LUT = new[] { table(v => 255 - v) } }));
            Assert.False(ch.Equals(new CFviLUTConvertCH { LUT = new[] { table(v => 2 * v) } }));

            var xs = new System.Xml.Serialization.XmlSerializer(typeof(CFviLUTConvertCH));
            var sw = new System.IO.StringWriter();
            xs.Serialize(sw, ch);
            var back = (CFviLUTConvertCH)xs.Deserialize(new System.IO.StringReader(sw.ToString()));
            var src = new CFviImage(4, 2, ImageType.UC8, 1);
            src.SetPixelI32(0, 3, 1, 7);
            back.SrcImages[0] = src;
            back.DstImages[0] = new CFviImage(4, 2, ImageType.UC8, 1);
            back.Execute();
            // 255 - 7 = 248 shows that the invert table survived the XML round trip and still
            // indexes correctly.
            Assert.Equal(248, back.DstImages[0].GetPixelI32(0, 3, 1));
        }
    }
}
