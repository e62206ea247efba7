using System;
using System.Diagnostics;
using System.IO;

namespace D3API.Common
{
    /// <summary>
    /// Запускает новый процесс с заданными параметрами.
    /// </summary>
    public class CmdShell
    {
        /// <summary>
        /// Запускает новый процесс.
        /// </summary>
        /// <param name="execute">Имя запускаемой программы.</param>
        /// <param name="arguments">Аргументы командной строки.</param>
        /// <param name="no_window">При True скрывает новый процесс, всогда запускает процесс в скрытом режиме.</param>
        /// <param name="use_shell_execute">При True запускает процесс используя системную оболочку.</param>
        /// <param name="wait_option">Параметры ожидания.
        /// При wait_option==-1 после запуска ждет бесконечно, пока процесс не завершит свою работу.
        /// При wait_option>0 после запуска ждет wait_option секунд, при превышении этого интервала
        /// принудительно завершает работу процесса.
        /// При wait_option==0 не ждет после запуска.
        /// При wait_option== -2 передает управление немедленно просто после запуска.
        /// </param>
        static public void Run(String execute , String arguments, bool no_window, bool use_shell_execute, int wait_option)
        {
            if (String.IsNullOrEmpty (execute)) {
                throw new Exception ("Execute commant or application name is null");
            }
            Process proc = new Process ();
            try {
                proc.StartInfo = new ProcessStartInfo (execute);
                proc.StartInfo.Arguments = arguments;
                proc.StartInfo.CreateNoWindow = no_window;
                proc.StartInfo.UseShellExecute = use_shell_execute;
                proc.Start ();
                // -1 waits with no timeout. 0 and other negative values return right after the
                // start.
                if (wait_option == -1) {
                    proc.WaitForExit ();
                }
                // wait_option is in seconds and WaitForExit takes milliseconds, so 5 waits 5000
                // ms. The multiplication is unchecked, so values above 2147483 wrap.
                if (wait_option > 0 && !proc.WaitForExit (wait_option*1000) ) {
                    string file_name_without_ext =  System.IO.Path.GetFileNameWithoutExtension (proc.MainWindowTitle).ToLower();

                    //Файл является системным, нельзя посылать Terminate
                    bool result = false;
                    // A process whose main window title names cmd is first asked to close its
                    // window. Kill is used only if that request was not sent or not accepted.
                    if (file_name_without_ext  == "cmd") {
                        //Посылаем WM_CLOSE
                        result = proc.CloseMainWindow();
                        
                    }
                    if (result == false) { 
                        proc.Kill ();
                        // Waiting after Kill ensures the process has exited before it is disposed
                        // and Run returns.
                        proc.WaitForExit ();
                    }
                }
            } finally
            {
                // Dispose releases only the handle. A process started without waiting keeps
                // running.
                proc.Dispose ();
            }
        }
    }
}
