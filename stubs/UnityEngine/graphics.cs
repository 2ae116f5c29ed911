// Stand-in for the Unity engine: the assets and the camera. Nothing renders here, so a camera
// draws nothing and a texture stays blank.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; }

        /// <summary>
        /// Resources.Load builds textures through this constructor, so a loaded texture is 1 by 1
        /// whatever its file holds, where Unity gives the image's own size.
        /// </summary>
        Texture2D()
        {
            width = 1;
            height = 1;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mip_chain)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        /// <summary>
        /// Copies nothing, so the texture stays black; Unity copies the pixels of
        /// RenderTexture.active into it here.
        /// </summary>
        public void ReadPixels(Rect source, int dest_x, int dest_y)
        {
        }

        public void Apply()
        {
        }

        /// <summary>
        /// A valid PNG of this texture's size, black, since nothing is drawn into it.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8; // bits per channel
            header[9] = 2; // RGB
            chunk(png, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                // each row: filter type 0, then its pixels
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++)
                {
                    z.Write(row);
                }
            }
            chunk(png, "IDAT", pixels.ToArray());
            chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void chunk(Stream png, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            byte[] number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(body);
            uint crc = 0xffffffff;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc >> 1) ^ (0xedb88320 & (0 - (crc & 1)));
                }
            }
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        /// <summary>
        /// Draws nothing into targetTexture, unlike Unity.
        /// </summary>
        public void Render()
        {
        }
    }
}
