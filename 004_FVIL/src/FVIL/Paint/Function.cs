using System.Collections;
using System.Collections.Generic;

using FVIL.Data;
using FVIL.Hough;
using FVIL.Edge;
using FVIL.FPM2;

namespace FVIL.Paint
{
    /// <summary>
    /// Provides method that is often used for drawing an image.
    /// </summary>
    public abstract partial class Function
    {
        /// <summary>
        /// Draws a curve passing a series of points on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw a curve.</param>
        /// <param name="polyline">A CFviPolyline object storing the points through which a curve passes.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <param name="curve_mode">Curvature of curves (1-7).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static unsafe void DrawCurve(CFviImage image, CFviPolyline polyline, double density, CurveMode curve_mode)
        {
            // Null arguments are rejected here with code 11 before any pointer is taken, because
            // the native call below dereferences both objects directly.
            if (image == null) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Paint::Function::DrawCurve", "image is null");
            if (polyline == null) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Paint::Function::DrawCurve", "polyline is null");

            // The native drawing routine receives the raw unmanaged polyline behind polyline.Body
            // and the curve mode as its integer value, so the CurveMode members must stay in step
            // with the native numbering.
            var rt = FviCLmaster.FviFvColor_DrawCurve_CFvImage_CFvPolyline_double_int(image._fvcl(), (FVCL.Data.CFvPolyline*)polyline.Body.ToPointer(), density, (int)curve_mode);
            // Any nonzero return is a native error code and is passed on unchanged, so callers see
            // the same code the native layer reported.
            if (rt != 0) throw new CFviException(rt, "FVIL::Paint::Function::DrawCurve");
        }

        /// <summary>
        /// Draws a polygon on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw a polygon.</param>
        /// <param name="polyline">A CFviPolyline object storing vertices of a polygon.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <param name="fill_mode">The way of filling the inside of a polygon.</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion or the number of polygon vertices is less than 3.</exception>
        public static unsafe void DrawPolygon(CFviImage image, CFviPolyline polyline, double density, FillMode fill_mode)
        {
            // As in DrawCurve, null is checked first because the native call takes raw pointers
            // from both arguments.
            if (image == null) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Paint::Function::DrawPolygon", "image is null");
            // The message says "points" although the parameter is named polyline; callers that
            // match on the message text rely on this wording.
            if (polyline == null) throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Paint::Function::DrawPolygon", "points is null");

            // Vertex count and density are not checked here; the native routine returns an error
            // code for them, which is rethrown on the next line.
            var rt = FviCLmaster.FviFvColor_DrawPolygon_CFvImage_CFvPolyline_double_int(image._fvcl(), (FVCL.Data.CFvPolyline*)polyline.Body.ToPointer(), density, (int)fill_mode);
            if (rt != 0) throw new CFviException(rt, "FVIL::Paint::Function::DrawPolygon");
        }

        /// <summary>
        /// Draws the edge points of a circle Hough transform on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw the edge points.</param>
        /// <param name="src">A CFviCircleHoughSobelEdge object storing edge points.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, CFviCircleHoughSobelEdge src, double density)
        {
            // The single density is expanded into a list of 16 equal entries so that the
            // list-based overload can be reused; for example, 0.5 becomes sixteen values of 0.5.
            var lst = new List<double>();
            uint i;
            // The count of 16 fixes the number of density entries handed on; changing it changes
            // what the list-based overload receives.
            for (i = 0; i < 16; i++) lst.Add(density);
            // The cast to IEnumerable<double> selects the list-based overload instead of calling
            // this double overload again, which would recurse forever.
            DrawPoints(image, src, lst);
        }

        /// <summary>
        /// Draws the edge points of a circle Hough transform on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw the edge points.</param>
        /// <param name="src">A CFviCircleHoughCorrelationEdge object storing edge points.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, CFviCircleHoughCorrelationEdge src, double density)
        {
            // Same expansion as the other single-density overloads: one value repeated 16 times.
            var lst = new List<double>();
            uint i;
            for (i = 0; i < 16; i++) lst.Add(density);
            DrawPoints(image, src, lst);
        }

        /// <summary>
        /// Draws the edge points of a line Hough transform on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw the edge points.</param>
        /// <param name="src">A CFviLineHoughSobelEdge object storing edge points.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, CFviLineHoughSobelEdge src, double density)
        {
            // Same expansion as the other single-density overloads: one value repeated 16 times.
            var lst = new List<double>();
            uint i;
            for (i = 0; i < 16; i++) lst.Add(density);
            DrawPoints(image, src, lst);
        }

