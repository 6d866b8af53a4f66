/*
 * Loads grayscale images into a list, stacks them into one multi-channel image, and computes
 * surface normals, albedo and curvature from them using light vectors for evenly spaced lights on
 * a ring. The load button must run first, because the calculate button reads the first loaded
 * image for size and type and takes the light count from the read-only counter that loading sets.
 * The results are kept in fields, so the combo box and list box handlers can switch the view
 * between the source images and the outputs without recomputing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using FVIL;
using FVIL.File;
using braderio;

namespace _ring_woodham
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Source images in the order the dialog returned them; each index matches the same index
        /// in listBox1.
        /// </summary>
        List<FVIL.Data.CFviImage> m_images = new List<FVIL.Data.CFviImage>();
        /// <summary>
        /// Passed to StoreToMultiImage as the constant for fnFIE_img_max_const; a value of 0 would
        /// make it copy the pixels unchanged instead.
        /// </summary>
        int blackShiftLevel = 5;

        /// <summary>
        /// Float results of the last calculation: three channels for normals, one each for albedo
        /// and curvature.
        /// </summary>
        FVIL.Data.CFviImage m_dst_normal;
        FVIL.Data.CFviImage m_dst_albedo;
        FVIL.Data.CFviImage m_dst_curvature;
        /// <summary>
        /// 8-bit copies made for display; the combo box shows these in place of the float normal
        /// and curvature images.
        /// </summary>
        FVIL.Data.CFviImage dst_normal_uc8;
        FVIL.Data.CFviImage dst_curvature_uc8;

        public Form1()
        {
            InitializeComponent();

            // Both libraries are set up here, before any image is loaded or processed.
            _SetUp.InitVisionLibrary();
            api.fnFIE_setup();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            cFviImageView1.Display.Background.Style = FVIL.GDI.BrushStyle.Solid;
            cFviImageView1.Display.Background.Color = System.Drawing.Color.FromArgb(0, 0, 100);
        }


        private void buttonCalcRingLight_Click(object sender, EventArgs e)
        {
            try
            {
                comboBoxShowImg.Items.Clear();

                // The light count comes from the counter that buttonLoadImg_Click sets to the
                // number of loaded images.
                int lightNum = (int)numericUpDownLightNum.Value;
                double ringRadius = (double)numericUpDownRingRadius.Value;
                double ringHeight = (double)numericUpDownRingHeight.Value;
                double initAngleDeg = (double)numericUpDownInitAngle.Value;
                int dir = (radioButtonClockwise.Checked) ? 0 : 1;

                int status = 0;

                // m_images must not be empty; otherwise indexing throws, and the general catch
                // below shows the message.
                int width = m_images[0].ImageSize.HorzSize;
                int height = m_images[0].ImageSize.VertSize;
                FVIL.ImageType imageType = m_images[0].ImageType;
                int channel = m_images[0].Channel;

                // The stacked image is only needed as input to fnFIE_ps_woodham, so the using
                // block disposes it once the results exist.
                using (var image1 = StoreToMultiImage(m_images, lightNum, blackShiftLevel))
                {
                    //出力法線画像と出力アルベド画像
                    m_dst_normal = new FVIL.Data.CFviImage(width, height, FVIL.ImageType.FLOAT, 3);
                    m_dst_albedo = new FVIL.Data.CFviImage(width, height, FVIL.ImageType.FLOAT, 1);
                    m_dst_curvature = new FVIL.Data.CFviImage(width, height, FVIL.ImageType.FLOAT, 1);

                    //光源ベクトル
                    var light_table_x = DOUBLE_PTR.alloc(lightNum);
                    var light_table_y = DOUBLE_PTR.alloc(lightNum);

                    //リングライトが作る各光源の位置
                    DPNT3_T[] Light_Position_i = new DPNT3_T[lightNum];
                    //リングライトが作る各光源の法線方向ベクトル
                    DPNT3_T[] DirectionVector_i = new DPNT3_T[lightNum];

                    // Lights sit at equal angular steps from the start angle, added for clockwise
                    // and subtracted otherwise. For example, with 4 lights, a 170 degree start and
                    // clockwise order, the angles are 170, 260, 350 and 440.
                    foreach (int i in Enumerable.Range(0, lightNum))
                    {
                        FVIL.Data.CFviAngle angle;
                        if (dir == 0) angle = new FVIL.Data.CFviAngle(initAngleDeg + i * (360.0 / lightNum));
                        else angle = new FVIL.Data.CFviAngle(initAngleDeg - i * (360.0 / lightNum));

                        // Each light sits on a circle of ringRadius at height ringHeight, so with
                        // radius 1 and an angle of 0 the position is (1, 0, ringHeight).
                        Light_Position_i[i].x = ringRadius * System.Math.Cos(angle.Radian);//x座標
                        Light_Position_i[i].y = ringRadius * System.Math.Sin(angle.Radian);//y座標
                        Light_Position_i[i].z = ringHeight;//z座標
                        // Every direction vector is left at zero; only the positions differ from
                        // one light to the next.
                        DirectionVector_i[i].x = 0;
                        DirectionVector_i[i].y = 0;
                        DirectionVector_i[i].z = 0;
                    }

                    // The check box picks how the light tables are filled: from the ring
                    // parameters alone, or from the per-light positions computed above.
                    if (!checkBox_from_pos.Checked)
                    {
                        //光源ベクトルを得る
                        status = api.fnFIE_ps_woodham_calc_light_ring
                        (ringHeight, ringRadius, initAngleDeg, dir, light_table_x, light_table_y, lightNum);
                        if (status != 0) { throw new FvException(status); };
                    }
                    else
                    {
                        //光源ベクトルを得る
                        status = api.fnFIE_ps_woodham_calc_light_from_pos
                        (Light_Position_i, DirectionVector_i, light_table_x, light_table_y, lightNum);
                        if (status != 0) { throw new FvException(status); };
                    }

                    //Woodhamの画像を得る
                    status = api.fnFIE_ps_woodham(image1.GetFIERoot(), light_table_x, light_table_y, m_dst_normal.GetFIERoot(), m_dst_albedo.GetFIERoot());
                    if (status != 0) { throw new FvException(status); };

                    //全てのviewで使用
                    m_dst_albedo.Depth = m_dst_albedo.CalcDepth();

                    //表示用のdst_normal(uc8ch3)を作成
                    dst_normal_uc8 = new FVIL.Data.CFviImage(width, height, FVIL.ImageType.UC8, 3);
                    // Converts the float normals into the 8-bit display image; this is the image
                    // that combo index 0 shows.
                    status = api.fnFIE_img_copy_ex(m_dst_normal.GetFIERoot(), dst_normal_uc8.GetFIERoot(),
                    0, -1, 255.0 / 2);

                    //荒れ度
                    double curvature_sigma = 1.0 * 0.1;//ガウスフィルタサイズ(数値大->荒れてない)
                    braderio.f_curvature_type type = braderio.f_curvature_type.CALC_SCHEIMPFLUG;//整合型フィルタ曲率算出

                    //荒れ度算出
                    status = api.fnFIE_ps_curvature(m_dst_normal.GetFIERoot(), m_dst_curvature.GetFIERoot(),
                    curvature_sigma, type);
                    if (status != 0) { throw new FvException(status); };
                    //表示用のdst_curvature(uc8ch1)を作成
                    dst_curvature_uc8 = new FVIL.Data.CFviImage(width, height, FVIL.ImageType.UC8, 1);
                    // The curvature is copied into the 8-bit image for display; per the existing
                    // note, without a factor of 1 the colours do not change.
                    status = api.fnFIE_img_copy_ex(m_dst_curvature.GetFIERoot(), dst_curvature_uc8.GetFIERoot(),
                    1, 0, 0);//1倍しないと色変化なし
                    if (status != 0) { throw new FvException(status); };

                    // The order of these items must match the cases in
                    // comboBoxShowImg_SelectedIndexChanged. They are added only after every step
                    // has succeeded, so a failed run leaves the list empty and nothing can be
                    // selected.
                    comboBoxShowImg.Items.Add("出力法線画像");
                    comboBoxShowImg.Items.Add("出力アルベド画像");
                    comboBoxShowImg.Items.Add("曲率画像");

                    // Setting the index raises SelectedIndexChanged, which puts the normal image
                    // on screen.
                    comboBoxShowImg.SelectedIndex = 0;
                    
                }
            }

            catch (FVIL.CFviException ex)
            {
                MessageBox.Show($"ErrorCode={ex.ErrorCode}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void buttonLoadImg_Click(object sender, EventArgs e)
        {
            // The dialog opens only while FileNames is empty. Cancelling returns before the
            // current images or the list are cleared.
            openFileDialog1.FileName = null;
            openFileDialog1.Filter = "Png ファイル (*.png)|*.png";
            openFileDialog1.Filter += "|Bitmap ファイル (*.bmp;*.dib)|*.bmp;*.dib";
            openFileDialog1.Filter += "|Jpeg ファイル (*.jpg;*.jpeg)|*.jpg;*.jpeg";
            openFileDialog1.DefaultExt = "*.png";
            openFileDialog1.Multiselect = true;

            if (openFileDialog1.FileNames.Length == 0 && openFileDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel) return;

            try
            {
                // Both lists are cleared together so their indices stay in step. If a file fails
                // to load, the entries added before it remain.
                listBox1.Items.Clear();
                m_images.Clear();

                foreach (string filePath in openFileDialog1.FileNames)
                {
                    FVIL.Data.CFviImage image = new FVIL.Data.CFviImage();
                    string fileNameExtesion = System.IO.Path.GetFileName(filePath);
                    listBox1.Items.Add(fileNameExtesion);

                    // Each file is loaded in UCHAR pixel mode, which gives the single-channel
                    // input that StoreToMultiImage requires.
                    FVIL.File.Function.LoadImageFile(filePath, image, FVIL.PixelMode.UCHAR);

                    m_images.Add(image);
                }

                // If the count is above the control's Maximum, this assignment throws, and the
                // general catch reports it.
                numericUpDownLightNum.Value = m_images.Count;

                cFviImageView1.Image = m_images[0];
                cFviImageView1.Refresh();
            }
            catch (FVIL.CFviException ex)
            {
                MessageBox.Show($"ErrorCode={ex.ErrorCode}:{ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies the first storeImageNum images, one per channel, into a new image that the caller
        /// must dispose. Only the first image is checked for being single-channel; each later image
        /// must match its width, height and type, or an exception is thrown. If storeImageNum is
        /// larger than the list, ElementAt throws.
        /// </summary>
        internal static FVIL.Data.CFviImage StoreToMultiImage(IEnumerable<FVIL.Data.CFviImage> imageList, int storeImageNum, int blackShiftLevel = 0)
        {
            int status = 0;

            int width = imageList.ElementAt(0).HorzSize;
            int height = imageList.ElementAt(0).VertSize;
            FVIL.ImageType imageType = imageList.ElementAt(0).ImageType;
            int channel = imageList.ElementAt(0).Channel;

            if (channel != 1) { throw new Exception("濃淡画像以外の画像が選択されています"); }

            //多画像（単一チャンネル）
            var multiImage = new FVIL.Data.CFviImage(width, height, imageType, storeImageNum);
            var rootMultiImage = multiImage.GetFIERoot();

            foreach (int imageIndex in Enumerable.Range(0, storeImageNum))
            {
                //多画像の入力
                var image_i = api.fnFIE_img_child_alloc_single_ch(rootMultiImage, imageIndex, 0, 0, width, height);

                //濃淡画像
                var srcImageI = imageList.ElementAt(imageIndex);

                if (width != srcImageI.HorzSize) { throw new Exception("画像リストに異なる幅の画像が含まれています"); }
                if (height != srcImageI.VertSize) { throw new Exception("画像リストに異なる高さの画像が含まれています"); }
                if (imageType != srcImageI.ImageType) { throw new Exception("画像リストに異なる型の画像が含まれています"); }

                if (blackShiftLevel == 0)
                {
                    //多画像（単一チャンネル）に変換
                    status = api.fnFIE_img_copy(srcImageI.GetFIERoot(), image_i);
                    if (status != 0) { throw new FvException(status); };
                }
                else
                {
                    //輝度値変換画像に変換
                    status = api.fnFIE_img_max_const(srcImageI.GetFIERoot(), blackShiftLevel, image_i);
                    if (status != 0) { throw new FvException(status); };
                }
            }

            return multiImage;

        }

        private void CheckBoxAscope_CheckedChanged(object sender, EventArgs e)
        {
            // Turns the display's Ascope overlay on or off to follow the check box, then redraws.
            if (CheckBoxAscope.Checked) cFviImageView1.Display.OverlayAscope.Active = true;
            else cFviImageView1.Display.OverlayAscope.Active = false;
            cFviImageView1.Refresh();
        }

        private void comboBoxShowImg_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1, as after Items.Clear, matches no case, so the image on screen stays
            // as it is.
            switch (comboBoxShowImg.SelectedIndex)
            {
                case 0:
                    cFviImageView1.Image = dst_normal_uc8;
                    break;
                case 1:
                    cFviImageView1.Image = m_dst_albedo;
                    break;
                case 2:
                    cFviImageView1.Image = dst_curvature_uc8;
                    break;
            }

            cFviImageView1.Refresh();

        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The guard skips the lookup after the list has been cleared; otherwise the selected
            // row picks the image with the same index.
            if (0 < listBox1.Items.Count)
                cFviImageView1.Image = m_images[listBox1.SelectedIndex];
            cFviImageView1.Refresh();
        }
    }
}
