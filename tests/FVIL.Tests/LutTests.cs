using System;
using FVIL;
using FVIL.Conversion;
using FVIL.Data;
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
            bin.SetPixelI32(0, 35, 1, 1);
            bin.Window = new System.Drawing.Rectangle(30, 0, 8, 2);
            var gray = new CFviImage(8, 2, ImageType.UC8, 1);
            var convert = new CFviTypeConvert();
            convert.SrcImages[0] = bin;
            convert.DstImages[0] = gray;
            convert.Execute();
            for (int y = 0; y < 2; y++)
                for (int x = 0; x < 8; x++)
                    Assert.Equal(x == 5 && y == 1 ? 1 : 0, gray.GetPixelI32(0, x, y));

            var back = new CFviImage(8, 2, ImageType.BIN, 1);
            gray.SetPixelI32(0, 2, 0, 1);
            convert.SrcImages[0] = gray;
            convert.DstImages[0] = back;
            convert.Execute();
            for (int y = 0; y < 2; y++)
                for (int x = 0; x < 8; x++)
                    Assert.Equal((x == 5 && y == 1) || (x == 2 && y == 0) ? 1 : 0, back.GetPixelI32(0, x, y));
        }
    }
}
