/*
 * Converts text and byte arrays to and from compressed archives through
 * SevenZipSharpSimple.Archive, optionally wrapped in Base64, with text encoded as UTF-8 both ways.
 * Every public conversion ends in one of two core routines, CompressData or ConvertArchiveToBytes.
 * With useCache set, these memoize results in static dictionaries keyed by
 * WorkParamsInfoHelper.ComputeBase64Hash of the input; each dictionary is guarded by its own lock,
 * and nothing here removes entries, so they live for the whole process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace SylaNex.DentalObjects.Utils
{
    public class StringUtils
    {
        /// <summary>
        /// Cached arrays are handed out as the same instance for repeated input, so a caller that
        /// modifies a returned array changes what later callers receive.
        /// </summary>
        private static Dictionary<string, byte[]> _ConvertArchiveToBytesCache = new Dictionary<string, byte[]>();
        private static Dictionary<string, byte[]> _CompressDataCache = new Dictionary<string, byte[]>();

        public static string ConvertContentToBase64Archive(string content, bool useCache)
        {
            // Unlike ConvertContentToArchive there is no null check; a null string makes
            // Encoding.UTF8.GetBytes throw ArgumentNullException.
            return Convert.ToBase64String(CompressData(Encoding.UTF8.GetBytes(content), useCache));
        }

        /// <summary>
        /// Convert a Base 64 string archive to its uncompressed text
        /// </summary>
        public static string ConvertBase64ArchiveToString(string content, bool useCache)
        {
            byte[] bytes = Convert.FromBase64String(content);

            bytes = ConvertArchiveToBytes(bytes, useCache);

            return Encoding.UTF8.GetString(bytes);
        }

        public static string ConvertBytesToBase64Archive(byte[] content, bool useCache)
        {
            return Convert.ToBase64String(CompressData(content, useCache));
        }

        public static byte[] ConvertBase64ArchiveToBytes(string content, bool useCache)
        {
            return ConvertArchiveToBytes(Convert.FromBase64String(content), useCache);
        }

        public static byte[] ConvertContentToArchive(string content, bool useCache)
        {
            // The archive helpers pass null through as null, whereas the Base64 variants throw on
            // null.
            if (content == null)
            {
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

            byte[] unCompressedData = ConvertArchiveToBytes(archive, useCache);
            return Encoding.UTF8.GetString(unCompressedData);
        }

        public static byte[] ConvertArchiveToBytes(byte[] archive, bool useCache)
        {
            if (archive == null)
            {
                return null;
            }

            if (useCache)
            {
                // The lock is held during decompression, so concurrent cached calls run one at a
                // time even for different inputs.
                lock (_ConvertArchiveToBytesCache)
                {
                    var hash = WorkParamsInfoHelper.ComputeBase64Hash(archive);
                    byte[] content = null;
                    if (!_ConvertArchiveToBytesCache.TryGetValue(hash, out content))
                    {
                        Trace.WriteLine("StringUtils.ConvertArchiveToBytes new cache data hash " + hash + " ...");
                        // The recursive call with useCache false does the actual decompression.
                        content = ConvertArchiveToBytes(archive, false);
                        // The ratio is the compressed size over the decompressed size, e.g. 100
                        // bytes expanding to 400 gives 0.25, matching the ratio logged by
                        // CompressData.
                        Trace.WriteLine("StringUtils.ConvertArchiveToBytes new cache data hash " + hash + " done (" + archive.Length + " bytes -> " + content.Length + " bytes with ratio = " + (((double)archive.Length) / content.Length) + ")");
                        _ConvertArchiveToBytesCache[hash] = content;
                    }
                    return content;
                }
            }
            else
            {
                return SevenZipSharpSimple.Archive.Decompress(archive, null);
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
                    byte[] content = null;
                    if (!_CompressDataCache.TryGetValue(hash, out content))
                    {
                        Trace.WriteLine("StringUtils.CompressData new cache hash " + hash + " ...");
                        // The recursive call with useCache false does the actual compression; the
                        // lock stays held while it runs.
                        content = CompressData(data, false);
                        Trace.WriteLine("StringUtils.CompressData new cache hash " + hash + " done (" + data.Length + " bytes -> " + content.Length + " bytes with ratio = " + (((double)content.Length) / data.Length) + ")");
                        _CompressDataCache[hash] = content;
                    }
                    return content;
                }
            }
            else
            {
                return SevenZipSharpSimple.Archive.Compress(data, null);
            }
        }
    }
}
