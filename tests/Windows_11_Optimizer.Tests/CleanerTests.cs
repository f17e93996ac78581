using System;
using System.IO;
using Xunit;

// One class, so that no two tests share PATH, REGISTRY_DIR or Console.Out at once.
public class CleanerTests : IDisposable
{
    /// <summary>
    /// Captured once per test run, so each constructor prepends to the real PATH rather than to a
    /// PATH already changed by an earlier test.
    /// </summary>
    private static readonly string OriginalPath = Environment.GetEnvironmentVariable("PATH");
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with its own empty registry
    /// folder.
    /// </summary>
    private readonly string registry = Directory.CreateTempSubdirectory("registry").FullName;

    public CleanerTests()
    {
        // Walks up from the output folder until some ancestor contains "stubs"; the tests need
        // that folder to exist above the build output.
        string folder = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(folder, "stubs")))
        {
            folder = Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(folder));
        }
        Environment.SetEnvironmentVariable("PATH", Path.Combine(folder, "stubs") + ":" + OriginalPath);
        Environment.SetEnvironmentVariable("REGISTRY_DIR", registry);
    }

    public void Dispose() => Directory.Delete(registry, true);

    /// <summary>
    /// A value file holds its type and data separated by a space, then a newline, as in "REG_DWORD
    /// 3\n".
    /// </summary>
    private void AssertValue(string path, string expected) =>
        Assert.Equal(expected + "\n", File.ReadAllText(Path.Combine(registry, path)));

    [Fact]
    public void StartAppliesEveryCleaner()
    {
        // Runs the program's own entry point without arguments, as a start from the command line
        // would.
        typeof(AudioCommunicationsConfigurator).Assembly.EntryPoint.Invoke(null, null);

        AssertValue("HKCU/Software/Microsoft/Multimedia/Audio/UserDuckingPreference", "REG_DWORD 3");
        AssertValue("HKLM/SOFTWARE/Microsoft/Dfrg/BootOptimizeFunction/Enable", "REG_SZ N");
        AssertValue("HKLM/SOFTWARE/Microsoft/Windows/CurrentVersion/OptimalLayout/EnableAutoLayout", "REG_DWORD 0");
        // GetFileSystemEntries throws if the key is missing, so this checks that the key exists
        // and is also empty.
        Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(registry, "HKCU/Control Panel/Accessibility")));
    }

    [Fact]
    public void AudioCommunicationsConfiguratorSetsDucking()
    {
        AudioCommunicationsConfigurator.Execute();

        AssertValue("HKCU/Software/Microsoft/Multimedia/Audio/UserDuckingPreference", "REG_DWORD 3");
    }

    [Fact]
    public void AutomaticMaintenanceDisablerSetsBothValues()
    {
        AutomaticMaintenanceDisabler.Execute();

        AssertValue("HKLM/SOFTWARE/Microsoft/Windows NT/CurrentVersion/Schedule/Maintenance/MaintenanceDisabled", "REG_DWORD 1");
        AssertValue("HKLM/SOFTWARE/Policies/Microsoft/Windows/ScheduledDiagnostics/EnabledExecution", "REG_DWORD 0");
    }

    [Fact]
    public void DeprovisionedAppsConfiguratorAddsEmptyKeysAndValue()
    {
        DeprovisionedAppsConfigurator.Execute();

        // The key must be created even though it gets no values or subkeys.
        Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(registry,
            "HKLM/SOFTWARE/Microsoft/Windows/CurrentVersion/Appx/AppxAllUserStore/Deprovisioned/Microsoft.BingNews_8wekyb3d8bbwe")));
        AssertValue("HKLM/SOFTWARE/Microsoft/EdgeUpdate/DoNotUpdateToEdgeWithChromium", "REG_DWORD 1");
    }

    [Fact]
    public void CrashControlConfiguratorSetsBothValues()
    {
        CrashControlConfigurator.Execute();

        AssertValue("HKLM/SYSTEM/ControlSet001/Control/CrashControl/AutoReboot", "REG_DWORD 0");
        AssertValue("HKLM/SYSTEM/ControlSet001/Control/CrashControl/CrashDumpEnabled", "REG_DWORD 3");
    }

    [Fact]
    public void DiskDefragmentationDisablerSetsBothValues()
    {
        DiskDefragmentationDisabler.Execute();

        AssertValue("HKLM/SOFTWARE/Microsoft/Dfrg/BootOptimizeFunction/Enable", "REG_SZ N");
        AssertValue("HKLM/SOFTWARE/Microsoft/Windows/CurrentVersion/OptimalLayout/EnableAutoLayout", "REG_DWORD 0");
    }

    [Fact]
    public void EaseOfAccessConfiguratorRemovesExistingKeys()
    {
        // Seeds the same key in both hives, so the test fails if either one is left behind.
        string[] keys = { "HKCU/Control Panel/Accessibility/StickyKeys", "HKU/.DEFAULT/Control Panel/Accessibility/StickyKeys" };
        foreach (string key in keys)
        {
            Directory.CreateDirectory(Path.Combine(registry, key));
            File.WriteAllText(Path.Combine(registry, key, "Flags"), "REG_SZ 510\n");
        }

        EaseOfAccessConfigurator.Execute();

        foreach (string key in keys)
        {
            Assert.False(Directory.Exists(Path.Combine(registry, key)), key);
        }
    }

    [Fact]
    public void CleanersReportErrorWithoutCmd()
    {
        Environment.SetEnvironmentVariable("PATH", registry);
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            AudioCommunicationsConfigurator.Execute();
            EaseOfAccessConfigurator.Execute();
        }
        finally
        {
            // Restored in finally so later tests still write to the real console if a cleaner
            // throws.
            Console.SetOut(console);
        }

        Assert.Contains("Erro ao configurar o registro", output.ToString());
        Assert.Contains("Erro ao remover a chave do registro", output.ToString());
    }
}
