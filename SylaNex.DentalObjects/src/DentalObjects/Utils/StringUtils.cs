/*
 * Converts strings and byte arrays to and from LZMA-compressed archives, optionally wrapped in
 * Base64, using UTF-8 for text. The public conversions funnel into CompressData or
 * ConvertArchiveToBytes. With useCache, those two look up or store results in static dictionaries
 * keyed by WorkParamsInfoHelper.ComputeBase64Hash of the input; otherwise they call SevenZip.Lzma
 * directly. SplitCamelCase is a separate regex helper.
 */
using DentalConfig;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace SylaNex.DentalObjects.Utils
{
    public class StringUtils
    {
        /// <summary>
        /// Passing this method's output to ConvertBase64ArchiveToString restores the original
        /// string.
        /// </summary>
        public static string ConvertContentToBase64Archive(string content, bool useCache)
        {
            return Convert.ToBase64String(CompressData(Encoding.UTF8.GetBytes(content), useCache));
        }

        public static string ConvertBase64ArchiveToString(string content, bool useCache)
        {
            byte[] array = Convert.FromBase64String(content);
            array = ConvertArchiveToBytes(array, useCache);
            return Encoding.UTF8.GetString(array);
        }

        public static string ConvertBytesToBase64Archive(byte[] content, bool useCache)
        {
            return Convert.ToBase64String(CompressData(content, useCache));
        }

        public static byte[] ConvertBase64ArchiveToBytes(string content, bool useCache)
        {
            return ConvertArchiveToBytes(Convert.FromBase64String(content), useCache);
        }

        #region Cache
        /// <summary>
        /// Static caches shared by all callers. Each is locked on itself, and entries stay for the
        /// life of the process because nothing here removes them.
        /// </summary>
        private static Dictionary<string, byte[]> _ConvertArchiveToBytesCache = new Dictionary<string, byte[]>();
        private static Dictionary<string, byte[]> _CompressDataCache = new Dictionary<string, byte[]>();
        #endregion

        public static byte[] ConvertContentToArchive(string content, bool useCache)
        {
            if (content == null)
            {
                // Null in gives null out here. The Base64 entry points have no such check and pass
                // their input straight to Encoding or Convert.
                return null;
            }
            return CompressData(Encoding.UTF8.GetBytes(content), useCache);
        }

        public static string ConvertArchiveToContent(byte[] archive, bool useCache)
        {
            if (archive == null)
            {
                return null;
            }
            byte[] array = ConvertArchiveToBytes(archive, useCache);
            return Encoding.UTF8.GetString(array);
        }

        public static byte[] ConvertArchiveToBytes(byte[] archive, bool useCache)
        {
            if (archive == null)
            {
                return null;
            }
            if (useCache)
            {
                // The lock is held through lookup and decompression, so cached calls run one at a
                // time. The array returned is the cached instance, shared by every caller with the
                // same input.
                lock (_ConvertArchiveToBytesCache)
                {
                    var hash = WorkParamsInfoHelper.ComputeBase64Hash(archive);
                    byte[] result = null;

                    if (!_ConvertArchiveToBytesCache.TryGetValue(hash, out result))
                    {
                        System.Diagnostics.Trace.WriteLine($"StringUtils.ConvertArchiveToBytes new cache data hash {hash} ...");
                        // Recursing with useCache false performs the actual decompression.
                        result = ConvertArchiveToBytes(archive, false);
                        // The ratio is archive size over output size. For example, 250 bytes
                        // expanding to 1000 logs 0.25.
                        System.Diagnostics.Trace.WriteLine($"StringUtils.ConvertArchiveToBytes new cache data hash {hash} done ({archive.Length} bytes -> {result.Length} bytes with ratio = {(double)archive.Length / result.Length})");
                        _ConvertArchiveToBytesCache[hash] = result;
                    }

                    return result;
                }
            }
            else
            {
                return SevenZip.Lzma.Decompress(archive, null);
            }
        }

        public static byte[] CompressData(byte[] data, bool useCache)
        {
            if (data == null)
            {
                return null;
            }

            if (useCache)
            {
                lock (_CompressDataCache)
                {
                    var hash = WorkParamsInfoHelper.ComputeBase64Hash(data);
                    byte[] result = null;

                    if (!_CompressDataCache.TryGetValue(hash, out result))
                    {
                        System.Diagnostics.Trace.WriteLine($"StringUtils.CompressData new cache hash {hash} ...");
                        // Recursing with useCache false performs the actual compression.
                        result = CompressData(data, false);
                        // The ratio is compressed size over original size, so 1000 bytes
                        // compressing to 250 also logs 0.25. Empty data gives a non-finite ratio
                        // rather than an exception, because the division is done in double.
                        System.Diagnostics.Trace.WriteLine($"StringUtils.CompressData new cache hash {hash} done ({data.Length} bytes -> {result.Length} bytes with ratio = {(double)result.Length / data.Length})");
                        _CompressDataCache[hash] = result;
                    }

                    return result;
                }
            }
            else
            {
                return SevenZip.Lzma.Compress(data, null);
            }
        }

        /// <summary>
        /// Splits before every ASCII capital except at the start. For example, SplitCamelCase gives
        /// Split, Camel, Case, and HTTPServer gives H, T, T, P, Server. Null, empty or
        /// whitespace-only input gives an empty array.
        /// </summary>
        public static string[] SplitCamelCase(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return Array.Empty<string>();
            }

            return Regex.Split(input, @"(?<!^)(?=[A-Z])");
        }
    }
}
