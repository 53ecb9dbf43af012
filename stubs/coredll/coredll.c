/*
 * Stands in for Windows CE's coredll.dll on this machine, with only the calls the program makes:
 * FindWindow, ShowWindow and EnableWindow (the task bar in SplashForm and MenuForm), SetSysColors
 * (ClassGlobal.ColourScheme) and SetLocalTime (DateTimeForm). There is no task bar or system
 * palette here, so those succeed; SetLocalTime writes the time it was asked to set to stderr.
 */
#include <stdio.h>

/* DateTimeForm.SystemTime: eight 16-bit fields in this order. */
typedef struct { short Year, Month, DayOfWeek, Day, Hour, Minute, Second, Millisecond; } SYSTEMTIME;

int FindWindow(const char *cls, const char *name) { return 1; }
int ShowWindow(int hwnd, int cmd) { return 1; }
int EnableWindow(int hwnd, int enable) { return 1; }
int SetSysColors(int n, const int *elements, const int *rgb) { return 1; }

int SetLocalTime(const SYSTEMTIME *t)
{
	fprintf(stderr, "SetLocalTime: %04d-%02d-%02d %02d:%02d:%02d.%03d\n", t->Year, t->Month, t->Day,
		t->Hour, t->Minute, t->Second, t->Millisecond);
	return 1;
}
