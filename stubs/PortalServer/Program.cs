// Stand-in for the listening portal's web service and translation service, not the real one.
// It serves the SOAP endpoint /PortalService.asmx, the audio and ad files under wwwroot (byte
// ranges included) and GET /translate?text=...&from=en&to=zh-CN from the word list words.txt.
//
//   dotnet PortalServer.dll [--urls http://127.0.0.1:8731] [--ClientVersion 2.1.0.0] [--ForceInstall 1]
//
// --version and --force are short for --ClientVersion and --ForceInstall; without them the
// version comes from portal-data.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SoapCore;

namespace PortalServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Everything lives beside the program: the data file, the word list and wwwroot, where
            // the audio and ad images are made at start. The web root must exist before the
            // builder is made, or static files are served from nowhere.
            string baseDir = AppContext.BaseDirectory;
            string webRoot = Path.Combine(baseDir, "wwwroot");
            Directory.CreateDirectory(webRoot);

            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = args,
                ContentRootPath = baseDir,
                WebRootPath = webRoot,
            });
            builder.Configuration.AddCommandLine(args, new Dictionary<string, string>
            {
                { "--version", "ClientVersion" },
                { "--force", "ForceInstall" },
            });
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls("http://127.0.0.1:8731");
            }
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);

            builder.Services.AddHttpContextAccessor();
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton(sp => new PortalService(
                Path.Combine(baseDir, "portal-data.xml"), webRoot,
                sp.GetRequiredService<IConfiguration>(), sp.GetRequiredService<IHttpContextAccessor>()));

            WriteAdImage(Path.Combine(webRoot, "ads", "ad1.png"), 0x2E, 0x75, 0xB6);
            WriteAdImage(Path.Combine(webRoot, "ads", "ad2.png"), 0xE6, 0x7E, 0x22);
            Dictionary<string, string> words = LoadWords(Path.Combine(baseDir, "words.txt"));

            WebApplication app = builder.Build();
            // Made now rather than at the first call, so the audio files exist from the start.
            app.Services.GetRequiredService<PortalService>();

            // Static files answer Range requests: 206 for a part, 416 for a start at or past the
            // end of the file (the client's resume takes that as finished).
            app.UseStaticFiles();
            ((IApplicationBuilder)app).UseSoapEndpoint<PortalService>("/PortalService.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
            app.MapGet("/translate", (HttpContext context) =>
                Results.Text(Translate(context.Request.Query["text"].ToString(), words), "text/plain; charset=utf-8", Encoding.UTF8));
            app.Run();
        }

        private static Dictionary<string, string> LoadWords(string path)
        {
            Dictionary<string, string> words = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 2 && !line.StartsWith("#"))
                {
                    words[parts[0].Trim()] = parts[1].Trim();
                }
            }
            return words;
        }

        // Word by word: known words become Chinese, unknown words and punctuation stay as they
        // are, and the spaces between two Chinese words are dropped.
        private static string Translate(string text, Dictionary<string, string> words)
        {
            string result = Regex.Replace(text, @"[A-Za-z]+", m => words.TryGetValue(m.Value, out string zh) ? zh : m.Value);
            return Regex.Replace(result, @"(?<=[\u4e00-\u9fff])\s+(?=[\u4e00-\u9fff])", string.Empty);
        }

        // A 700x100 PNG of one colour: signature, IHDR, one zlib-compressed IDAT, IEND.
        private static void WriteAdImage(string path, byte red, byte green, byte blue)
        {
            const int width = 700, height = 100;
            byte[] pixels = new byte[height * (1 + width * 3)];
            for (int y = 0; y < height; y++)
            {
                // Each row starts with filter type 0, then RGB triples.
                for (int x = 0; x < width; x++)
                {
                    int i = y * (1 + width * 3) + 1 + x * 3;
                    pixels[i] = red;
                    pixels[i + 1] = green;
                    pixels[i + 2] = blue;
                }
            }
            MemoryStream compressed = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
            {
                zlib.Write(pixels, 0, pixels.Length);
            }

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;  // bits per sample
            header[9] = 2;  // colour type RGB
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, png.ToArray());
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] typeAndData = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            byte[] number = new byte[4];
            WriteInt(number, 0, data.Length);
            stream.Write(number);
            stream.Write(typeAndData);
            WriteInt(number, 0, (int)Crc32(typeAndData));
            stream.Write(number);
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }
    }
}
