using System;
using System.Runtime.InteropServices;
using braderio;
using Xunit;

namespace FVIL.Tests
{
    using Math = System.Math;

    public unsafe class BraderioTests
    {
        const int UC8 = (int)f_imgtype.F_IMG_UC8;
        const int FLOAT = (int)f_imgtype.F_IMG_FLOAT;

        static double Get(FHANDLE h, int ch, int x, int y) => api.GetSample(api.Img(h), ch, x, y, 0);
        static void Set(FHANDLE h, int ch, int x, int y, double v) => api.SetSample(api.Img(h), ch, x, y, 0, v);

        [Fact]
        public void RootImageReportsItsGeometry()
        {
            FHANDLE h = api.fnFIE_img_root_alloc((int)f_imgtype.F_IMG_US16, 2, 5, 3);
            Assert.Equal((int)f_objtag.F_OBJID_IMG_ROOT, api.fnFIE_get_objtype(h));
            Assert.Equal(5, api.fnFIE_img_get_width(h));
            Assert.Equal(3, api.fnFIE_img_get_height(h));
            Assert.Equal(2, api.fnFIE_img_get_channels(h));
            Assert.Equal((int)f_imgtype.F_IMG_US16, api.fnFIE_img_get_type(h));
            // Step counts 2-byte samples, so the 12-byte row is 6 US16 samples.
            Assert.Equal(6, (int)api.fnFIE_img_get_step(h));   // 10 bytes rounded up to 12
            Assert.Equal(0, api.fnFIE_free_object(h));
            // After the free, the same handle is reported as an invalid object.
            Assert.Equal((int)f_err.F_ERR_INVALID_OBJECT, api.fnFIE_get_objtype(h));
        }

        [Fact]
        public void SingleChannelChildWritesIntoRoot()
        {
            FHANDLE root = api.fnFIE_img_root_alloc(UC8, 3, 8, 6);
            // Channel 2, origin (3, 1), 4 x 4: the child covers x 3..6 and y 1..4. The next
            // asserts probe the far corner, the pixel just outside it and another channel.
            FHANDLE child = api.fnFIE_img_child_alloc_single_ch(root, 2, 3, 1, 4, 4);
            Assert.Equal((int)f_objtag.F_OBJID_IMG_CHILD, api.fnFIE_get_objtype(child));
            Assert.Equal(1, api.fnFIE_img_get_channels(child));
            Assert.Equal(0, api.fnFIE_img_clear(child, 300));   // saturates to 255
            Assert.Equal(255, Get(root, 2, 3, 1));
            Assert.Equal(255, Get(root, 2, 6, 4));
            Assert.Equal(0, Get(root, 2, 7, 4));
            Assert.Equal(0, Get(root, 1, 3, 1));
            // Channel 3 does not exist in a three-channel root, so no child is made.
            Assert.Equal(IntPtr.Zero, (IntPtr)api.fnFIE_img_child_alloc_single_ch(root, 3, 0, 0, 1, 1));
            api.fnFIE_free_object(child);
            api.fnFIE_free_object(root);
        }

        [Fact]
        public void BinaryChildStartsAtTheRightBit()
        {
            FHANDLE root = api.fnFIE_img_root_alloc((int)f_imgtype.F_IMG_BIN, 1, 70, 2);
            FHANDLE child = api.fnFIE_img_child_alloc(root, 35, 1, 2, 1);
            IntPtr adrs = IntPtr.Zero;
            int bit = 0;
            Assert.Equal(0, api.fnFIE_img_get_ch_binadrs(child, 0, ref adrs, ref bit));
            // Pixel 35 is bit 3 of the row's second 32-bit word (35 = 32 + 3).
            Assert.Equal(3, bit);
            api.fnFIE_img_clear(child, 1);
            api.fnFIE_img_get_ch_binadrs(root, 0, ref adrs, ref bit);
            // For binary images the step counts 32-bit words, so adding it to a uint pointer
            // reaches row 1.
            uint* row1 = (uint*)adrs + (int)api.fnFIE_img_get_step(root);
            Assert.Equal(0x18000000u, row1[1]);   // pixels 35 and 36 (most significant bit first)
            api.fnFIE_free_object(child);
            api.fnFIE_free_object(root);
        }

        [Fact]
        public void ImportedRootWorksOnCallerBuffer()
        {
            IntPtr buf = Marshal.AllocHGlobal(16);
            // A step of 4 bytes over 4 rows fills exactly the 16 bytes allocated, so byte 15 is
            // pixel (3, 3).
            FHANDLE h = api.fnFIE_img_root_import_alloc(new[] { buf }, 1, UC8, new IntPtr(4), 4, 4);
            api.fnFIE_img_clear(h, 9);
            Assert.Equal(9, Marshal.ReadByte(buf, 15));
            // The handle is freed before the buffer, which stays the caller's to release.
            Assert.Equal(0, api.fnFIE_free_object(h));
            Marshal.FreeHGlobal(buf);
        }

