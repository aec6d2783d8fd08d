/*
 * String checks: a blank test that accepts null, and a test for ASCII letters, digits and
 * underscores.
 */
using System.Text.RegularExpressions;

namespace SeldeLia.DevKit.Core.Extensions;

public static partial class StringExtensions
{
    public static bool IsNullOrEmptyOrWhiteSpace(this string? value) => string.IsNullOrWhiteSpace(value);

    /// <summary>
    /// Null fails here, and so does an empty string, since the pattern needs at least one
    /// character.
    /// </summary>
    public static bool IsAlphanumericAndUnderscore(this string? value) => value is not null && AlphanumericAndUnderscore().IsMatch(value);

    [GeneratedRegex("^[A-Za-z0-9_]+$")]
    private static partial Regex AlphanumericAndUnderscore();
}
