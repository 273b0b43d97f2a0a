// Stand-in for the SevenZip LZMA helper that SylaNex.DentalObjects calls as SevenZip.Lzma.Compress/Decompress: whole byte arrays in
// the LZMA-alone layout (5 property bytes, the uncompressed size as 8 bytes little endian, then the LZMA stream),
// coded by SharpCompress.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip;

public static class Lzma
{
    public static byte[] Compress(byte[] data, ICodeProgress progress)
    {
        var output = new MemoryStream();
        output.Write(new byte[13], 0, 13);
        byte[] properties;
        using (var encoder = LzmaStream.Create(new LzmaEncoderProperties(), false, output))
        {
            encoder.Write(data, 0, data.Length);
            properties = encoder.Properties;
        }
        var result = output.ToArray();
        Array.Copy(properties, result, 5);
        BitConverter.TryWriteBytes(result.AsSpan(5, 8), (long)data.Length);
        progress?.SetProgress(data.Length, result.Length);
        return result;
    }

    public static byte[] Decompress(byte[] archive, ICodeProgress progress)
    {
        var properties = archive.AsSpan(0, 5).ToArray();
        long size = BitConverter.ToInt64(archive, 5);
        var input = new MemoryStream(archive, 13, archive.Length - 13);
        using var decoder = LzmaStream.Create(properties, input, archive.Length - 13, size, false);
        var output = new MemoryStream();
        decoder.CopyTo(output);
        progress?.SetProgress(archive.Length, output.Length);
        return output.ToArray();
    }
}
