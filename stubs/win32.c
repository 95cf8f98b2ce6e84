/* Windows 以外で user32.dll と imm32.dll の代わりに使うスタンドイン。
   IME の開閉状態は環境変数 IME_STATUS_FILE のファイル (既定は ime-status) に保存する */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>

#define WM_IME_CONTROL 0x283
#define IMC_GETOPENSTATUS 0x0005
#define IMC_SETOPENSTATUS 0x0006

static const char *StatusFile(void)
{
    const char *path = getenv("IME_STATUS_FILE");
    return path ? path : "ime-status";
}

intptr_t GetForegroundWindow(void)
{
    return 1;
}

intptr_t ImmGetDefaultIMEWnd(intptr_t hWnd)
{
    return hWnd;
}

intptr_t SendMessage(intptr_t hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
    long status = 0; // 未設定なら OFF
    FILE *file;
    if (msg != WM_IME_CONTROL)
    {
        return 0;
    }
    if (wParam == IMC_SETOPENSTATUS)
    {
        file = fopen(StatusFile(), "w");
        fprintf(file, "%ld\n", (long)lParam);
        fclose(file);
    }
    else if (wParam == IMC_GETOPENSTATUS && (file = fopen(StatusFile(), "r")))
    {
        fscanf(file, "%ld", &status);
        fclose(file);
    }
    return status;
}
