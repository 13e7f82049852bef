// Stand-in for the QuickLZ compressor: a working one built on Deflate. Its output is a 1-byte
// marker, the original length (4 bytes, little-endian), then the deflated bytes; decompress
// reverses it.
using System;
using System.IO;
using System.IO.Compression;

public static class QuickLZ
{
	public static byte[] compress(byte[] source, int level)
	{
		MemoryStream output = new MemoryStream();
		output.WriteByte(1);
		output.Write(BitConverter.GetBytes(source.Length), 0, 4);
		using (DeflateStream deflate = new DeflateStream(output, CompressionLevel.Optimal, true))
			deflate.Write(source, 0, source.Length);
		return output.ToArray();
	}

	public static byte[] decompress(byte[] source)
	{
		byte[] result = new byte[BitConverter.ToInt32(source, 1)];
		using (DeflateStream deflate = new DeflateStream(new MemoryStream(source, 5, source.Length - 5), CompressionMode.Decompress))
		{
			int read = 0, n;
			while (read < result.Length && (n = deflate.Read(result, read, result.Length - read)) > 0) read += n;
		}
		return result;
	}
}
