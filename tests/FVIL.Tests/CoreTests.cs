/*
 * Exercises the core layer: the lifetime of the native body behind a CFviMatrix, header values and
 * their range checks, process-wide settings in _SetUp, error text loaded from the documentation
 * file, and XML helpers for element values and UINT_ARRAY. Several tests change static state
 * (DefaultAllocateOption, the parallel count, library setup) and put back what later tests rely
 * on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using FVIL;
using Xunit;

namespace FVIL.Tests
{
    public class CoreTests
    {
        [Fact]
        public void ObjectWithoutBodyGetsOneAndFreesItOnce()
        {
            // A new matrix allocates its own native body, and Record.Is confirms that the pointer
            // holds a CFvMatrix record.
            var m = new FVIL.Data.CFviMatrix(3, 3);
            Assert.True(FVCL.Record.Is<FVCL.Data.CFvMatrix>(m.Body));
            // Dispose frees the body and sets Body to IntPtr.Zero, which is what lets the second
            // Dispose below do nothing.
            m.Dispose();
            Assert.Equal(IntPtr.Zero, m.Body);
            m.Dispose(); // a second free of the body would abort the process
        }

        [Fact]
        public void DenyDisposeBodyLeavesTheBody()
        {
            var m = new FVIL.Data.CFviMatrix(2, 2);
            IntPtr body = m.Body;
            // With DenyDisposeBody set, Dispose leaves the native record alive, so the test checks
            // it through the saved pointer and must free it itself with Record.Free.
            m.DenyDisposeBody = true;
            m.Dispose();
            Assert.True(FVCL.Record.Is<FVCL.Data.CFvMatrix>(body));
            FVCL.Record.Free(body);
        }

        [Fact]
        public void HeaderValuesRoundTripAndInvalidOptionIsError11()
        {
            using (var obj = new FVIL.Data.CFviMatrix())
            {
                // Both values live in the object's header and read back as set.
                obj.ErrorCode = ErrorCode.NOT_FOUND;
                obj.AllocateOption = 1;
                Assert.Equal(ErrorCode.NOT_FOUND, obj.ErrorCode);
                Assert.Equal(1, obj.AllocateOption);
                // An option of 2 is rejected with code 11, and the earlier value 1 is kept, as the
                // next assertion shows.
                var e = Assert.Throws<CFviException>(() => obj.AllocateOption = 2);
                Assert.Equal(11, e.ErrorCode);
                Assert.Equal(1, obj.AllocateOption);
            }
            // The static default is checked the same way: -1 raises code 11.
            Assert.Equal(11, Assert.Throws<CFviException>(() => CFviObject.DefaultAllocateOption = -1).ErrorCode);
            // A new matrix takes DefaultAllocateOption as its starting option, and the finally
            // puts it back to 0 so later tests see the default again.
            CFviObject.DefaultAllocateOption = 1;
            try
            {
                using (var obj = new FVIL.Data.CFviMatrix()) Assert.Equal(1, obj.AllocateOption);
            }
            finally { CFviObject.DefaultAllocateOption = 0; }
        }

        [Fact]
        public void RecordWithoutExecuteIsNotSupported()
        {
            // A matrix record has no Execute handler, so Record.Execute returns NOT_SUPPORTED
            // instead of throwing.
            using (var obj = new FVIL.Data.CFviMatrix())
                Assert.Equal(ErrorCode.NOT_SUPPORTED, FVCL.Record.Execute(obj.Body));
        }

        [Fact]
        public void ParallelCountMustBeOneOrMore()
        {
            _SetUp.SetParallelNum(1);
            _SetUp.SetParallelNum(3);
            Assert.Equal(3, _SetUp.GetParallelNum());
            // A count of 0 raises code 11 and leaves the earlier count of 3 in place.
            Assert.Equal(11, Assert.Throws<CFviException>(() => _SetUp.SetParallelNum(0)).ErrorCode);
            Assert.Equal(3, _SetUp.GetParallelNum());
            Assert.Equal(Environment.ProcessorCount, _SetUp.GetProcessorNum());
        }

        [Fact]
        public void InitReadsDescriptionsBesideTheDllAndExceptionsUseThem()
        {
            // FVIL.xml, the library's documentation file, stands beside FVIL.dll.
            Assert.True(System.IO.File.Exists(Path.Combine(_SetUp.GetDllPath(), "FVIL.xml")));
            // Clearing Descriptions makes InitVisionLibrary load them again from FVIL.xml.
            _SetUp.Descriptions = null;
            _SetUp.InitVisionLibrary();
            Assert.True(_SetUp.IsSetuped());
            // The message is built as the code, a colon, the description for that code, then the
            // detail text; the second argument does not appear in it.
            Assert.Equal("11: The parameter is invalid. x=1", new CFviException(11, "f", "x=1").Message);
            Assert.Equal("Failed to initialise the camera interface.", Errors.GetMessage(FVIL.FCI.ErrorCode.INITIALIZE));
            Assert.StartsWith("カメラリンク対応の画像入力ボード", Errors.GetMessage(FVIL.Video.ErrorCode.NOT_FOUND_CAMERA));
            // A code with no description gives an empty string, not an exception.
            Assert.Equal("", Errors.GetMessage(-5));
            // ExitVisionLibrary returns 0 and resets the setup flag.
            Assert.Equal(0, _SetUp.ExitVisionLibrary());
            Assert.False(_SetUp.IsSetuped());
        }

        [Fact]
        public void LicenceAndTrialChecksRefuse()
        {
            // Without a licence both checks return LICENSE_ERROR rather than throwing.
            Assert.Equal(ErrorCode.LICENSE_ERROR, _SetUp.CheckVisionLibrary(0, 0));
            Assert.Equal(ErrorCode.LICENSE_ERROR, _SetUp.CheckTrialPeriod());
        }

        [Fact]
        public void XmlElementValuesRoundTrip()
        {
            var sb = new StringBuilder();
            // Omitting the declaration leaves a bare element that the reader below can parse from
            // its start.
            using (var w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("R");
                // WriteElementValue writes each value as a child element named by its first
                // argument, and ReadElementValue converts it back to the given type when read in
                // the same order.
                w.WriteElementValue("N", 7);
                w.WriteElementValue("E", DayOfWeek.Friday);
                // An alpha of 1 shows that the colour keeps all four components, not just RGB.
                w.WriteElementValue("C", Color.FromArgb(1, 2, 3, 4));
                w.WriteElementValue("Rect", new Rectangle(1, 2, 3, 4));
                w.WriteEndElement();
            }
            using (var r = XmlReader.Create(new StringReader(sb.ToString())))
            {
                r.MoveToContent();
                r.ReadStartElement("R");
                Assert.Equal(7, r.ReadElementValue("N", typeof(int)));
                Assert.Equal(DayOfWeek.Friday, r.ReadElementValue("E", typeof(DayOfWeek)));
                Assert.Equal(Color.FromArgb(1, 2, 3, 4), r.ReadElementValue("C", typeof(Color)));
                Assert.Equal(new Rectangle(1, 2, 3, 4), r.ReadElementRectangle("Rect"));
            }
        }

        [Fact]
        public void UintArraySortsByRankAndRoundTripsThroughXml()
        {
            var a = new UINT_ARRAY(new uint[] { 30, 10, 20 });
            // Ordering gives each element's rank in ascending order: 30 is rank 2, 10 is rank 0
            // and 20 is rank 1.
            Assert.Equal(new[] { 2, 0, 1 }, a.Ordering(true));
            Assert.Equal(new uint[] { 10, 20, 30 }, a.Sort(true).ToArray());
            var sb = new StringBuilder();
            // WriteXml writes the elements inside the enclosing element, and ReadXml on a fresh
            // array rebuilds the same values.
            using (var w = XmlWriter.Create(sb)) { w.WriteStartElement("A"); a.WriteXml(w); w.WriteEndElement(); }
            var b = new UINT_ARRAY();
            using (var r = XmlReader.Create(new StringReader(sb.ToString()))) { r.MoveToContent(); b.ReadXml(r); }
            Assert.Equal(a.ToArray(), b.ToArray());
        }
    }
}