        [Fact]
        public void CopyAndCopyExConvertTypes()
        {
            FHANDLE f = api.fnFIE_img_root_alloc(FLOAT, 1, 3, 1);
            FHANDLE u = api.fnFIE_img_root_alloc(UC8, 1, 3, 1);
            FHANDLE u2 = api.fnFIE_img_root_alloc(UC8, 1, 3, 1);
            Set(f, 0, 0, 0, -1); Set(f, 0, 1, 0, 0.5); Set(f, 0, 2, 0, 3);
            // Here mode 0 gives (v + 1) * 127.5. So 0.5 becomes 191.25, stored as 191; 3 becomes
            // 510, saturated to 255; -1 becomes 0.
            Assert.Equal(0, api.fnFIE_img_copy_ex(f, u, 0, -1, 127.5));
            Assert.Equal(new double[] { 0, 191, 255 }, new[] { Get(u, 0, 0, 0), Get(u, 0, 1, 0), Get(u, 0, 2, 0) });
            // Mode 1 spreads the source range -1..3 over 0..255, so 0.5 becomes 1.5 / 4 * 255 =
            // 95.625, stored as 96.
            Assert.Equal(0, api.fnFIE_img_copy_ex(f, u, 1, 0, 0));
            Assert.Equal(new double[] { 0, 96, 255 }, new[] { Get(u, 0, 0, 0), Get(u, 0, 1, 0), Get(u, 0, 2, 0) });
            Assert.Equal(0, api.fnFIE_img_copy(u, u2));
            Assert.Equal(96, Get(u2, 0, 1, 0));
            // Plain copy needs matching types, so UC8 into FLOAT is refused; conversion goes
            // through copy_ex.
            Assert.Equal((int)f_err.F_ERR_INVALID_IMAGE, api.fnFIE_img_copy(u, f));
            api.fnFIE_free_object(f); api.fnFIE_free_object(u); api.fnFIE_free_object(u2);
        }

        [Fact]
        public void MaxConstRaisesDarkPixels()
        {
            FHANDLE s = api.fnFIE_img_root_alloc(UC8, 1, 2, 1);
            FHANDLE d = api.fnFIE_img_root_alloc(UC8, 1, 2, 1);
            Set(s, 0, 0, 0, 2); Set(s, 0, 1, 0, 40);
            // Each pixel becomes max(pixel, 5): 2 is raised and 40 is kept.
            Assert.Equal(0, api.fnFIE_img_max_const(s, 5, d));
            Assert.Equal(5, Get(d, 0, 0, 0));
            Assert.Equal(40, Get(d, 0, 1, 0));
            api.fnFIE_free_object(s); api.fnFIE_free_object(d);
        }

        [Fact]
        public void FilterKernelAllocatesAndDisposes()
        {
            F_FILTER_KERNEL_T_PTR k = F_FILTER_KERNEL_T_PTR.alloc(3, 5);
            // p is row-major with five columns, so k[1, 2] is element 1 * 5 + 2 = 7, and anchor_x
            // 2 is the middle column.
            k[1, 2] = 7;
            Assert.Equal(7, ((double*)((F_FILTER_KERNEL_T*)(IntPtr)k)->p)[7]);
            Assert.Equal(2, ((F_FILTER_KERNEL_T*)(IntPtr)k)->anchor_x);
            k.Dispose();
            Assert.True(k == IntPtr.Zero);
        }

        /// <summary>Four UC8 images of a hemisphere (radius 12, albedo 200) lit from a ring, stacked as Form1 does.</summary>
        static FHANDLE Hemisphere(DOUBLE_PTR slant, DOUBLE_PTR tilt, int n)
        {
            FHANDLE multi = api.fnFIE_img_root_alloc(UC8, n, 32, 32);
            FHANDLE img = api.fnFIE_img_root_alloc(UC8, 1, 32, 32);
            for (int i = 0; i < n; i++)
            {
                // Degrees to radians; the light points along (sin s cos t, sin s sin t, cos s).
                double s = slant[i] * Math.PI / 180, t = tilt[i] * Math.PI / 180;
                for (int y = 0; y < 32; y++)
                    for (int x = 0; x < 32; x++)
                    {
                        // Coordinates are in sphere radii about (16, 16); r2 >= 1 lies off the
                        // disc.
                        double nx = (x - 16) / 12.0, ny = (y - 16) / 12.0, r2 = nx * nx + ny * ny;
                        // Lambert shading with albedo 200, clamped at 0 where the surface faces
                        // away from the light.
                        double v = r2 < 1 ? 200 * Math.Max(0, Math.Sin(s) * (Math.Cos(t) * nx + Math.Sin(t) * ny) + Math.Cos(s) * Math.Sqrt(1 - r2)) : 0;
                        Set(img, 0, x, y, v);
                    }
                FHANDLE ch = api.fnFIE_img_child_alloc_single_ch(multi, i, 0, 0, 32, 32);
                // Copies the view into channel i through a one-channel child, raising every pixel
                // below 5 to 5.
                Assert.Equal(0, api.fnFIE_img_max_const(img, 5, ch));
                api.fnFIE_free_object(ch);
            }
            api.fnFIE_free_object(img);
            return multi;
        }

