/*
 * Wraps PlayerPrefs for ints, longs and booleans; each read falls back to the given default when
 * the key is missing.
 */
using UnityEngine;

// Saves through PlayerPrefs as they are (no cipher); a long is kept as text.
public static class SecurityPlayerPrefs
{
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetLong(string key, long value)
    {
        // Stored as text because PlayerPrefs has no long type; GetLong parses it back.
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static long GetLong(string key, long defaultValue = 0)
    {
        long value;
        // A missing entry, or text that isn't a whole number, gives defaultValue.
        return long.TryParse(PlayerPrefs.GetString(key), out value) ? value : defaultValue;
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        // Any stored nonzero int reads as true.
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) != 0 : defaultValue;
    }
}
