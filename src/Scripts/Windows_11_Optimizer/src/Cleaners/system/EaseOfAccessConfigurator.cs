/*
 * Writes Flags = "0" as REG_SZ under thirteen Accessibility subkeys of Control Panel, once for the
 * current user (HKCU) and once for the default profile (HKU\.DEFAULT), then deletes those same
 * subkeys in both hives. Execute fixes that order: DisableEaseOfAccessFeatures runs all twenty-six
 * writes first, and RemoveEaseOfAccessRegistryKeys then issues twenty-six deletes. Both helpers
 * build a reg command line prefixed with C:\NSudoLC.exe, run it through cmd.exe, echo its output
 * and print a status line, catching any exception so one failure never stops the loop.
 */
using System;
using System.Diagnostics;

public class EaseOfAccessConfigurator
{
    public static void Execute()
    {
        // Writes run first and deletes second, so a key whose delete succeeds ends up gone along
        // with the Flags value just written, while a key whose delete fails keeps Flags = 0.
        DisableEaseOfAccessFeatures();
        RemoveEaseOfAccessRegistryKeys();
    }

    private static void DisableEaseOfAccessFeatures()
    {
        // The HKU rows repeat the HKCU paths with a .DEFAULT\ prefix; keep both halves in step
        // with the settingKeys list below, which drives the deletes.
        var settings = new[]
        {
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\AudioDescription", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\Blind Access", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\HighContrast", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\Keyboard Preference", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\Keyboard Response", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\MouseKeys", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\On", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\ShowSounds", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\SlateLaunch", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\SoundSentry", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\StickyKeys", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\TimeOut", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKCU", Path = @"Control Panel\Accessibility\ToggleKeys", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\AudioDescription", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\Blind Access", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\HighContrast", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\Keyboard Preference", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\Keyboard Response", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\MouseKeys", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\On", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\ShowSounds", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\SlateLaunch", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\SoundSentry", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\StickyKeys", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\TimeOut", ValueName = "Flags", Data = "0", Type = "REG_SZ" },
            new { Hive = "HKU", Path = @".DEFAULT\Control Panel\Accessibility\ToggleKeys", ValueName = "Flags", Data = "0", Type = "REG_SZ" }
        };

        foreach (var setting in settings)
        {
            ApplyRegistrySetting(setting.Hive, setting.Path, setting.ValueName, setting.Data, setting.Type);
        }
    }

    private static void RemoveEaseOfAccessRegistryKeys()
    {
        // Paths are relative to the hive; the loop below applies each one under HKCU as is and
        // under HKU with .DEFAULT\ in front.
        var settingKeys = new[]
        {
            @"Control Panel\Accessibility\AudioDescription",
            @"Control Panel\Accessibility\Blind Access",
            @"Control Panel\Accessibility\HighContrast",
            @"Control Panel\Accessibility\Keyboard Preference",
            @"Control Panel\Accessibility\Keyboard Response",
            @"Control Panel\Accessibility\MouseKeys",
            @"Control Panel\Accessibility\On",
            @"Control Panel\Accessibility\ShowSounds",
            @"Control Panel\Accessibility\SlateLaunch",
            @"Control Panel\Accessibility\SoundSentry",
            @"Control Panel\Accessibility\StickyKeys",
            @"Control Panel\Accessibility\TimeOut",
            @"Control Panel\Accessibility\ToggleKeys"
        };

        foreach (var key in settingKeys)
        {
            // Example: for Blind Access the two calls delete "HKCU\Control
            // Panel\Accessibility\Blind Access" and "HKU\.DEFAULT\Control
            // Panel\Accessibility\Blind Access"; the quotes in the command keep the space inside
            // one argument.
            DeleteRegistryKey("HKCU", key);
            DeleteRegistryKey("HKU", @".DEFAULT\" + key);
        }
    }

    private static void ApplyRegistrySetting(string hive, string path, string valueName, string data, string type)
    {
        // Flags is written as the string 0, not a DWORD, because every row here passes REG_SZ; the
        // data is unquoted and must stay a single token.
        string command = $@"C:\NSudoLC.exe -U:T -P:E -M:S reg add ""{hive}\{path}"" /v ""{valueName}"" /t {type} /d {data} /f";
        try
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("cmd.exe", "/c " + command)
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (Process process = Process.Start(startInfo))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Console.WriteLine(output);
            }

            Console.WriteLine($"Registro configurado com sucesso: {hive}\\{path} -> {valueName} = {data}");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Erro ao configurar o registro: " + ex.Message);
        }
    }

    /// <summary>
    /// Deletes a whole key with reg delete; /f skips the confirmation prompt, and reg removes the
    /// key together with its subkeys and values.
    /// </summary>
    private static void DeleteRegistryKey(string hive, string path)
    {
        string command = $@"C:\NSudoLC.exe -U:T -P:E -M:S reg delete ""{hive}\{path}"" /f";
        try
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("cmd.exe", "/c " + command)
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (Process process = Process.Start(startInfo))
            {
                // Draining the output before WaitForExit keeps the child from blocking on a full
                // pipe.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Console.WriteLine(output);
            }

            // Printed whenever no exception was thrown; a missing key makes reg fail, but its exit
            // code is not read, so this line appears either way.
            Console.WriteLine($"Chave de registro removida com sucesso: {hive}\\{path}");
        }
        catch (Exception ex)
        {
            // Only exceptions from starting or reading the process land here; the loop goes on to
            // the next key.
            Console.WriteLine("Erro ao remover a chave do registro: " + ex.Message);
        }
    }
}
