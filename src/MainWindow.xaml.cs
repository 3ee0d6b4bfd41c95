/*
 * Installs an embedded executable into a per-user folder under local application data and adds it
 * to the Start menu. The install button first stops any running process with the executable's
 * name. It then copies the manifest resource over the installed file, writes an internet shortcut
 * to PageUrl and a .lnk to the executable in a Start menu folder, and adds a desktop .lnk when the
 * checkbox is ticked. Errors outside the shortcut helper are shown in the status text and a
 * message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;

namespace BlurConf;

public partial class MainWindow : Window
{
    // Встроенная утилита VeltaVik Blur (ресурс сборки).
    private const string ResourceName = "BlurConf.VeltaVikBlur.exe";
    private const string PageUrl = "https://smallutils.example/utils.html";

    public MainWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Recomputed on each access; ExePath is built from it, so the executable and its shortcuts
    /// always point into the same folder.
    /// </summary>
    private static string InstallDir =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SmallUtils", "Blur");

    private static string ExePath => Path.Combine(InstallDir, "VeltaVikBlur.exe");

    private void Install_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            StatusText.Text = "Устанавливаю...";

            // закрываем запущенную старую версию, иначе exe занят и не перезапишется ("Отказано в доступе")
            foreach (var pr in Process.GetProcessesByName("VeltaVikBlur"))
            {
                // Failures to kill, such as a process that already exited or access being denied,
                // are ignored, and each wait is capped at 2.5 seconds before moving on.
                try { pr.Kill(); pr.WaitForExit(2500); } catch { }
            }

            Directory.CreateDirectory(InstallDir);

            // извлекаем встроенный exe
            using (var res = Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceName))
            {
                // A null stream means no embedded resource matches ResourceName; throwing sends
                // control to the catch block, which reports the message to the user.
                if (res == null)
                    throw new Exception("Не найден встроенный файл утилиты");
                // File.Create truncates an existing file, so a reinstall replaces the previous
                // executable in place.
                using (var fs = File.Create(ExePath))
                    res.CopyTo(fs);
            }

            var programs = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Programs), "Мелкие утилиты");
            Directory.CreateDirectory(programs);

            File.WriteAllText(Path.Combine(programs, "Мелкие утилиты.url"),
                "[InternetShortcut]\r\nURL=" + PageUrl + "\r\n");

            CreateShortcut(Path.Combine(programs, "VeltaVik Blur.lnk"), ExePath);

            // IsChecked is a nullable bool, so an indeterminate (null) state counts as unchecked
            // here.
            if (DesktopCheck.IsChecked == true)
            {
                var desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                CreateShortcut(Path.Combine(desktop, "VeltaVik Blur.lnk"), ExePath);
            }

            StatusText.Text = "Готово! В Пуске папка «Мелкие утилиты» (страница + VeltaVik Blur). Хоткей: Ctrl+Alt+B.";
            MessageBox.Show("Готово! VeltaVik Blur установлен.\n\nВ Пуске появилась папка «Мелкие утилиты».\nХоткей: Ctrl+Alt+B.",
                "VeltaVik Blur", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        catch (Exception ex)
        {
            StatusText.Text = "Ошибка: " + ex.Message;
            MessageBox.Show("Ошибка установки:\n" + ex.Message, "VeltaVik Blur", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    // ярлык через WScript.Shell (late binding)
    private static void CreateShortcut(string lnkPath, string target)
    {
        try
        {
            // If the WScript.Shell ProgID is not registered, no shortcut is made and the install
            // still reports success; dynamic late binding avoids needing a COM interop reference.
            var t = Type.GetTypeFromProgID("WScript.Shell");
            if (t == null) return;
            dynamic shell = Activator.CreateInstance(t);
            dynamic sc = shell.CreateShortcut(lnkPath);
            sc.TargetPath = target;
            // The working directory and the icon are both taken from the target executable.
            sc.WorkingDirectory = Path.GetDirectoryName(target);
            sc.IconLocation = target;
            sc.Save();
        }
        catch { }
    }

    private void Close_Click(object sender, RoutedEventArgs e) => Close();
}
