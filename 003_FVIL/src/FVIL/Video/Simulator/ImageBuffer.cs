/*
 * Plays back still image files as a frame source. Load reads a text list of paths and keeps the
 * existing files that have a supported extension and belong to the requested channel section,
 * optionally decoding them all at once. Grab then copies one frame per call into the caller's
 * image. Files, Images and FrameNo are shared: Grab prefers Images over Files, and FrameNo cycles
 * through whichever list is used. CopyImage narrows both images to their common top-left area,
 * picks a conversion from their pixel types and channel counts, then restores the windows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using FVIL;
using FVIL.Data;
using FVIL.Conversion;

namespace FVIL.Video.Simulator
{
    /// <summary>
    /// Image Buffer
    /// </summary>
    internal class ImageBuffer : IDisposable
    {
        #region プロパティ
        /// <summary>
        /// Holds absolute paths in list order, so entries stay valid after Load restores the
        /// current directory. When Load preloads, Images is filled in the same order.
        /// </summary>
        public List<String> Files = new List<string>();
        public List<CFviImage> Images = new List<CFviImage>();
        /// <summary>
        /// This is the index of the next frame to hand out. Grab resets it to 0 whenever it is out
        /// of range, so with 3 frames the sequence is 0, 1, 2, 0, and so on.
        /// </summary>
        public int FrameNo;
        #endregion

        #region 内部メソッド
        /// <summary>IDisposable の実装</summary>
        public virtual void Dispose()
        {
            // Null entries are skipped, and the lists are emptied afterwards. A second call
            // therefore finds nothing to dispose, so calling this repeatedly is harmless.
            foreach (CFviImage image in Images)
            {
                if (image != null) { image.Dispose(); }
            }
            Images.Clear();
            Files.Clear();
            FrameNo = 0;
        }
        /// <summary>イメージ読み込み</summary>
        /// <param name="filelist">画像ファイルリスト</param>
        /// <param name="preload">事前ロード</param>
        /// <param name="channel">１：モノクロ／３：カラー</param>
        public virtual void Load(String filelist, Boolean preload, Int32 channel)
        {
            // Because the old state is cleared first, a missing list file leaves both lists empty,
            // and Grab then returns without touching the caller's image.
            Dispose();
            if (!System.IO.File.Exists(filelist)) { return; }
            // The current directory is process-wide. It is switched to the list's folder so that
            // relative entries resolve there, and the finally block restores it even when reading
            // or decoding throws.
            String currentDirectory = Directory.GetCurrentDirectory();
            try
            {
                var files = this.Files;
                Boolean ignore = false;
                // Expanding first makes GetDirectoryName return a folder even for a bare name such
                // as list.txt, which would otherwise give an empty directory.
                filelist = Path.GetFullPath(filelist);
                Directory.SetCurrentDirectory(Path.GetDirectoryName(filelist));
                using(StreamReader reader = new StreamReader(filelist))
                {
                    for(String line;(line=reader.ReadLine())!=null;)
                    {
                        line = line.Trim();
                        if (line.Length > 0)
                        {
                            // The prefix test ignores case under the current culture. For channel
                            // 3, a line ":InputChannel=3" enables the lines that follow and
                            // ":inputchannel=1" disables them. Lines before any marker are
                            // accepted.
                            if (line.StartsWith(":InputChannel=", true, null))
                            {
                                ignore = !String.Equals(line, String.Format(":InputChannel={0}", channel), StringComparison.OrdinalIgnoreCase);
                            }
                            // List entries that do not exist or have an unsupported extension are
                            // skipped silently. A file listed twice is added twice, so it plays
                            // twice per cycle.
                            if ((!ignore) && System.IO.File.Exists(line))
                            {
                                if (line.EndsWith(".bmp", true, null) ||
                                    line.EndsWith(".dib", true, null) ||
                                    line.EndsWith(".png", true, null) ||
                                    line.EndsWith(".jpg", true, null) ||
                                    line.EndsWith(".jpeg", true, null) ||
                                    line.EndsWith(".tif", true, null) ||
                                    line.EndsWith(".tiff", true, null) ||
                                    line.EndsWith(".pat", true, null) )
                                {
                                    files.Add( Path.GetFullPath(line) );
                                }
                            }
                        }
                    }
                }
                // When no entry survives, including the case where the channel filter excluded
                // every line, the loader falls back to every supported image in the list's folder.
                // The local array here hides the Files field, but additions go to the field
                // through files.
                if (files.Count <= 0)
                {
                    String[] Files = Directory.GetFiles(Directory.GetCurrentDirectory());
                    for(Int32 i=0 ; i < Files.Length ; ++i)
                    {
                        String filename = Files[i];
                        if (filename.EndsWith(".bmp", true, null) ||
                            filename.EndsWith(".dib", true, null) ||
                            filename.EndsWith(".png", true, null) ||
                            filename.EndsWith(".jpg", true, null) ||
                            filename.EndsWith(".jpeg", true, null) ||
                            filename.EndsWith(".tif", true, null) ||
                            filename.EndsWith(".tiff", true, null) ||
                            filename.EndsWith(".pat", true, null) )
                        {
                            files.Add(filename);
                        }
                    }
                }
                // Preloading decodes every file now. If one constructor throws, Images keeps the
                // frames decoded before it, while Files already holds the full list.
                if (preload)
                {
                    foreach(String item in files)
                    {
                        this.Images.Add(new CFviImage(item));
                    }
                }
            }
            finally
            {
                Directory.SetCurrentDirectory(currentDirectory);
            }
        }
        /// <summary>イメージ取得</summary>
        /// <param name="image">イメージバッファ</param>
        public virtual void Grab(CFviImage image)
        {
            // A null target returns at once and leaves FrameNo unchanged.
            if (image == null) { return; }
            // Preloaded frames take priority, so Files is only read per call when nothing was
            // preloaded.
            if (Images.Count > 0)
            {
                /*
                 * リアルタイムで保存したBMPファイルから入力します。widnowサイズが違っている場合もあるので
                 * window切り出しを行った画像を取得します。
                 */
                if (FrameNo < 0 || Images.Count <= FrameNo) { FrameNo = 0; }
                var src = Images[FrameNo];
                using(var dst = new CFviImage(image, true))
                {
                    // SrcとDST画像のWindowを同期させる
                    CopyImage(src, dst);
                }
                FrameNo += 1;
            }
            else if (Files.Count >0)
            {
                /*
                 * リアルタイムで保存したBMPファイルから入力します。widnowサイズが違っている場合もあるので
                 * window切り出しを行った画像を取得します。
                 */
                if (FrameNo < 0 || Files.Count <= FrameNo) { FrameNo = 0; }
                // A file removed since Load is skipped, but FrameNo still advances and the
                // caller's image is left as it was.
                if (System.IO.File.Exists(Files[FrameNo]))
                {
                    using(var src = new CFviImage(Files[FrameNo]))
                    using(var dst = new CFviImage(image, true))
                    {
                        // SrcとDST画像のWindowを同期させる
                        CopyImage(src, dst);
                    }
                }
                FrameNo += 1;
            }
        }
        #endregion

        #region 内部メソッド
        /// <summary>Runs a conversion from src to dst.</summary>
        private static void Convert(CFviImageParser conversion, CFviImage src, CFviImage dst)
        {
            // Only the first source and destination slots are set, and a new parser is created for
            // every copy, so no state carries over between calls.
            conversion.SrcImages[0] = src;
            conversion.DstImages[0] = dst;
            conversion.Execute();
        }

        /// <summary>イメージ転送</summary>
        private void CopyImage(CFviImage src, CFviImage dst)
        {
            // Both windows are saved here and put back at the end, so the caller sees its own
            // windows unchanged after a successful copy.
            Rectangle srcWindow = src.Window;
            Rectangle dstWindow = dst.Window;
            // The copy area is the top-left overlap of the two images. A 640×480 source and a
            // 320×240 target give (0, 0, 320, 240), so a larger source is cropped rather than
            // scaled.
            Rectangle window = new Rectangle(
                                    0, 0, 
                                    System.Math.Min(src.HorzSize, dst.HorzSize),
                                    System.Math.Min(src.VertSize, dst.VertSize)
                                );
            src.Window = window; dst.Window = window;
            // When the channel counts match, a type conversion handles any difference in pixel
            // depth.
            if (src.Channel == dst.Channel)
            {
                Convert(new CFviTypeConvert(), src, dst);
            }
            else
            {
                /* 入力画像サイズが、出力画像サイズより大きい場合はwindow切替で合わせに行く */
                switch(src.ImageType)
                {
                    /*---- 16bit/8bit変換 ----*/
                    case ImageType.US16:
                        // Only four mismatched-channel cases are handled: 16-bit mono to 8-bit
                        // colour, 8-bit mono to 8-bit colour, 8-bit colour to 16-bit mono, and
                        // 8-bit colour to 8-bit mono. Any other pairing leaves the target
                        // untouched.
                        if (src.Channel == 1) 
                        {
                            switch(dst.ImageType)
                            {
                                case ImageType.UC8:
                                    if (dst.Channel == 3) 
                                    {
                                        Convert(new CFviTrueColor(), src, dst);
                                    }
                                    break;
                            }
                        }
                        break;
                    case ImageType.UC8:
                        if (src.Channel == 1) 
                        {
                            switch(dst.ImageType)
                            {
                                case ImageType.UC8:
                                    if (dst.Channel == 3) 
                                    {
                                        Convert(new CFviTrueColor(), src, dst);
                                    }
                                    break;
                            }
                        }
                        /*---- カラー圧縮 ----*/
                        else if (src.Channel == 3) 
                        {
                            switch(dst.ImageType)
                            {
                                case ImageType.US16:
                                    if (dst.Channel == 1)
                                    {
                                        Convert(new CFviTrueColor(), src, dst);
                                    }
                                    break;
                                case ImageType.UC8:
                                    if (dst.Channel == 1)
                                    {
                                        // Colour to 8-bit mono is the only case that uses
                                        // CFviGrayScale; the other three mismatched cases go
                                        // through CFviTrueColor.
                                        Convert(new CFviGrayScale(), src, dst);
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }
            src.Window = srcWindow; dst.Window = dstWindow;
        }
        #endregion
    } //class
} //namespace
