// Stand-in for the Unity engine's application, files and data API (UnityEngine): Application's
// folders and Quit, PlayerPrefs kept in a file, JsonUtility over public fields, WWW reading the
// package's bundled files from the program's folder in the background, and Texture2D encoding a
// real PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// A folder under the user's local application data (XDG_DATA_HOME on Linux).
        /// </summary>
        public static string persistentDataPath
        {
            get { return Folder(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create)); }
        }

        public static string temporaryCachePath
        {
            get { return Folder(Path.GetTempPath()); }
        }

        /// <summary>
        /// The program's own folder, which stands for the package.
        /// </summary>
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static void Quit()
        {
            Engine.quit = true;
        }

        private static string Folder(string root)
        {
            string path = Path.Combine(root, "RainbowTower");
            Directory.CreateDirectory(path);
            return path;
        }
    }

    /// <summary>
    /// Kept as key=value lines in a file of persistentDataPath, written on each change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, string> Read()
        {
            if (!File.Exists(FilePath))
            {
                return new Dictionary<string, string>();
            }
            return File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return Read().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    /// <summary>
    /// Reads "jar:file://ARCHIVE!/ENTRY": the bytes of ENTRY in the program's folder, loaded in the
    /// background from the moment it is made; bytes is empty until isDone.
    /// </summary>
    public class WWW
    {
        private readonly Task<byte[]> load;

        public WWW(string url)
        {
            string entry = url.Substring(url.IndexOf("!/", StringComparison.Ordinal) + 2);
            load = Task.Run(() => File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, entry)));
        }

        public bool isDone
        {
            get { return load.IsCompleted; }
        }

        public byte[] bytes
        {
            get { return isDone ? load.Result : new byte[0]; }
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture2D : Object
    {
        private readonly int width;
        private readonly int height;
        private readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>
        /// No renderer draws the screen, so the pixels read stay blank.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Array.Clear(pixels);
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray();
            Chunk(png, "IHDR", header);
            MemoryStream data = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(data, CompressionLevel.Fastest, true))
            {
                // Texture rows run bottom-up and PNG rows top-down; each row starts with filter 0.
                for (int row = height - 1; row >= 0; row--)
                {
                    zlib.WriteByte(0);
                    zlib.Write(pixels, row * width * 3, width * 3);
                }
            }
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static byte[] BigEndian(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
            png.Write(BigEndian(data.Length));
            png.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            png.Write(BigEndian((int)~crc));
        }
    }
}
