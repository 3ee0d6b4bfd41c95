/*
 * Reads the built installer assembly as data and checks two things: that its compiled WPF
 * resources hold the main window's BAML, and that the utility exe it embeds matches, byte for
 * byte, the copy built beside the tests.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using Xunit;

namespace BlurConf.Tests;

// The built installer is read as a file: its WPF base types are not on Linux, so none of its types is touched.
public class InstallerAssemblyTests
{
    private static readonly Assembly Installer =
        Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "BlurConf.dll"));

    [Fact]
    public void StartupUriMainWindowXamlFindsTheCompiledWindow()
    {
        // WPF compiles XAML pages into lowercase BAML entries inside this resource.
        using var resources = Installer.GetManifestResourceStream("BlurConf.g.resources");
        Assert.NotNull(resources);
        using var reader = new ResourceReader(resources);
        var entries = reader.GetEnumerator();
        var found = false;
        while (entries.MoveNext())
            found |= (string)entries.Key == "mainwindow.baml";
        Assert.True(found);
    }

    [Fact]
    public void InstallerCarriesTheBuiltUtilityUnderTheResourceNameItCopies()
    {
        using var utility = Installer.GetManifestResourceStream("BlurConf.VeltaVikBlur.exe");
        Assert.NotNull(utility);
        var embedded = new MemoryStream();
        utility.CopyTo(embedded);
        // A stale embedded copy fails here, because the exe beside the tests is built from the
        // current source.
        Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "VeltaVikBlur.exe")), embedded.ToArray());
    }
}
