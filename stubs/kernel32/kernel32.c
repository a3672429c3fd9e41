/*
 * Replacement for the Windows kernel32.dll function that 012_RennoTix calls, for Mono on Linux:
 * GetPrivateProfileStringW, which reads a value, the key names of a section or the section names of
 * an INI file. Strings are UTF-16 as Mono hands them over; a backslash in the file name is a
 * directory separator. Mono finds this library through RennoTix.dll.config.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>
#include <stdint.h>

typedef uint16_t wchar16;

/* UTF-16 to UTF-8 (the characters of INI files and paths: the Basic Multilingual Plane). */
static char *narrow(const wchar16 *s)
{
    size_t n = 0, i = 0;
    if (!s) return NULL;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1), *p = out;
    for (; i < n; i++)
    {
        unsigned c = s[i];
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | (c >> 6)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else { *p++ = (char)(0xE0 | (c >> 12)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
    }
    *p = 0;
    return out;
}

/* Appends UTF-8 text to the UTF-16 buffer as far as it fits; returns the new length. */
static size_t append(wchar16 *buffer, size_t length, size_t size, const char *text)
{
    const unsigned char *t = (const unsigned char *)text;
    while (*t && length + 1 < size)
    {
        unsigned c = *t++;
        if (c >= 0xE0 && t[0] && t[1]) { c = ((c & 0x0F) << 12) | ((t[0] & 0x3F) << 6) | (t[1] & 0x3F); t += 2; }
        else if (c >= 0xC0 && t[0]) { c = ((c & 0x1F) << 6) | (t[0] & 0x3F); t += 1; }
        buffer[length++] = (wchar16)c;
    }
    return length;
}

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = 0;
    return s;
}

uint32_t GetPrivateProfileStringW(const wchar16 *appName, const wchar16 *keyName, const wchar16 *defaultValue,
                                  wchar16 *returned, uint32_t size, const wchar16 *fileName)
{
    char *section = narrow(appName), *key = narrow(keyName), *fallback = narrow(defaultValue);
    char *path = narrow(fileName), line[4096], current[1024] = "";
    size_t length = 0;
    int found = 0;
    if (!returned || size == 0) return 0;
    for (char *c = path; c && *c; c++) if (*c == '\\') *c = '/';
    FILE *file = path ? fopen(path, "r") : NULL;
    while (file && fgets(line, sizeof line, file) && !found)
    {
        char *text = trim(line);
        if (*text == ';' || *text == 0) continue;
        if (*text == '[')
        {
            char *close = strchr(text, ']');
            if (close) *close = 0;
            snprintf(current, sizeof current, "%s", trim(text + 1));
            if (!section) length = append(returned, length, size - 1, current), returned[length++] = 0;
            continue;
        }
        if (!section || strcasecmp(current, section) != 0) continue;
        char *equals = strchr(text, '=');
        if (!equals) continue;
        *equals = 0;
        char *name = trim(text), *value = trim(equals + 1);
        if (!key)
        {
            length = append(returned, length, size - 1, name);
            returned[length++] = 0;
        }
        else if (strcasecmp(name, key) == 0)
        {
            size_t n = strlen(value);
            if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) { value[n - 1] = 0; value++; }
            length = append(returned, 0, size, value);
            found = 1;
        }
    }
    if (file) fclose(file);
    if (key && section && !found) length = append(returned, 0, size, fallback ? fallback : "");
    if (!key || !section)
    {
        /* A list ends with a second terminating zero. */
        if (length >= size) length = size - 1;
        returned[length] = 0;
        if (length > 0) length--;
    }
    else returned[length] = 0;
    free(section); free(key); free(fallback); free(path);
    return (uint32_t)length;
}
