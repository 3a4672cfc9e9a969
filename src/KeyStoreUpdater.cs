/*
 * Refreshes the certificate keystores of a product that it finds through the registry, and logs
 * each step into a RichTextBox. Execute reads the install directory, the system.js location and
 * the installed version from three HKLM keys. It stops on any version outside
 * RccConstants.AVAILABLE_VERSIONS, copies two embedded keystore resources through
 * RccKeyStore.Copy2, and then has SystemJs mark the version string as updated. Failures surface as
 * exceptions that carry RccConstants messages.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace LanviNo
{
    class KeyStoreUpdater
    {
        private readonly RichTextBox textBox;

        public KeyStoreUpdater(RichTextBox textBox)
        {
            this.textBox = textBox;
        }

        /// <summary>
        /// Steps run in a fixed order. The version gate comes before any file is touched, but
        /// system.js is looked up only after both keystores have been replaced, so a missing
        /// system.js throws with the keystores already updated.
        /// </summary>
        public void Excecute()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(RccConstants.REGISTRY_FUNCTIONMIX_KEY_NAME);
            if (key == null)
            {
                throw new Exception(RccConstants.MSG_RCC_DOES_NOT_EXISTS);
            }

            var installDir = (string)key.GetValue(RccConstants.REGISTRY_INSTALLDIR_NAME);
            Console.WriteLine(installDir);
            key.Close();

            key = Registry.LocalMachine.OpenSubKey(RccConstants.REGISTRY_MTGSVR_KEY_NAME);
            // The system.js path comes from the stored registry value, with each occurrence of the
            // literal folder name replaced by the relative SYSTEM_JS_PATH.
            var systemJsPath = ((string)key.GetValue(RccConstants.REGISTRY_SKYPDF_NAME)).Replace("SkyPDF", RccConstants.SYSTEM_JS_PATH);
            key.Close();

            key = Registry.LocalMachine.OpenSubKey(RccConstants.REGISTRY_VERSION_KEY);
            string version = (string)key.GetValue("version");
            key.Close();
            if(!IsAvailableVersion(version))
            {
                throw new Exception(RccConstants.MSG_DO_NOT_NEED_TO_UPDATE);
            }

            UpdateKeyStores(installDir);

            if (!File.Exists(systemJsPath))
            {
                // Fallback for the older web server folder: every "2.4" anywhere in the path
                // becomes "2.2", so ...Apache2.4\htdocs... becomes ...Apache2.2\htdocs...
                systemJsPath = systemJsPath.Replace("2.4", "2.2");
                if (!File.Exists(systemJsPath))
                {
                    throw new Exception(RccConstants.MSG_VERSION_DOES_NOT_EXISTS);
                }
            }

            var systemJs = new SystemJs(systemJsPath);
            systemJs.UpdateVersion();

            // update system.js in {IA}
            textBox.Text = textBox.Text + Environment.NewLine + RccConstants.MSG_VERSION_DONE;
        }

        private void UpdateKeyStores(string installDir)
        {
            var assembly = Assembly.GetExecutingAssembly();
            String openfirePath = null;
            String tomcatPath = null;
            // When several resource names contain a fragment, the last one listed wins. A name
            // that contains both fragments goes to openfire only, because that check runs first
            // and then continues.
            foreach (var path in assembly.GetManifestResourceNames())
            {
                if (path.Contains(RccConstants.MANIFEST_OPENFIRE_KEYSTORE_NAME))
                {
                    openfirePath = path;
                    continue;
                }
                if (path.Contains(RccConstants.MANIFEST_TOMCAT_KEYSTORE_NAME))
                {
                    tomcatPath = path;
                    continue;
                }
            }

            using (Stream rccKeyStore = assembly.GetManifestResourceStream(openfirePath))
            {
                RccKeyStore.Copy2(rccKeyStore, Path.Combine(installDir, RccConstants.OPENFIRE_KEYSTORE_PATH));

                // update openfire keystore in {IA}
                textBox.Text = textBox.Text + Environment.NewLine + RccConstants.MSG_OPENFIRE_DONE;
            }

            using (Stream rccKeyStore = assembly.GetManifestResourceStream(tomcatPath))
            {
                RccKeyStore.Copy2(rccKeyStore, Path.Combine(installDir, RccConstants.TOMCAT_KEYSTORE_PATH));

                // update tomcat keystore in {IA}
                textBox.Text = textBox.Text + Environment.NewLine + RccConstants.MSG_TOMCAT_DONE;
            }
        }

        private bool IsAvailableVersion(string version)
        {
            for (int i = 0; i < RccConstants.AVAILABLE_VERSIONS.Length; i++)
            {
                if (version.Equals(RccConstants.AVAILABLE_VERSIONS[i]))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
