/*
 * Sets the per-user value UserDuckingPreference to 3 (REG_DWORD) under the multimedia audio key.
 * Execute walks a one-row settings table and passes each row to ApplyRegistrySetting, which builds
 * a reg add command line prefixed with C:\NSudoLC.exe, runs it through cmd.exe and echoes its
 * output.
 */
using System;
using System.Diagnostics;

public class AudioCommunicationsConfigurator
{
    public static void Execute()
    {
        var settings = new[]
        {
            new { Hive = "HKCU", Path = @"Software\Microsoft\Multimedia\Audio", ValueName = "UserDuckingPreference", Data = "3", Type = "REG_DWORD" }
        };

        foreach (var setting in settings)
        {
            ApplyRegistrySetting(setting.Hive, setting.Path, setting.ValueName, setting.Data, setting.Type);
        }
    }

    private static void ApplyRegistrySetting(string hive, string path, string valueName, string data, string type)
    {
        // The data goes in unquoted, so it must be a single token with no spaces; /f makes reg
        // overwrite an existing value without prompting.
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
                // Reading the output to its end before WaitForExit keeps the child from stalling
                // on a full pipe buffer while this thread waits.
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
}
