/*
 * Marks the version string in a system.js file as updated by appending
 * RccConstants.UPDATE_VERSION_SUFFIX.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace LanviNo
{
    class SystemJs
    {
        private readonly string path;

        public SystemJs(String path)
        {
            this.path = path;
        }

        public void UpdateVersion()
        {
            bool found = false;
            bool already = false;
            String[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i];
                if (Regex.IsMatch(line, RccConstants.VERSION_PATTERN))
                {
                    // A line that already ends in the suffix sets already, and scanning goes on,
                    // so a later unsuffixed line can still be changed.
                    if(Regex.IsMatch(line, RccConstants.VERSION_PATTERN.Replace(".[D|E]", ".[D|E]" + "\\" + RccConstants.UPDATE_VERSION_SUFFIX)))
                    {
                        // 更新済み
                        already = true;
                        continue;
                    }
                    // Example: for version:"V1.4.0.0.E" the slice skips nine key characters and
                    // takes ten, giving V1.4.0.0.E, and the line becomes version:"V1.4.0.0.E.a".
                    // Only the first such line changes.
                    int start = line.IndexOf(RccConstants.VERSION_KEY) + RccConstants.VERSION_KEY.Length;
                    var orgVersion = line.Substring(start, "V1.X.X.X.D".Length);
                    var updatedVersion = orgVersion + RccConstants.UPDATE_VERSION_SUFFIX;
                    lines[i] = line.Replace(orgVersion, updatedVersion);
                    found = true;
                    break;
                }
            }

            if (found)
            {
                File.WriteAllLines(path + ".tmp", lines);
                File.Copy(path + ".tmp", path, true);
                File.Delete(path + ".tmp");
                return;
            }

            // An already-updated file returns without writing anything.
            if (!already)
            {
                throw new Exception(RccConstants.MSG_FAILED_TO_UPDATE_VERSION);
            }
        }
    }
}
