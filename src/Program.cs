/*
 * Turns the input method editor of the foreground window on or off, as set by one command-line
 * argument, through Win32 calls. Main finds the foreground window, gets its default IME window
 * from imm32, reads the current open status, then sends the requested one and prints both. "help"
 * prints usage, and any argument count other than one prints an error.
 */
using System;
using System.Runtime.InteropServices;

class Program
{
    [DllImport("user32.dll")]
    private static extern nint GetForegroundWindow();
    [DllImport("imm32.dll")]
    private static extern nint ImmGetDefaultIMEWnd(nint hWnd);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern nint SendMessage(nint hWnd, uint Msg, nint wParam, nint lParam);

    private const uint WM_IME_CONTROL = 0x283;
    private const uint IMC_GETOPENSTATUS = 0x0005;
    private const uint IMC_SETOPENSTATUS = 0x0006;

    static void Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("Error: argument is required. execution was aborted.");
        }
        else if (args[0] == "help")
        {
            Console.WriteLine("-=== help ===-");
            Console.WriteLine("IMEのON/OFFをコマンドライン引数にしたがって変更します。");
            Console.WriteLine("引数の値は以下を参照。");
            Console.WriteLine("0: IME OFF");
            Console.WriteLine("1: IME ON");
        }
        else
        {
            // int.Parse throws on text that is not a number, and any integer is sent as it is, not
            // only 0 or 1.
            int status = int.Parse(args[0]);

            nint hWnd = GetForegroundWindow();
            nint hImeWnd = ImmGetDefaultIMEWnd(hWnd);
            // GetIMEStatusを先に実行しなければ正常に動作しない
            nint beforeStatus = GetIMEStatus(hImeWnd);
            SetIMEStatus(hImeWnd, status);
            // Prints the previous status, then the requested one, for example "0→1".
            Console.Write(beforeStatus.ToString());
            Console.Write("→");
            Console.WriteLine(status.ToString());

        }
    }

    /// <summary>
    /// For IMC_GETOPENSTATUS, SendMessage returns nonzero when the IME is open.
    /// </summary>
    static nint GetIMEStatus(nint imeWnd)
    {
        //IMEの状態を取得する
        return SendMessage(imeWnd, WM_IME_CONTROL, (nint)IMC_GETOPENSTATUS, 0);
    }

    static void SetIMEStatus(nint imeWnd, int mode)
    {
        //IMEをON/OFFにする
        SendMessage(imeWnd, WM_IME_CONTROL, (nint)IMC_SETOPENSTATUS, mode);
    }
}
