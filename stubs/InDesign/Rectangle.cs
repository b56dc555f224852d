// Stand-in for Adobe InDesign, which can't be had here: frames that hold a placed PDF page, read
// with PDFsharp. Bounds are [top, left, bottom, right] in millimetres.
using System;
using System.Globalization;
using System.Linq;
using InDesign;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace InDesignStub
{
    public class Rectangles : InDesign.Rectangles
    {
        private readonly Page _page;

        public Rectangles(Page page)
        {
            _page = page;
        }

        public InDesign.Rectangle Add(object Layer, idLocationOptions At, object Reference, object WithProperties)
        {
            var frame = new Rectangle(_page);
            _page.Frames.Add(frame);
            return frame;
        }
    }

    public class Rectangle : InDesign.Rectangle
    {
        private readonly Page _page;
        private double[] _bounds = { 0, 0, 0, 0 };
        private Graphic _graphic;

        public Rectangle(Page page)
        {
            _page = page;
        }

        public object AppliedObjectStyle { get; set; }

        /// <summary>
        /// Setting the bounds changes the frame alone, not the graphic that it holds.
        /// </summary>
        public dynamic GeometricBounds
        {
            get { return _bounds.ToArray(); }
            set { _bounds = Units.ReadAll(value); }
        }

        /// <summary>
        /// Places page PDFPlacePreferences.PageNumber of the PDF, cut to the box that PDFCrop names,
        /// at the frame's top-left, and returns the placed graphic at [1].
        /// </summary>
        public object Place(object FileName, bool ShowingOptions, object WithProperties)
        {
            var preferences = _page.Document.Application.PDFPlacePreferences;
            using (var pdf = PdfReader.Open((string)FileName, PdfDocumentOpenMode.Import))
            {
                PdfPage pdfPage = pdf.Pages[preferences.PageNumber - 1];
                PdfRectangle box;
                switch (preferences.PDFCrop)
                {
                    case idPDFCrop.idCropTrim: box = pdfPage.EffectiveTrimBoxReadOnly; break;
                    case idPDFCrop.idCropBleed: box = pdfPage.EffectiveBleedBoxReadOnly; break;
                    case idPDFCrop.idCropArt: box = pdfPage.EffectiveArtBoxReadOnly; break;
                    case idPDFCrop.idCropMedia: box = pdfPage.MediaBox; break;
                    default: box = pdfPage.EffectiveCropBoxReadOnly; break;
                }
                _graphic = new Graphic(string.Format("page {0} ({1}) of {2}", preferences.PageNumber, preferences.PDFCrop, FileName),
                    new[] { _bounds[0], _bounds[1], _bounds[0] + Units.FromPoints(box.Height), _bounds[1] + Units.FromPoints(box.Width) });
            }
            return new PlacedItems(_graphic);
        }

        /// <summary>
        /// Moves the frame and its graphic: its top-left to To [x, y], or by By [x, y].
        /// </summary>
        public void Move(object To, object By)
        {
            var to = To is Array ? Units.ReadAll(To) : null;
            var by = to == null ? Units.ReadAll(By) : new[] { to[0] - _bounds[1], to[1] - _bounds[0] };
            _bounds = Units.Shift(_bounds, by[0], by[1]);
            if (_graphic != null)
                _graphic.Bounds = Units.Shift(_graphic.Bounds, by[0], by[1]);
        }

        /// <summary>
        /// idCenterContent centres the graphic in the frame; idProportionally scales it to fit the
        /// frame, keeping its proportions, from the frame's top-left.
        /// </summary>
        public void Fit(idFitOptions Given)
        {
            double[] graphic = _graphic.Bounds;
            double width = graphic[3] - graphic[1], height = graphic[2] - graphic[0];
            switch (Given)
            {
                case idFitOptions.idCenterContent:
                    _graphic.Bounds = Units.Shift(graphic, (_bounds[1] + _bounds[3] - graphic[1] - graphic[3]) / 2, (_bounds[0] + _bounds[2] - graphic[0] - graphic[2]) / 2);
                    break;
                case idFitOptions.idProportionally:
                    double scale = Math.Min((_bounds[3] - _bounds[1]) / width, (_bounds[2] - _bounds[0]) / height);
                    _graphic.Bounds = new[] { _bounds[0], _bounds[1], _bounds[0] + height * scale, _bounds[1] + width * scale };
                    break;
                default:
                    throw new NotSupportedException(string.Format("The stand-in does not fit with {0}", Given));
            }
        }

        public override string ToString()
        {
            return Units.Write(_bounds) + (_graphic == null ? "" : " holds " + _graphic);
        }
    }

    /// <summary>
    /// A placed PDF page; setting its bounds scales it.
    /// </summary>
    public class Graphic
    {
        private readonly string _source;
        internal double[] Bounds;

        public Graphic(string source, double[] bounds)
        {
            _source = source;
            Bounds = bounds;
        }

        public dynamic GeometricBounds
        {
            get { return Bounds.ToArray(); }
            set { Bounds = Units.ReadAll(value); }
        }

        public override string ToString()
        {
            return _source + " at " + Units.Write(Bounds);
        }
    }

    /// <summary>
    /// The items that Place returns, indexed from 1 as the application's array is.
    /// </summary>
    public class PlacedItems
    {
        private readonly Graphic[] _items;

        public PlacedItems(params Graphic[] items)
        {
            _items = items;
        }

        public Graphic this[int index] => _items[index - 1];
    }

    /// <summary>
    /// Measurements come as numbers or as strings such as "148.5", in millimetres.
    /// </summary>
    internal static class Units
    {
        public static double Read(object value) => Convert.ToDouble(value, CultureInfo.InvariantCulture);

        public static double[] ReadAll(object values) => ((Array)values).Cast<object>().Select(Read).ToArray();

        public static double FromPoints(double points) => Math.Round(points * 25.4 / 72, 4);

        public static double[] Shift(double[] bounds, double x, double y) => new[] { bounds[0] + y, bounds[1] + x, bounds[2] + y, bounds[3] + x };

        public static string Write(double value) => value.ToString("0.###", CultureInfo.InvariantCulture);

        public static string Write(double[] bounds) => "[" + string.Join(", ", bounds.Select(Write)) + "]";
    }
}
