/*
 * Stand-in for the Win32 libraries (user32, gdi32, kernel32) that the launcher calls and this
 * machine does not have. The window drawing calls only report success, as there is no layered
 * window to update; SetCurrentDirectory really changes the working folder. Under Mono a bitmap
 * handle is a libgdiplus image, so DeleteObject disposes of it there.
 */
#include <unistd.h>

typedef void *HANDLE;

int GdipDisposeImage(HANDLE image);

HANDLE GetDC(HANDLE hwnd) { return (HANDLE)1; }
int ReleaseDC(HANDLE hwnd, HANDLE hdc) { return 1; }
HANDLE CreateCompatibleDC(HANDLE hdc) { return (HANDLE)1; }
HANDLE SelectObject(HANDLE hdc, HANDLE object) { return (HANDLE)1; }
int DeleteObject(HANDLE object) { return GdipDisposeImage(object) == 0; }
int DeleteDC(HANDLE hdc) { return 1; }

int UpdateLayeredWindow(HANDLE hwnd, HANDLE hdcDst, void *pptDst, void *psize, HANDLE hdcSrc,
                        void *pptSrc, int crKey, void *pblend, int dwFlags)
{
    return 1;
}

int SetCurrentDirectory(const char *path)
{
    return path != 0 && chdir(path) == 0;
}
