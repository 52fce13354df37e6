/*
 * Maps strings to 64-bit codes and caches each one. A string is computed once, and GetHashString
 * finds a cached string by linear search, returning empty when none match.
 */
using System;
using System.Collections.Generic;

public class HashObject {
    static Dictionary<string, UInt64> _HashTable = new Dictionary<string, UInt64>();

    public static UInt64 GetHashCode(string String) {
        UInt64 HashCode = 0;
        if (_HashTable.TryGetValue(String, out HashCode)) {
            return HashCode;
        }
        return AddHashCode(String);
    }

    public static string GetHashString(UInt64 uHashCode) {
        foreach (KeyValuePair<string, UInt64> pair in _HashTable) {
            if (pair.Value == uHashCode) {
                return pair.Key;
            }
        }
        return string.Empty;
    }

    static UInt64 AddHashCode(string String) {
        UInt64 Hash = 0;
        UInt64 XOR = 0;

        int Length = String.Length;
        for (int i = 0; i < Length; i++) {
            char ch = String[i];
            // For "AB": 65, then (65<<8|66) = 16706; 65^66 = 3 goes above bit 24, giving 50348354.
            Hash = ((Hash << 8) | (byte)ch) % 16777213;
            XOR ^= ch;
        }
        Hash = Hash | (XOR << 24);

        _HashTable.Add(String, Hash);

        return Hash;
    }
}
