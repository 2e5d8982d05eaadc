/*
 * Stand-in for the two Windows profile functions of kernel32 that IniFile calls, GetPrivateProfileString and
 * WritePrivateProfileString, so that it runs on Linux. Built as libkernel32.so beside the test assembly. It works
 * on real files as the Windows functions do: sections and keys match without regard to case, a value is the text
 * after '=' without surrounding spaces, and a write replaces a key, adds it at the end of its section, or adds
 * the section at the end of the file, which it creates if needed. A null value deletes the key.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

typedef struct {
    char **lines;
    int count;
} ini_lines;

static void trim(char **start, char **end)
{
    while (*start < *end && isspace((unsigned char)**start)) (*start)++;
    while (*end > *start && isspace((unsigned char)(*end)[-1])) (*end)--;
}

static ini_lines read_lines(const char *path)
{
    ini_lines ini = { NULL, 0 };
    FILE *file = fopen(path, "rb");
    if (!file) return ini;
    char buffer[4096];
    while (fgets(buffer, sizeof buffer, file)) {
        buffer[strcspn(buffer, "\r\n")] = '\0';
        ini.lines = realloc(ini.lines, sizeof(char *) * (ini.count + 1));
        ini.lines[ini.count++] = strdup(buffer);
    }
    fclose(file);
    return ini;
}

static void free_lines(ini_lines *ini)
{
    for (int i = 0; i < ini->count; i++) free(ini->lines[i]);
    free(ini->lines);
}

/* True when the line is the header of the named section. */
static int is_section(const char *line, const char *section)
{
    char *start = (char *)line, *end = (char *)line + strlen(line);
    trim(&start, &end);
    if (end - start < 2 || *start != '[' || end[-1] != ']') return 0;
    start++, end--;
    trim(&start, &end);
    return (size_t)(end - start) == strlen(section) && strncasecmp(start, section, end - start) == 0;
}

static int is_header(const char *line)
{
    while (isspace((unsigned char)*line)) line++;
    return *line == '[';
}

/* The value of the line when it holds the named key, else NULL; *length receives the value's length. */
static const char *key_value(const char *line, const char *key, size_t *length)
{
    const char *equals = strchr(line, '=');
    if (!equals) return NULL;
    char *start = (char *)line, *end = (char *)equals;
    trim(&start, &end);
    if ((size_t)(end - start) != strlen(key) || strncasecmp(start, key, end - start) != 0) return NULL;
    start = (char *)equals + 1, end = (char *)line + strlen(line);
    trim(&start, &end);
    *length = end - start;
    return start;
}

/* Finds the key in the section: returns its line, or -1 and *insert_at, the line after the section's last one. */
static int find_key(const ini_lines *ini, const char *section, const char *key, int *section_found, int *insert_at)
{
    int in_section = 0;
    size_t length;
    *section_found = 0;
    *insert_at = ini->count;
    for (int i = 0; i < ini->count; i++) {
        if (is_header(ini->lines[i])) {
            if (in_section) {
                *insert_at = i;
                while (*insert_at > 0 && ini->lines[*insert_at - 1][strspn(ini->lines[*insert_at - 1], " \t")] == '\0') (*insert_at)--;
            }
            in_section = is_section(ini->lines[i], section);
            *section_found |= in_section;
        } else if (in_section && key_value(ini->lines[i], key, &length)) {
            return i;
        }
    }
    return -1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buffer, int size, const char *path)
{
    ini_lines ini = read_lines(path);
    int section_found, insert_at;
    int line = find_key(&ini, section, key, &section_found, &insert_at);
    size_t length = def ? strlen(def) : 0;
    const char *value = line < 0 ? (def ? def : "") : key_value(ini.lines[line], key, &length);
    if (size <= 0) {
        free_lines(&ini);
        return 0;
    }
    if (length > (size_t)size - 1) length = size - 1;
    memcpy(buffer, value, length);
    buffer[length] = '\0';
    free_lines(&ini);
    return (int)length;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    ini_lines ini = read_lines(path);
    int section_found, insert_at;
    int line = find_key(&ini, section, key, &section_found, &insert_at);
    if (line < 0 && !value) {
        free_lines(&ini);
        return 1;
    }
    FILE *file = fopen(path, "wb");
    if (!file) {
        free_lines(&ini);
        return 0;
    }
    for (int i = 0; i < ini.count; i++) {
        if (i == line) {
            if (value) fprintf(file, "%s=%s\r\n", key, value);
            continue;
        }
        if (line < 0 && section_found && i == insert_at) fprintf(file, "%s=%s\r\n", key, value);
        fprintf(file, "%s\r\n", ini.lines[i]);
    }
    if (line < 0 && section_found && insert_at == ini.count) fprintf(file, "%s=%s\r\n", key, value);
    if (line < 0 && !section_found) fprintf(file, "[%s]\r\n%s=%s\r\n", section, key, value);
    fclose(file);
    free_lines(&ini);
    return 1;
}
