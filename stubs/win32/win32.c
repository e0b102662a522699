/* Stand-in for the Windows API (user32, kernel32, gdi32, shell32) under Mono on Linux.
 * Mono's <dllmap> sends the program's P/Invokes here. There is no window manager to talk
 * to, so messages go nowhere and no other window is ever found. */
#define _GNU_SOURCE
#include <errno.h>
#include <sched.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

/* A debugger shows as a non-zero TracerPid in /proc/self/status. */
int IsDebuggerPresent(void)
{
	char line[256];
	int tracer = 0;
	FILE *status = fopen("/proc/self/status", "r");
	if (status == NULL)
		return 0;
	while (fgets(line, sizeof line, status) != NULL)
		if (sscanf(line, "TracerPid: %d", &tracer) == 1)
			break;
	fclose(status);
	return tracer != 0;
}

int GetLastError(void) { return errno; }

/* The pseudo handle of the calling thread, as on Windows. */
intptr_t GetCurrentThread(void) { return -2; }

/* Binds the calling thread to the processors of the mask; gives the old mask, 0 on failure. */
uintptr_t SetThreadAffinityMask(intptr_t thread, uintptr_t mask)
{
	cpu_set_t old, wanted;
	uintptr_t previous = 0;
	int i;
	(void)thread;
	if (sched_getaffinity(0, sizeof old, &old) != 0)
		return 0;
	CPU_ZERO(&wanted);
	for (i = 0; i < (int)(8 * sizeof mask); i++) {
		if (CPU_ISSET(i, &old))
			previous |= (uintptr_t)1 << i;
		if (mask & ((uintptr_t)1 << i))
			CPU_SET(i, &wanted);
	}
	return sched_setaffinity(0, sizeof wanted, &wanted) == 0 ? previous : 0;
}

/* 96 pixels per inch, for LOGPIXELSX (88) and LOGPIXELSY (90) alike. */
int GetDeviceCaps(intptr_t hdc, int index) { (void)hdc; (void)index; return 96; }

intptr_t FindWindow(const char *className, const char *windowName) { (void)className; (void)windowName; return 0; }
intptr_t GetWindowDC(intptr_t hwnd) { (void)hwnd; return 1; }
int ReleaseDC(intptr_t hwnd, intptr_t hdc) { (void)hwnd; (void)hdc; return 1; }

int AllowSetForegroundWindow(int processId) { (void)processId; return 1; }
int ChangeWindowMessageFilter(unsigned int message, unsigned int flag) { (void)message; (void)flag; return 1; }
int ChangeWindowMessageFilterEx(intptr_t hwnd, unsigned int message, unsigned int action, void *status)
{
	(void)hwnd; (void)message; (void)action; (void)status;
	return 1;
}
int ReleaseCapture(void) { return 1; }
void DragAcceptFiles(intptr_t hwnd, int accept) { (void)hwnd; (void)accept; }

/* Under Mono, Bitmap.GetHicon hands out a GDI+ image as the icon handle; destroying the
 * icon disposes that image. */
int GdipDisposeImage(void *image);
int DestroyIcon(intptr_t icon) { return GdipDisposeImage((void *)icon) == 0; }

void SwitchToThisWindow(intptr_t hwnd, int altTab) { (void)hwnd; (void)altTab; }

/* No Windows messages here: nothing receives them. */
intptr_t SendMessage(intptr_t hwnd, int message, intptr_t wParam, intptr_t lParam)
{
	(void)hwnd; (void)message; (void)wParam; (void)lParam;
	return 0;
}
