// Replacement for the JPGEncoder script (a JPEG writer for Unity textures): it hands the texture's
// pixels to the BitMiracle.LibJpeg.NET package.
using System.IO;
using BitMiracle.LibJpeg;
using UnityEngine;

public class JPGEncoder
{
    private readonly Texture2D texture;
    private readonly float quality;
    private byte[] bytes;

    public JPGEncoder(Texture2D texture, float quality)
    {
        this.texture = texture;
        this.quality = quality;
    }

    public void doEncoding()
    {
        // The texture keeps its bottom row first; a JPEG starts at the top.
        SampleRow[] rows = new SampleRow[texture.height];
        int stride = texture.width * 3;
        for (int y = 0; y < texture.height; y++)
        {
            byte[] row = new byte[stride];
            System.Array.Copy(texture.pixels, (texture.height - 1 - y) * stride, row, 0, stride);
            rows[y] = new SampleRow(row, texture.width, 8, 3);
        }
        using (JpegImage image = new JpegImage(rows, Colorspace.RGB))
        using (MemoryStream stream = new MemoryStream())
        {
            image.WriteJpeg(stream, new CompressionParameters { Quality = (int) quality });
            bytes = stream.ToArray();
        }
    }

    public byte[] GetBytes()
    {
        return bytes;
    }
}
