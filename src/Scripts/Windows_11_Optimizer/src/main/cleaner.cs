/*
 * Runs the six configurators one after another from Main, and holds helpers that run a PowerShell
 * command with no window and wait for it, used to stop a service or start a scheduled task.
 */
using System.Diagnostics;

class cleaner
{
    static void Main()
    {
        // Each Execute catches its own failures, so a later step still runs when an earlier one
        // reports an error.
        AudioCommunicationsConfigurator.Execute();
        AutomaticMaintenanceDisabler.Execute();
        DeprovisionedAppsConfigurator.Execute();
        CrashControlConfigurator.Execute();
        DiskDefragmentationDisabler.Execute();
        EaseOfAccessConfigurator.Execute();
    }

    static void StopService(string serviceName)
    {
        RunPowerShellCommand($"Stop-Service -Name \"{serviceName}\" -Force");
    }

    static void RunPowerShellCommand(string command)
    {
        Process process = new Process
        {
            StartInfo =
            {
                FileName = "powershell.exe",
                Arguments = $"-NoProfile -ExecutionPolicy Bypass -Command \"{command}\"",
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            }
        };
        process.Start();
        process.WaitForExit();
    }

    static void StartScheduledTask(string taskPath, string taskName)
    {
        RunPowerShellCommand($"Start-ScheduledTask -TaskPath \"{taskPath}\" -TaskName \"{taskName}\"");
    }
}
