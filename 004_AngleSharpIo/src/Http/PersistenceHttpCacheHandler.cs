/*
 * Stores HTTP cache entries as files below one root directory. Each origin gets a subdirectory
 * named by the SHA-256 hex of the origin, holding an origin.txt with the raw origin text and one
 * .entry file per key, named by the hash of the key. Each entry file holds a binary record written
 * by Serialize and read by Deserialize, starting with the format version and the full key so that
 * mismatching files are rejected. Reads turn missing, damaged or mismatching files into an empty
 * result, and writes go through a temporary file. GetOrigins and GetKeys recover the readable
 * names from origin.txt and from each entry's header, because the file names are only hashes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AngleSharp.Io.Http
{
    /// <summary>
    /// A Http cache handler that persists the cache entries on disk,
    /// so the cache survives an application restart.
    /// </summary>
    public class PersistenceHttpCacheHandler : IHttpCacheHandler
    {
        /// <summary>
        /// Written first in every entry file; files with another value are ignored by both
        /// Deserialize and GetKeys.
        /// </summary>
        private const Int32 FormatVersion = 1;
        private const String OriginFileName = "origin.txt";
        private const String EntryExtension = ".entry";

        private readonly String _directoryPath;

        /// <summary>
        /// Creates a new instance of the <see cref="PersistenceHttpCacheHandler"/> class.
        /// </summary>
        /// <param name="directoryPath">The path to the directory that is used for the persistence.</param>
        public PersistenceHttpCacheHandler(String directoryPath)
        {
            _directoryPath = directoryPath ?? throw new ArgumentNullException(nameof(directoryPath));
            // Created up front so GetOrigins can enumerate the root before anything has been
            // written.
            Directory.CreateDirectory(_directoryPath);
        }

        /// <inheritdoc />
        public async Task<IReadOnlyList<HttpCacheEntry>> ReadAsync(String origin, String key, CancellationToken cancel)
        {
            var filePath = GetEntryPath(origin, key);

            try
            {
                if (File.Exists(filePath))
                {
                    var content = await ReadAllBytesAsync(filePath, cancel).ConfigureAwait(false);
                    // Deserialize returns an empty list when the stored version or key does not
                    // match, so a file under this hash that holds another key counts as a miss.
                    return Deserialize(content, key);
                }
            }
            catch (IOException)
            {
                // A damaged or locked entry results in a cache miss,
                // the request simply needs to access the network instead.
            }
            catch (ArgumentException)
            {
            }

            // Reached on a miss: either no file exists or an exception was caught above. An
            // EndOfStreamException from a truncated file derives from IOException and also ends
            // here.
            return Array.Empty<HttpCacheEntry>();
        }

        /// <inheritdoc />
        public async Task WriteAsync(String origin, String key, IEnumerable<HttpCacheEntry> entries, CancellationToken cancel)
        {
            var originPath = GetOriginPath(origin);
            var filePath = GetEntryPath(origin, key);
            var values = entries?.ToArray() ?? Array.Empty<HttpCacheEntry>();

            // An empty list removes the key. Its file is deleted, and the origin directory,
            // origin.txt included, is deleted when no .entry file remains in it.
            if (values.Length == 0)
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                if (Directory.Exists(originPath) && !Directory.EnumerateFiles(originPath, "*" + EntryExtension).Any())
                {
                    Directory.Delete(originPath, true);
                }

                return;
            }

            Directory.CreateDirectory(originPath);
            // Rewritten on every write so GetOrigins can map the hashed directory back to its
            // origin. A null origin is stored as empty text, matching how it is hashed.
            File.WriteAllText(Path.Combine(originPath, OriginFileName), origin ?? String.Empty);

            var content = Serialize(key, values);
            // The record goes to a uniquely named temporary file beside the target first, so the
            // entry file is only swapped in after the whole record has been written.
            var tempPath = filePath + "." + Guid.NewGuid().ToString("N") + ".tmp";

            using (var stream = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, true))
            {
                await stream.WriteAsync(content, 0, content.Length, cancel).ConfigureAwait(false);
            }

            // File.Replace needs an existing destination, so a first write moves the temporary
            // file into place instead.
            if (File.Exists(filePath))
            {
                File.Replace(tempPath, filePath, null);
            }
            else
            {
                File.Move(tempPath, filePath);
            }
        }

        /// <summary>
        /// Fetches all origins that are currently held in the cache.
        /// </summary>
        /// <returns>The origins in the cache.</returns>
        public IEnumerable<String> GetOrigins()
        {
            var origins = new List<String>();

            foreach (var directory in Directory.EnumerateDirectories(_directoryPath))
            {
                var metaPath = Path.Combine(directory, OriginFileName);

                // Subdirectories without an origin.txt are skipped.
                if (File.Exists(metaPath))
                {
                    origins.Add(File.ReadAllText(metaPath));
                }
            }

            return origins;
        }

        /// <summary>
        /// Fetches all cache keys that belong to the given origin.
        /// </summary>
        /// <param name="origin">The requested origin.</param>
        /// <returns>The keys for the given origin.</returns>
        public IEnumerable<String> GetKeys(String origin)
        {
            var originPath = GetOriginPath(origin);
            var keys = new List<String>();

            if (Directory.Exists(originPath))
            {
                foreach (var filePath in Directory.EnumerateFiles(originPath, "*" + EntryExtension))
                {
                    // An IOException, such as an EndOfStreamException on a file that is too short,
                    // skips only that file.
                    try
                    {
                        // Only the header is read: the version, then the key, which Serialize
                        // wrote as length-prefixed UTF-8.
                        using var reader = new BinaryReader(File.OpenRead(filePath), Encoding.UTF8);

                        if (reader.ReadInt32() == FormatVersion)
                        {
                            keys.Add(reader.ReadString());
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
            }

            return keys;
        }

        private String GetOriginPath(String origin)
        {
            return Path.Combine(_directoryPath, Hash(origin ?? String.Empty));
        }

        private String GetEntryPath(String origin, String key)
        {
            // The key is hashed too, so any key text, for example a URL containing slashes, maps
            // to a hex name that is valid in a path.
            return Path.Combine(GetOriginPath(origin), Hash(key ?? String.Empty) + EntryExtension);
        }

        private static async Task<Byte[]> ReadAllBytesAsync(String filePath, CancellationToken cancel)
        {
            using var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true);
            using var memory = new MemoryStream();

            await stream.CopyToAsync(memory, 81920, cancel).ConfigureAwait(false);
            return memory.ToArray();
        }

        private static Byte[] Serialize(String key, HttpCacheEntry[] variants)
        {
            using var memory = new MemoryStream();
            using var writer = new BinaryWriter(memory, Encoding.UTF8);

            // Layout: version, key and variant count, then for each variant the address, the
            // status code as Int32, request and response time as UTC ticks, request headers,
            // response headers, and the body length followed by its bytes. Deserialize must read
            // in exactly this order.
            writer.Write(FormatVersion);
            writer.Write(key ?? String.Empty);
            writer.Write(variants.Length);

            foreach (var variant in variants)
            {
                writer.Write(variant.Address ?? String.Empty);
                writer.Write((Int32)variant.StatusCode);
                writer.Write(variant.RequestTime.UtcTicks);
                writer.Write(variant.ResponseTime.UtcTicks);

                WriteHeaders(writer, variant.RequestHeaders);
                WriteHeaders(writer, variant.ResponseHeaders);

                var body = variant.Body ?? Array.Empty<Byte>();
                writer.Write(body.Length);
                writer.Write(body);
            }

            return memory.ToArray();
        }

        private static IReadOnlyList<HttpCacheEntry> Deserialize(Byte[] content, String key)
        {
            using var memory = new MemoryStream(content);
            using var reader = new BinaryReader(memory, Encoding.UTF8);

            // Because of the short-circuit, the key is only read once the version matches, since
            // another version may lay out its bytes differently.
            if (reader.ReadInt32() != FormatVersion || reader.ReadString() != key)
            {
                return Array.Empty<HttpCacheEntry>();
            }

            var count = reader.ReadInt32();
            var entries = new List<HttpCacheEntry>(count);

            for (var i = 0; i < count; i++)
            {
                // Times were saved as UTC ticks, so they are rebuilt with a zero offset. For
                // example, ticks written from 10:00 at +02:00 come back as 08:00 at +00:00, the
                // same instant.
                var entry = new HttpCacheEntry
                {
                    Address = reader.ReadString(),
                    StatusCode = (HttpStatusCode)reader.ReadInt32(),
                    RequestTime = new DateTimeOffset(reader.ReadInt64(), TimeSpan.Zero),
                    ResponseTime = new DateTimeOffset(reader.ReadInt64(), TimeSpan.Zero),
                };

                ReadHeaders(reader, entry.RequestHeaders);
                ReadHeaders(reader, entry.ResponseHeaders);

                entry.Body = reader.ReadBytes(reader.ReadInt32());
                entries.Add(entry);
            }

            return entries;
        }

        private static void WriteHeaders(BinaryWriter writer, IDictionary<String, String> headers)
        {
            // The count comes first so ReadHeaders knows how many name and value pairs follow;
            // null values are written as empty strings.
            writer.Write(headers.Count);

            foreach (var header in headers)
            {
                writer.Write(header.Key);
                writer.Write(header.Value ?? String.Empty);
            }
        }

        private static void ReadHeaders(BinaryReader reader, IDictionary<String, String> headers)
        {
            var count = reader.ReadInt32();

            for (var i = 0; i < count; i++)
            {
                var name = reader.ReadString();
                // Assigning by name means that a repeated name keeps its last value.
                headers[name] = reader.ReadString();
            }
        }

        private static String Hash(String value)
        {
            // SHA-256 gives 32 bytes, so the name is always 64 lowercase hex characters.
            using var sha = SHA256.Create();
            var bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(value));
            var builder = new StringBuilder(bytes.Length * 2);

            for (var i = 0; i < bytes.Length; i++)
            {
                builder.Append(bytes[i].ToString("x2"));
            }

            return builder.ToString();
        }
    }
}
