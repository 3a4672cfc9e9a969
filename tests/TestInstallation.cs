using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

// The tests share one registry folder and take turns with it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanviNo
{
    /// <summary>
    /// Points Mono's registry at a folder of the tests' own before anything reads it, and lays out
    /// the stand-in installation (stubs/RccInstall.cs) afresh in a folder of each test's own.
    /// </summary>
    static class TestInstallation
    {
        private static readonly string root = Path.Combine(Path.GetTempPath(), "lanvino-tests-" + Guid.NewGuid().ToString("N"));

        static TestInstallation()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
        }

        public static void Remove()
        {
            RccInstall.Remove();
        }

        /// <summary>Returns the install folder.</summary>
        public static string Lay(string version = "1.4.1.0")
        {
            return RccInstall.Lay(Path.Combine(root, Guid.NewGuid().ToString("N")), version);
        }

        /// <summary>Shows the main form as Program does and returns its log.</summary>
        public static string ShowMainForm()
        {
            using (var form = new MainForm())
            {
                form.Show();
                Application.DoEvents();
                return form.Controls[0].Text;
            }
        }

        public static string SystemJsPath(string installDir)
        {
            return Path.Combine(installDir, RccConstants.SYSTEM_JS_PATH);
        }

        /// <summary>Runs KeyStoreUpdater alone, without the main form.</summary>
        public static void Run()
        {
            new KeyStoreUpdater(new RichTextBox()).Excecute();
        }

        /// <summary>Runs KeyStoreUpdater alone and returns the message it fails with.</summary>
        public static string Failure()
        {
            return Assert.Throws<Exception>(() => Run()).Message;
        }
    }
}
