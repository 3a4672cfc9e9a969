// Stand-in for an installed RALVIRIX Conference Center, which can't be had here: lays out the
// registry values and the folders that the tool reads, in Mono's registry (MONO_REGISTRY_PATH)
// and in DIR/install. rcc-install.sh runs it for a start by hand; the tests compile it in.
using Microsoft.Win32;
using System.IO;

static class RccInstall
{
    const string ProductKey = @"SOFTWARE\Wow6432Node\RALVIRIX";

    const string ProductName = @"RALVIRIX Conference Center";

    /// <summary>Removes the product's registry keys, if there are any.</summary>
    public static void Remove()
    {
        Registry.LocalMachine.DeleteSubKeyTree(ProductKey, false);
    }

    /// <summary>Installs VERSION afresh in DIR and returns the install folder.</summary>
    public static string Lay(string dir, string version)
    {
        Remove();
        string installDir = Path.Combine(dir, "install");
        if (Directory.Exists(installDir))
        {
            Directory.Delete(installDir, true);
        }
        SetValue(ProductName + @"\FunctionMix", "InstallDir", installDir);
        SetValue(ProductName + @"\IS\ChangeReg\MtgSvr", "$$$$$12$$$$$", Path.Combine(installDir, "SkyPDF"));
        SetValue(ProductName + @"\IS\Common\Information\Block\{18CB395C-48D7-4238-A583-CC4D2DBCCF5F}\Version", "version", version);

        string apache = Path.Combine(installDir, "Apache Software Foundation");
        Write(Path.Combine(installDir, "openfire", "resources", "security", "keystore"), "installed openfire keystore\n");
        Write(Path.Combine(apache, "Tomcat 7.0", "conf", "keystore"), "installed tomcat keystore\n");
        Write(Path.Combine(apache, "Apache2.4", "htdocs", "rcc", "common", "js", "i18n", "system.js"),
            "var system = {\n    version:\"V" + version + ".D\",\n};\n");
        return installDir;
    }

    static void SetValue(string keyName, string name, string value)
    {
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ProductKey + @"\" + keyName))
        {
            key.SetValue(name, value);
        }
    }

    static void Write(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }
}
