namespace AngleSharp.Io;

using System;

/// <summary>
/// The URL-safe base64 of RFC 4648 without padding, as push keys are written.
/// </summary>
internal static class Base64Url
{
    public static String Encode(Byte[] data) => System.Buffers.Text.Base64Url.EncodeToString(data);

    /// <summary>
    /// Decodes the text; padding is accepted, other characters throw FormatException.
    /// </summary>
    public static Byte[] Decode(String text) => System.Buffers.Text.Base64Url.DecodeFromChars(text.TrimEnd('='));
}
