/*
 * Drives the main window Form1 as a user would, reaching its private controls, fields and click
 * handlers by reflection. The tests check the view's dark blue background. They also check that a
 * loaded PNG appears pixel for pixel when the view is painted into a bitmap of the image's size.
 * Finally, the ring-light calculation must recover the normals and albedo of a synthetic
 * hemisphere lit from the directions the library computes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using _ring_woodham;
using braderio;
using FVIL.Data;
using FVIL.Forms;
using Xunit;

namespace FVIL.Tests
{
    /// <summary>The program's jobs, run through Form1 as the user starts it.</summary>
    public class ProgramTests
    {
        static T Field<T>(Form1 form, string name)
        {
            // A name with no matching non-public instance field makes GetField return null, and
            // GetValue then throws NullReferenceException.
            return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        static void Call(Form1 form, string handler)
        {
            // Invokes a non-public handler the way a click would, with a null sender and
            // EventArgs.Empty.
            typeof(Form1).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        static Bitmap PaintView(CFviImageView view, int w, int h)
        {
            var bmp = new Bitmap(w, h);
            // DisplayRect is set to the bitmap's size before Draw, so the view renders into
            // exactly that area.
            view.Display.DisplayRect = new Rectangle(0, 0, w, h);
            using (var g = Graphics.FromImage(bmp))
                view.Display.Draw(g);
            return bmp;
        }

        [Fact]
        public void MainWindowOpensWithTheDarkBlueView()
        {
            using (var form = new Form1())
            {
                form.Show();
                Application.DoEvents();
                var view = Field<CFviImageView>(form, "cFviImageView1");
                Assert.Equal(FVIL.GDI.BrushStyle.Solid, view.Display.Background.Style);
                // Colours are compared through ToArgb because Color equality also compares whether
                // a colour is named, not only its channels.
                Assert.Equal(Color.FromArgb(0, 0, 100).ToArgb(), view.Display.Background.Color.ToArgb());
                form.Close();
            }
        }

        [Fact]
        public void LoadedImageIsShownInTheView()
        {
            string path = Path.Combine(Path.GetTempPath(), "ring_woodham_load.png");
            using (var bmp = new Bitmap(16, 8))
            {
                for (int y = 0; y < 8; y++)
                    for (int x = 0; x < 16; x++)
                        bmp.SetPixel(x, y, x == 5 ? Color.FromArgb(240, 240, 240) : Color.FromArgb(30, 30, 30));
                bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            using (var form = new Form1())
            {
                // The load handler's path, without its file dialog.
                var image = new CFviImage();
                FVIL.File.Function.LoadImageFile(path, image, FVIL.PixelMode.UCHAR);
                var view = Field<CFviImageView>(form, "cFviImageView1");
                view.Image = image;
                // Painting at the image's own 16×8 size keeps pixels one to one, so column 5 reads
                // 240 and column 9 reads 30.
                using (var shown = PaintView(view, 16, 8))
                {
                    Assert.Equal(240, shown.GetPixel(5, 4).R);
                    Assert.Equal(30, shown.GetPixel(9, 4).R);
                }
            }
            System.IO.File.Delete(path);
        }

        [Fact]
        public void CalculationGivesHemisphereNormalsAndAlbedo()
        {
            const int n = 4, size = 32;
            using (var form = new Form1())
            {
                // Four gray images of a hemisphere (radius 12) under the form's default ring lights.
                DOUBLE_PTR slant = DOUBLE_PTR.alloc(n), tilt = DOUBLE_PTR.alloc(n);
                // The library fills slant and tilt for n lights and must return 0. The angles are
                // in degrees and are converted to radians below.
                Assert.Equal(0, api.fnFIE_ps_woodham_calc_light_ring(2, 1, 170, 0, slant, tilt, n));
                var images = Field<List<CFviImage>>(form, "m_images");
                for (int i = 0; i < n; i++)
                {
                    double s = slant[i] * System.Math.PI / 180, t = tilt[i] * System.Math.PI / 180;
                    var image = new CFviImage(size, size, ImageType.UC8, 1);
                    for (int y = 0; y < size; y++)
                        for (int x = 0; x < size; x++)
                        {
                            double nx = (x - 16) / 12.0, ny = (y - 16) / 12.0, r2 = nx * nx + ny * ny;
                            // Lambertian shading with albedo 200: inside the disc the normal is
                            // (nx, ny, √(1 − r²)) and the light is (sin s·cos t, sin s·sin t, cos
                            // s). Negative dot products clamp to 0, and pixels outside the disc
                            // are 0.
                            double v = r2 < 1 ? 200 * System.Math.Max(0, System.Math.Sin(s) * (System.Math.Cos(t) * nx + System.Math.Sin(t) * ny) + System.Math.Cos(s) * System.Math.Sqrt(1 - r2)) : 0;
                            image.SetPixelI32(0, x, y, (int)System.Math.Round(v));
                        }
                    // The images go straight into the form's private m_images list, and the
                    // light-count box is set to match before the handler runs.
                    images.Add(image);
                }
                Field<NumericUpDown>(form, "numericUpDownLightNum").Value = n;

                Call(form, "buttonCalcRingLight_Click");

                var normal = Field<CFviImage>(form, "m_dst_normal");
                var albedo = Field<CFviImage>(form, "m_dst_albedo");
                // Worked: at (22,16), nx = 6/12 = 0.5 and ny = 0, so the normal's x is 0.5, its y
                // is 0 and the albedo is 200. At (16,10), ny = −6/12 = −0.5.
                Assert.Equal(200, albedo.GetPixelD64(0, 22, 16), 1.5);
                Assert.Equal(0.5, normal.GetPixelD64(0, 22, 16), 0.02);
                Assert.Equal(0.0, normal.GetPixelD64(1, 22, 16), 0.02);
                Assert.Equal(-0.5, normal.GetPixelD64(1, 16, 10), 0.02);
                Assert.Equal(3, Field<ComboBox>(form, "comboBoxShowImg").Items.Count);
                slant.Dispose(); tilt.Dispose();
            }
        }
    }
}
