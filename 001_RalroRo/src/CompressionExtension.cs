using System.IO;
using Ionic.Zlib;
public static class CompressionExtension 
{
    public static byte[] Compress(this byte[] bytes)
    {
        using (MemoryStream memStreamIn = new MemoryStream(bytes))
        {
            using (MemoryStream memStreamOut = new MemoryStream())
            {
                // The DeflateStream has to be disposed before ToArray so that its final block gets
                // flushed into memStreamOut. This makes the output raw deflate data with no zlib
                // header.
                using (DeflateStream zip = new DeflateStream(memStreamOut, CompressionMode.Compress))
                {
                    var buffer = new byte[4096];
                    int n;

                    while ((n = memStreamIn.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        zip.Write(buffer, 0, n);
                    }
                }

                return memStreamOut.ToArray();
            }
        }
    }

    public static byte[] CompressFast(this byte[] bytes)
    {
        using (MemoryStream memStreamIn = new MemoryStream(bytes))
        {
            using (MemoryStream memStreamOut = new MemoryStream())
            {
                // BestSpeed trades a larger output for faster compression. Decompress reads both
                // kinds of output.
                using (DeflateStream zip = new DeflateStream(memStreamOut, CompressionMode.Compress, CompressionLevel.BestSpeed))
                {
                    var buffer = new byte[4096];
                    int n;

                    while ((n = memStreamIn.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        zip.Write(buffer, 0, n);
                    }
                }

                return memStreamOut.ToArray();
            }
        }
    }

    public static byte[] Decompress(this byte[] bytes)
    {
        using (MemoryStream memStreamIn = new MemoryStream(bytes))
        {
            using (MemoryStream memStreamOut = new MemoryStream())
            {
                // Decompression works by writing the compressed bytes into a decompressing stream,
                // so the inflated data builds up in memStreamOut.
                using (DeflateStream zip = new DeflateStream(memStreamOut, CompressionMode.Decompress))
                {
                    var buffer = new byte[4096];
                    int n;

                    while ((n = memStreamIn.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        zip.Write(buffer, 0, n);
                    }
                }

                return memStreamOut.ToArray();
            }
        }
    }
}
