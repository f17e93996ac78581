/*
 * Creates an empty registry key under
 * HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned for each
 * listed app package family name, and writes one value, DoNotUpdateToEdgeWithChromium = 1, under
 * the EdgeUpdate key. Execute walks the table in order and sends each row to ApplyRegistrySetting.
 * That method chooses between two reg add forms: a row with an empty ValueName only creates its
 * key, while a row with a name also writes typed data. Every command is prefixed with
 * C:\NSudoLC.exe, run through cmd.exe with no window, and its output is echoed to the console.
 */
using System;
using System.Diagnostics;

/// <summary>
/// Holds no state; both members are static, so Execute can be called any number of times and each
/// run repeats every reg add with /f.
/// </summary>
public class DeprovisionedAppsConfigurator
{
    /// <summary>
    /// Rows run one after another; a failing row only prints an error and the loop moves on to the
    /// next one, so one bad entry never stops the rest.
    /// </summary>
    public static void Execute()
    {
        // Key-only rows set ValueName, Data and Type to empty strings rather than leaving them
        // out, because every element must have the same anonymous type; the EdgeUpdate row is the
        // one entry that fills all three. To add a package, copy a key-only row and change only
        // the last path segment, the package family name written as name_suffix.
        var settings = new[]
        {
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.549981C3F5F10_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.BingNews_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.BingWeather_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.ECApp_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.GetHelp_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Getstarted_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.MicrosoftEdge.Stable_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.MicrosoftEdge_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.MicrosoftEdgeDevToolsClient_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\EdgeUpdate", ValueName = "DoNotUpdateToEdgeWithChromium", Data = "1", Type = "REG_DWORD" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.MicrosoftSolitaireCollection_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.MicrosoftStickyNotes_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.People_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.PowerAutomateDesktop_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Todos_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Windows.Apprep.ChxApp_cw5n1h2txyewy", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Windows.ContentDeliveryManager_cw5n1h2txyewy", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Windows.PeopleExperienceHost_cw5n1h2txyewy", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Windows.Photos_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Windows.SecureAssessmentBrowser_cw5n1h2txyewy", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.WindowsAlarms_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.WindowsCamera_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.WindowsFeedbackHub_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.WindowsMaps_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.WindowsSoundRecorder_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.ZuneMusic_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.ZuneVideo_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\MicrosoftWindows.Client.WebExperience_cw5n1h2txyewy", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\microsoft.windowscommunicationsapps_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Advertising.Xaml_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Microsoft3DViewer_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.MixedReality.Portal_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.MSPaint_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Paint_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.WindowsNotepad_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\clipchamp.clipchamp_yxz26nhyzhsrt", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.SecHealthUI_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.WindowsCalculator_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\MicrosoftCorporationII.QuickAssist_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\MicrosoftCorporationII.MicrosoftFamily_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Whiteboard_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\microsoft.microsoftskydrive_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.MicrosoftTeamsforSurfaceHub_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\MicrosoftCorporationII.MailforSurfaceHub_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.MicrosoftPowerBIForWindows_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.SkypeApp_kzf8qxf38zg5c", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.MicrosoftOfficeHub_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Office.OneNote_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Office.Excel_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Office.PowerPoint_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Office.Word_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.Windows.DevHome_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.OutlookForWindows_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" },
            new { Hive = "HKLM", Path = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\MSTeams_8wekyb3d8bbwe", ValueName = "", Data = "", Type = "" }
        };

        // Table order is the order of the reg calls; each row names its own full path, so
        // reordering rows changes only the order of the console log.
        foreach (var setting in settings)
        {
            ApplyRegistrySetting(setting.Hive, setting.Path, setting.ValueName, setting.Data, setting.Type);
        }
    }

    /// <summary>
    /// Takes one table row: hive is the short root name that reg accepts (HKLM here) and path is
    /// the subkey below it.
    /// </summary>
    private static void ApplyRegistrySetting(string hive, string path, string valueName, string data, string type)
    {
        string command;
        // IsNullOrEmpty picks the form: a null or empty value name means the row describes a key
        // alone, so type and data are ignored even if they were set.
        if (string.IsNullOrEmpty(valueName))
        {
            // Key-only form: reg add with just the key path and /f creates the key without a
            // prompt. Example: the Microsoft.BingNews row yields reg add
            // "HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Appx\AppxAllUserStore\Deprovisioned\Microsoft.BingNews_8wekyb3d8bbwe"
            // /f.
            command = $@"C:\NSudoLC.exe -U:T -P:E -M:S reg add ""{hive}\{path}"" /f";
        }
        else
        {
            // Value form: the name is quoted so names with spaces survive, but the data is not, so
            // it must be one token. The EdgeUpdate row yields reg add
            // "HKLM\SOFTWARE\Microsoft\EdgeUpdate" /v "DoNotUpdateToEdgeWithChromium" /t REG_DWORD
            // /d 1 /f.
            command = $@"C:\NSudoLC.exe -U:T -P:E -M:S reg add ""{hive}\{path}"" /v ""{valueName}"" /t {type} /d {data} /f";
        }
        // The try covers starting and reading the process; any exception, such as cmd.exe failing
        // to start, is caught below and reported instead of reaching Execute.
        try
        {
            // cmd.exe /c runs the composed line once and exits; UseShellExecute must be false for
            // output redirection to work, and CreateNoWindow asks for no new console window.
            ProcessStartInfo startInfo = new ProcessStartInfo("cmd.exe", "/c " + command)
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            // The using block releases the process handle once the child has been waited on.
            using (Process process = Process.Start(startInfo))
            {
                // Output is read to the end before waiting, which drains the pipe so the child
                // cannot block on a full buffer while this thread sits in WaitForExit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // The captured standard output is echoed unchanged; standard error is not
                // redirected here.
                Console.WriteLine(output);
            }

            Console.WriteLine($"Registro configurado com sucesso: {hive}\\{path} -> {valueName} = {data}");
        }
        catch (Exception ex)
        {
            // Only the message is printed; the exception is swallowed so Execute continues with
            // the next row.
            Console.WriteLine("Erro ao configurar o registro: " + ex.Message);
        }
    }
}
