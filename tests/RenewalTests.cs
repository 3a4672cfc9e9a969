/*
 * Each test lays a fresh installation, may break one part of it, then runs KeyStoreUpdater through
 * the form, through Run, or through Failure, which returns the thrown message. Results are checked
 * on disk: renewed keystores must equal the assembly's embedded resources byte for byte, and
 * system.js must hold the marked version line. Together the tests pin the order of steps: the
 * version check comes before the keystores, and system.js is marked after them.
 */
using System;
using System.IO;
using Xunit;

namespace LanviNo
{
    public class RenewalTests
    {
        /// <summary>
        /// Lay writes V1.4.1.0.D into system.js; marking is expected to append .a inside the
        /// quotes, giving this line.
        /// </summary>
        private const String MarkedLine = "    version:\"V1.4.1.0.D.a\",";

        [Fact]
        public void RenewsBothKeystoresAndMarksSystemJs()
        {
            string installDir = TestInstallation.Lay();
            string openfire = Path.Combine(installDir, RccConstants.OPENFIRE_KEYSTORE_PATH);
            string tomcat = Path.Combine(installDir, RccConstants.TOMCAT_KEYSTORE_PATH);
            byte[] oldOpenfire = File.ReadAllBytes(openfire);
            byte[] oldTomcat = File.ReadAllBytes(tomcat);

            // One log line per step is expected, openfire then tomcat then the version mark,
            // between the begin and success lines.
            Assert.Equal(
                String.Join(Environment.NewLine, RccConstants.MSG_BEGIN, RccConstants.MSG_OPENFIRE_DONE, RccConstants.MSG_TOMCAT_DONE,
                    RccConstants.MSG_VERSION_DONE, RccConstants.MSG_SUCCESS, RccConstants.MSG_NEED_TO_RESTART),
                TestInstallation.ShowMainForm());

            AssertRenewed(openfire, RccConstants.MANIFEST_OPENFIRE_KEYSTORE_NAME, oldOpenfire);
            AssertRenewed(tomcat, RccConstants.MANIFEST_TOMCAT_KEYSTORE_NAME, oldTomcat);
            Assert.Contains(MarkedLine, File.ReadAllLines(TestInstallation.SystemJsPath(installDir)));
        }

        [Fact]
        public void MarksSystemJsUnderApache22WhenApache24HasNone()
        {
            string apache = Path.Combine(TestInstallation.Lay(), "Apache Software Foundation");
            // Renaming Apache2.4 leaves only an Apache2.2 tree, so the updater must find system.js
            // there instead.
            Directory.Move(Path.Combine(apache, "Apache2.4"), Path.Combine(apache, "Apache2.2"));

            TestInstallation.Run();

            // SystemJsPath names the Apache2.4 folder; swapping the name points at the moved file.
            Assert.Contains(MarkedLine, File.ReadAllLines(TestInstallation.SystemJsPath(Path.GetDirectoryName(apache)).Replace("Apache2.4", "Apache2.2")));
        }

        [Fact]
        public void RerunLeavesTheMarkedVersionAsItIs()
        {
            string systemJs = TestInstallation.SystemJsPath(TestInstallation.Lay());
            TestInstallation.Run();

            // The second run finds the line already marked and must leave it exactly as
            // MarkedLine.
            TestInstallation.Run();

            Assert.Contains(MarkedLine, File.ReadAllLines(systemJs));
        }

        [Fact]
        public void SystemJsWithoutVersionLineFails()
        {
            File.WriteAllText(TestInstallation.SystemJsPath(TestInstallation.Lay()), "var system = {};\n");

            Assert.Equal(RccConstants.MSG_FAILED_TO_UPDATE_VERSION, TestInstallation.Failure());
        }

        [Fact]
        public void UnlistedVersionIsRefusedBeforeTheKeystores()
        {
            string installDir = TestInstallation.Lay("1.4.2.0");
            string openfire = Path.Combine(installDir, RccConstants.OPENFIRE_KEYSTORE_PATH);
            string tomcat = Path.Combine(installDir, RccConstants.TOMCAT_KEYSTORE_PATH);
            byte[] oldOpenfire = File.ReadAllBytes(openfire);
            byte[] oldTomcat = File.ReadAllBytes(tomcat);

            Assert.Equal(RccConstants.MSG_DO_NOT_NEED_TO_UPDATE, TestInstallation.Failure());

            Assert.Equal(oldOpenfire, File.ReadAllBytes(openfire));
            Assert.Equal(oldTomcat, File.ReadAllBytes(tomcat));
        }

        [Fact]
        public void MissingSystemJsFailsAfterTheKeystoresAreRenewed()
        {
            string installDir = TestInstallation.Lay();
            File.Delete(TestInstallation.SystemJsPath(installDir));

            Assert.Equal(RccConstants.MSG_VERSION_DOES_NOT_EXISTS, TestInstallation.Failure());

            // Keystores still match the bundled files, because renewal runs before system.js is
            // looked up.
            Assert.Equal(Bundled(RccConstants.MANIFEST_OPENFIRE_KEYSTORE_NAME), File.ReadAllBytes(Path.Combine(installDir, RccConstants.OPENFIRE_KEYSTORE_PATH)));
            Assert.Equal(Bundled(RccConstants.MANIFEST_TOMCAT_KEYSTORE_NAME), File.ReadAllBytes(Path.Combine(installDir, RccConstants.TOMCAT_KEYSTORE_PATH)));
        }

        [Fact]
        public void MissingKeystoreFolderFails()
        {
            string installDir = TestInstallation.Lay();
            Directory.Delete(Path.GetDirectoryName(Path.Combine(installDir, RccConstants.OPENFIRE_KEYSTORE_PATH)), true);

            Assert.Equal("証明書が見つかりません。", TestInstallation.Failure());
        }

        private static void AssertRenewed(string keystore, string resourceName, byte[] oldBytes)
        {
            Assert.Equal(Bundled(resourceName), File.ReadAllBytes(keystore));
            // Exactly one backup must sit beside the renewed keystore, named keystore_ plus 14
            // digits and holding the old bytes.
            string backup = Assert.Single(Directory.GetFiles(Path.GetDirectoryName(keystore), RccConstants.KEYSTORE_NAME + "_*"));
            Assert.Matches(@"keystore_[0-9]{14}$", backup);
            Assert.Equal(oldBytes, File.ReadAllBytes(backup));
        }

        private static byte[] Bundled(string resourceName)
        {
            // Loads the bundled keystore from KeyStoreUpdater's assembly under the
            // LanviNo.Resources. prefix into memory for comparison.
            using (var bundled = typeof(KeyStoreUpdater).Assembly.GetManifestResourceStream("LanviNo.Resources." + resourceName))
            using (var bytes = new MemoryStream())
            {
                bundled.CopyTo(bytes);
                return bytes.ToArray();
            }
        }
    }
}