        [Fact]
        public void WoodhamRecoversHemisphereNormalsAndAlbedo()
        {
            const int n = 4;
            DOUBLE_PTR slant = DOUBLE_PTR.alloc(n), tilt = DOUBLE_PTR.alloc(n);
            // The ring has height 2 and radius 1, so every slant is atan(1 / 2), about 26.6
            // degrees.
            Assert.Equal(0, api.fnFIE_ps_woodham_calc_light_ring(2, 1, 170, 0, slant, tilt, n));
            FHANDLE multi = Hemisphere(slant, tilt, n);
            FHANDLE normal = api.fnFIE_img_root_alloc(FLOAT, 3, 32, 32);
            FHANDLE albedo = api.fnFIE_img_root_alloc(FLOAT, 1, 32, 32);
            FHANDLE curv = api.fnFIE_img_root_alloc(FLOAT, 1, 32, 32);
            Assert.Equal(0, api.fnFIE_ps_woodham(multi, slant, tilt, normal, albedo));

            Assert.Equal(200, Get(albedo, 0, 16, 16), 1.0);
            Assert.Equal(200, Get(albedo, 0, 22, 16), 1.0);
            // At (22, 16) the normal is (6 / 12, 0, sqrt(1 - 0.25)) = (0.5, 0, 0.866).
            Assert.Equal(0.5, Get(normal, 0, 22, 16), 0.01);
            Assert.Equal(0.0, Get(normal, 1, 22, 16), 0.01);
            Assert.Equal(Math.Sqrt(0.75), Get(normal, 2, 22, 16), 0.01);
            // (16, 10) lies 6 pixels above the centre, so ny = -6 / 12 = -0.5.
            Assert.Equal(-0.5, Get(normal, 1, 16, 10), 0.01);

            // Divergence of the normals on a sphere of radius 12 is 2/12.
            Assert.Equal(0, api.fnFIE_ps_curvature(normal, curv, 0.1, f_curvature_type.CALC_SCHEIMPFLUG));
            Assert.Equal(2 / 12.0, Get(curv, 0, 18, 15), 0.02);

            FHANDLE two = api.fnFIE_img_root_alloc(UC8, 2, 32, 32);
            // Two channels against four light directions are refused with INVALID_PARAM.
            Assert.Equal((int)f_err.F_ERR_INVALID_PARAM, api.fnFIE_ps_woodham(two, slant, tilt, normal, albedo));
            foreach (FHANDLE h in new[] { multi, normal, albedo, curv, two }) api.fnFIE_free_object(h);
            slant.Dispose(); tilt.Dispose();
        }

        [Fact]
        public void RingAndPositionLightsAgree()
        {
            const int n = 5;
            DOUBLE_PTR s1 = DOUBLE_PTR.alloc(n), t1 = DOUBLE_PTR.alloc(n), s2 = DOUBLE_PTR.alloc(n), t2 = DOUBLE_PTR.alloc(n);
            // Height 2, radius 1.5, first tilt 170. With 1 as the fourth argument, tilts fall by
            // 360 / 5 = 72 per light, as the positions below are built.
            Assert.Equal(0, api.fnFIE_ps_woodham_calc_light_ring(2, 1.5, 170, 1, s1, t1, n));
            // target is left at its default, so every light aims at the origin.
            DPNT3_T[] pos = new DPNT3_T[n], target = new DPNT3_T[n];
            for (int i = 0; i < n; i++)
            {
                double q = (170 - i * 360.0 / n) * Math.PI / 180;
                pos[i].x = 1.5 * Math.Cos(q); pos[i].y = 1.5 * Math.Sin(q); pos[i].z = 2;
            }
            Assert.Equal(0, api.fnFIE_ps_woodham_calc_light_from_pos(pos, target, s2, t2, n));
            for (int i = 0; i < n; i++)
            {
                Assert.Equal(s1[i], s2[i], 9);
                Assert.Equal(t1[i], t2[i], 9);
            }
            // Slant is the angle from the vertical: atan(1.5 / 2) is about 36.87 degrees.
            Assert.Equal(Math.Atan(1.5 / 2) * 180 / Math.PI, s1[0], 9);
            // The second light sits at tilt 170 - 72 = 98.
            Assert.Equal(170 - 72, t1[1], 9);
        }
    }
}
