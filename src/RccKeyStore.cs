/*
 * Writes an embedded resource stream over a keystore file and keeps a timestamped backup of any
 * file already there.
 */
using System;
using System.IO;

namespace LanviNo
{
    class RccKeyStore
    {
        /// <summary>
        /// Never creates folders, so the target directory must already exist. The backup name
        /// appends an underscore and a 14-digit stamp, replacing any backup made in the same
        /// second. The stream is read whole by its Length, and closing the BinaryReader also closes
        /// it.
        /// </summary>
        public static void Copy2(Stream stream, string path)
        {
            if (!Directory.Exists(Path.GetDirectoryName(path)))
            {
                throw new Exception("証明書が見つかりません。");
            }

            // コピー先に存在する場合はバックアップする
            if (File.Exists(path))
            {
                File.Copy(path, path + "_" + DateTime.Now.ToString("yyyyMMddHHmmss"), true);
            }

            FileStream fsWrite = null;
            BinaryReader br = null;
            try
            {
                fsWrite = new FileStream(path, FileMode.Create);

                int size = (int)stream.Length;

                br = new BinaryReader(stream);
                fsWrite.Write(br.ReadBytes(size), 0, size);

            }
            finally
            {
                if (br != null)
                {
                    try
                    {
                        br.Close();
                    }
                    catch (Exception) { }
                }

                if (fsWrite != null)
                {
                    try
                    {
                        fsWrite.Close();
                    }
                    catch (Exception) { }
                }
            }
        }
    }
}
