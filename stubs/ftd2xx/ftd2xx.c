/*
 * Stands in for the FTDI D2XX driver FTD2XX.dll behind FTD2XXCompact, with only the calls made on
 * the paths of ClassGlobal.FindSIM01 and RemoteComms. It has one device, a SIM01 module (serial
 * HY000001, the "HY" that ListDeviceSerials keeps), whose serial line is a pseudo-terminal: bytes
 * written to the device come out of the terminal and bytes written into the terminal are read from
 * the device. On loading it prints the terminal's path to stderr and links it at $FTD2XX_PTY
 * (default /tmp/sim01), so `screen /tmp/sim01` or `cat /tmp/sim01` reaches the module.
 * Signatures follow FTD2XXCompact's DllImports: handles are 32-bit, results are FT_STATUS codes.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

enum { FT_OK, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED, FT_IO_ERROR,
	FT_INVALID_PARAMETER = 6, FT_INVALID_BAUD_RATE = 7 };

/* FTD2XXCompact's FT_DEVICE_LIST_INFO_NODE: 100 bytes, the handle as 32 bits. */
typedef struct {
	uint32_t Flags, Type, ID, LocId;
	char SerialNumber[16], Description[64];
	uint32_t ftHandle;
} NODE;

#define HANDLE 1
#define CHECK(h) if ((h) != HANDLE || !isopen) return FT_INVALID_HANDLE

/* The library keeps the slave end open too, so the line stays up while no user has it open. */
static int master = -1, slave = -1, isopen;
static uint32_t readtimeout;

__attribute__((constructor)) static void plug(void)
{
	const char *link = getenv("FTD2XX_PTY") ? getenv("FTD2XX_PTY") : "/tmp/sim01";
	struct termios t;
	int m = posix_openpt(O_RDWR | O_NOCTTY | O_NONBLOCK);

	if (m < 0 || grantpt(m) || unlockpt(m) || (slave = open(ptsname(m), O_RDWR | O_NOCTTY)) < 0) {
		perror("ftd2xx stand-in: no pseudo-terminal");
		return;
	}
	tcgetattr(slave, &t);
	cfmakeraw(&t);
	tcsetattr(slave, TCSANOW, &t);
	unlink(link);
	symlink(ptsname(m), link);
	fprintf(stderr, "ftd2xx stand-in: SIM01 module HY000001 on %s, linked at %s\n", ptsname(m), link);
	master = m;
}

int FT_CreateDeviceInfoList(uint32_t *n)
{
	*n = master >= 0;
	return FT_OK;
}

int FT_GetDeviceInfoList(NODE *list, uint32_t *n)
{
	if ((*n = master >= 0)) {
		memset(list, 0, sizeof *list);
		list->Flags = isopen;
		list->ID = 0x04036001;	/* FTDI's vendor and FT232 product id */
		strcpy(list->SerialNumber, "HY000001");
		strcpy(list->Description, "SIM01");
		list->ftHandle = isopen ? HANDLE : 0;
	}
	return FT_OK;
}

int FT_Open(uint32_t index, uint32_t *h)
{
	if (index != 0 || master < 0)
		return FT_DEVICE_NOT_FOUND;
	if (isopen)
		return FT_DEVICE_NOT_OPENED;
	isopen = 1;
	*h = HANDLE;
	return FT_OK;
}

int FT_Close(uint32_t h)
{
	CHECK(h);
	isopen = 0;
	return FT_OK;
}

/* The speed goes to the terminal, where `stty -F /tmp/sim01` shows it. */
int FT_SetBaudRate(uint32_t h, uint32_t baud)
{
	struct termios t;

	CHECK(h);
	tcgetattr(slave, &t);
	if (cfsetspeed(&t, baud))
		return FT_INVALID_BAUD_RATE;
	tcsetattr(slave, TCSANOW, &t);
	return FT_OK;
}

/* A pseudo-terminal always carries 8-bit bytes without parity, so the format is only checked. */
int FT_SetDataCharacteristics(uint32_t h, unsigned char bits, unsigned char stop, unsigned char parity)
{
	CHECK(h);
	return bits < 5 || bits > 8 || stop > 2 || parity > 4 ? FT_INVALID_PARAMETER : FT_OK;
}

/* Writes never wait, as on a wire, so only the read timeout is kept. */
int FT_SetTimeouts(uint32_t h, uint32_t rd, uint32_t wr)
{
	CHECK(h);
	readtimeout = rd;
	return FT_OK;
}

/* Bit 1 drops what the user sent and the program has not read, bit 2 what the user has not read. */
int FT_Purge(uint32_t h, uint32_t mask)
{
	CHECK(h);
	if (mask & 1)
		tcflush(master, TCIFLUSH);
	if (mask & 2)
		tcflush(slave, TCIFLUSH);
	return FT_OK;
}

/* A full terminal (no one has read it for long) takes fewer bytes, which the caller sees. */
int FT_Write(uint32_t h, const void *buf, uint32_t n, uint32_t *written)
{
	ssize_t r;

	CHECK(h);
	r = write(master, buf, n);
	*written = r > 0 ? r : 0;
	return r < 0 && errno != EAGAIN ? FT_IO_ERROR : FT_OK;
}

/* Returns once n bytes came or no byte came within the read timeout. */
int FT_Read(uint32_t h, void *buf, uint32_t n, uint32_t *got)
{
	struct pollfd p = { master, POLLIN };
	ssize_t r = 0;

	CHECK(h);
	for (*got = 0; *got < n; ) {
		r = read(master, (char *)buf + *got, n - *got);
		if (r > 0)
			*got += r;
		else if ((r < 0 && errno != EAGAIN) || poll(&p, 1, readtimeout) <= 0)
			break;
	}
	return r < 0 && errno != EAGAIN ? FT_IO_ERROR : FT_OK;
}

int FT_GetQueueStatus(uint32_t h, uint32_t *rx)
{
	int q = 0;

	CHECK(h);
	ioctl(master, FIONREAD, &q);
	*rx = q;
	return FT_OK;
}

/* Nothing waits to be sent and no events are set up, so only the receive count is news. */
int FT_GetStatus(uint32_t h, uint32_t *rx, uint32_t *tx, uint32_t *events)
{
	*tx = *events = 0;
	return FT_GetQueueStatus(h, rx);
}
