using PdfNormalizer;
using Xunit;

namespace PdfNormalizer.Tests
{
    public class Pdf2PdfTests
    {
        [Fact]
        public void ExportToPdfWithoutDocumentReturnsFalse()
        {
            using (var pdf2Pdf = new Pdf2Pdf())
                Assert.False(pdf2Pdf.ExportToPdf(null, "out.pdf"));
        }

        [Fact]
        public void ExportToJpgWithoutDocumentReturnsFalse()
        {
            using (var pdf2Pdf = new Pdf2Pdf())
                Assert.False(pdf2Pdf.ExportToJpg(null, "out.jpg"));
        }
    }
}