        /// <summary>
        /// Draws the edge points of a line Hough transform on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw the edge points.</param>
        /// <param name="src">A CFviLineHoughCorrelationEdge object storing edge points.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, CFviLineHoughCorrelationEdge src, double density)
        {
            // Same expansion as the other single-density overloads: one value repeated 16 times.
            var lst = new List<double>();
            uint i;
            for (i = 0; i < 16; i++) lst.Add(density);
            DrawPoints(image, src, lst);
        }

        /// <summary>
        /// Draws the feature points of a template on the template image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw the feature points (the template image).</param>
        /// <param name="src">A CFviFPM2Template object storing feature points.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, CFviFPM2Template src, double density)
        {
            // Same expansion as the other single-density overloads: one value repeated 16 times.
            var lst = new List<double>();
            uint i;
            for (i = 0; i < 16; i++) lst.Add(density);
            DrawPoints(image, src, lst);
        }

        /// <summary>
        /// Draws all feature points written to CFviFPM2Feature on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw a feature point.</param>
        /// <param name="src">A CFviFPM2Feature object storing feature points.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, CFviFPM2Feature src, double density)
        {
            // Same expansion as the other single-density overloads: one value repeated 16 times.
            var lst = new List<double>();
            uint i;
            for (i = 0; i < 16; i++) lst.Add(density);
            DrawPoints(image, src, lst);
        }

        /// <summary>
        /// Draws an edge starting point detection result on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw an edge starting point detection result.</param>
        /// <param name="src">A CFviEdgeResultI32 object storing an edge starting point detection result.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, CFviEdgeResultI32 src, double density)
        {
            // Same expansion as the other single-density overloads: one value repeated 16 times.
            var lst = new List<double>();
            uint i;
            for (i = 0; i < 16; i++) lst.Add(density);
            DrawPoints(image, src, lst);
        }

        /// <summary>
        /// Draws an edge starting point detection result on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw an edge starting point detection result.</param>
        /// <param name="src">A CFviEdgeResultD64 object storing an edge starting point detection result.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, CFviEdgeResultD64 src, double density)
        {
            // Same expansion as the other single-density overloads: one value repeated 16 times.
            var lst = new List<double>();
            uint i;
            for (i = 0; i < 16; i++) lst.Add(density);
            DrawPoints(image, src, lst);
        }

        /// <summary>
        /// Draws an edge starting point detection result on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw an edge starting point detection result.</param>
        /// <param name="src">A CFviEdgeResult object storing an edge starting point detection result.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, CFviEdgeResult src, double density)
        {
            // Same expansion as the other single-density overloads: one value repeated 16 times.
            var lst = new List<double>();
            uint i;
            for (i = 0; i < 16; i++) lst.Add(density);
            DrawPoints(image, src, lst);
        }

        /// <summary>
        /// Draws an edge starting point detection result on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw an edge starting point detection result.</param>
        /// <param name="src">A CFviEdgeData collection storing an edge starting point detection result.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, IEnumerable<CFviEdgeData> src, double density)
        {
            // Same expansion as the other single-density overloads: one value repeated 16 times.
            var lst = new List<double>();
            uint i;
            for (i = 0; i < 16; i++) lst.Add(density);
            // Without the cast, src and the list would bind back to this method's own signature,
            // so the explicit IEnumerable<double> is required.
            DrawPoints(image, src, lst);
        }

        /// <summary>
        /// Draws the points registered in the CFviPoint array on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw the point.</param>
        /// <param name="src">A CFviPoint array.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, IEnumerable<CFviPoint> src, double density)
        {
            // Same expansion as the other single-density overloads: one value repeated 16 times.
            var lst = new List<double>();
            uint i;
            for (i = 0; i < 16; i++) lst.Add(density);
            DrawPoints(image, src, lst);
        }

        /// <summary>
        /// Draws all PNT_T points saved in PNT_T_ARRAY on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw a points.</param>
        /// <param name="src">A PNT_T_ARRAY object storing points.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, PNT_T_ARRAY src, double density)
        {
            // Same expansion as the other single-density overloads: one value repeated 16 times.
            var lst = new List<double>();
            uint i;
            for (i = 0; i < 16; i++) lst.Add(density);
            DrawPoints(image, src, lst);
        }

        /// <summary>
        /// Draws all points saved in DPNT_T_ARRAY on an image.
        /// </summary>
        /// <param name="image">A CFviImage object on which you want to draw a points.</param>
        /// <param name="src">A DPNT_T_ARRAY object storing points.</param>
        /// <param name="density">Density of drawing (0-1).</param>
        /// <exception cref="CFviException">An illegal value was passed to congestion.</exception>
        public static void DrawPoints(CFviImage image, DPNT_T_ARRAY src, double density)
        {
            // Same expansion as the other single-density overloads: one value repeated 16 times.
            var lst = new List<double>();
            uint i;
            for (i = 0; i < 16; i++) lst.Add(density);
            DrawPoints(image, src, lst);
        }
    }
}
