/*
 * Stand-in for the two Win32 profile calls of kernel32 that EQMODTools.system.IniFile declares,
 * GetPrivateProfileString and WritePrivateProfileString: there is no Windows here. Built into
 * libkernel32.so beside EQMODTools.dll, where Mono finds it for [DllImport("kernel32")].
 * It reads and writes a plain "[section]" / "key=value" file at the path it is given, taking a
 * Windows path's backslashes as folder separators; names match without regard to case.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* The file's path with its backslashes turned into slashes; the caller frees it. */
static char *unix_path(const char *path)
{
	char *name = strdup(path), *c;
	for (c = name; *c; c++)
		if (*c == '\\')
			*c = '/';
	return name;
}

/* The whole file as one string, empty when it cannot be read; the caller frees it. */
static char *read_file(const char *path)
{
	char *name = unix_path(path);
	FILE *f = fopen(name, "rb");
	long size = 0;
	char *text;
	free(name);
	if (f) {
		fseek(f, 0, SEEK_END);
		size = ftell(f);
		rewind(f);
	}
	text = calloc(size + 1, 1);
	if (f) {
		text[fread(text, 1, size, f)] = 0;
		fclose(f);
	}
	return text;
}

static size_t line_length(const char *line)
{
	return strcspn(line, "\r\n");
}

static const char *next_line(const char *line)
{
	line += strcspn(line, "\n");
	return *line ? line + 1 : line;
}

static int is_section(const char *line, const char *section)
{
	size_t n = strlen(section);
	return line_length(line) == n + 2 && line[n + 1] == ']' && strncasecmp(line + 1, section, n) == 0;
}

/* Where the value starts when the line sets key, else NULL. */
static const char *key_value(const char *line, const char *key)
{
	size_t n = strlen(key);
	if (line_length(line) > n && line[n] == '=' && strncasecmp(line, key, n) == 0)
		return line + n + 1;
	return NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *retVal,
	int size, const char *filePath)
{
	char *text = read_file(filePath);
	const char *line, *value = NULL;
	int inSection = 0;
	size_t n;
	for (line = text; *line && value == NULL; line = next_line(line)) {
		if (*line == '[')
			inSection = is_section(line, section);
		else if (inSection)
			value = key_value(line, key);
	}
	n = value ? line_length(value) : strlen(def);
	if (n > (size_t)size - 1)
		n = size - 1;
	memcpy(retVal, value ? value : def, n);
	retVal[n] = 0;
	free(text);
	return (int)n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val,
	const char *filePath)
{
	char *text = read_file(filePath), *name = unix_path(filePath);
	const char *line;
	int inSection = 0, written = 0;
	FILE *f = fopen(name, "wb");
	free(name);
	if (!f) {
		free(text);
		return 0;
	}
	for (line = text; *line; line = next_line(line)) {
		size_t n = next_line(line) - line;
		if (*line == '[') {
			/* The key was not in its section: it goes at the section's end. */
			if (inSection && !written)
				written = fprintf(f, "%s=%s\n", key, val);
			inSection = is_section(line, section);
		} else if (inSection && !written && key_value(line, key)) {
			written = fprintf(f, "%s=%s\n", key, val);
			continue;
		}
		fwrite(line, 1, n, f);
		if (line[n - 1] != '\n')
			fputc('\n', f);
	}
	if (!written) {
		if (!inSection)
			fprintf(f, "[%s]\n", section);
		fprintf(f, "%s=%s\n", key, val);
	}
	free(text);
	return fclose(f) == 0;
}
