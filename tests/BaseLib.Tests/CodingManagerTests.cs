/*
 * Tests salted HMAC-SHA1 hashing in CodingManager and the archive-level check in ZipManager.
 * Expected values are computed directly with HMACSHA1 keyed by the ASCII bytes of the salt.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace BaseLib.Tests
{
    public class CodingManagerTests
    {
        static readonly byte[] Data = Encoding.UTF8.GetBytes("signed content");

        [Fact]
        public void GetHashIsHmacSha1OfTheWholeStreamAndRewindsIt()
        {
            var stream = new MemoryStream(Data);
            // The stream starts mid-way so the test shows that hashing covers the whole stream
            // from byte 0, not just the rest from the current position.
            stream.Position = 5;

            byte[] hash = CodingManager.GetHash(stream, "salt");

            Assert.Equal(new HMACSHA1(Encoding.ASCII.GetBytes("salt")).ComputeHash(Data), hash);
            // After hashing, the stream is left rewound, so a caller can read it again.
            Assert.Equal(0, stream.Position);
        }

        [Fact]
        public void GetHashOfStringIsTheWholeHmacSha1InHex()
        {
            byte[] full = new HMACSHA1(Encoding.ASCII.GetBytes("salt")).ComputeHash(Encoding.ASCII.GetBytes("value"));

            string hash = CodingManager.GetHash("value", "salt");

            // A SHA-1 digest is 20 bytes, so two hex digits per byte give 40 characters; none of
            // it is cut off.
            Assert.Equal(40, hash.Length);
            // BitConverter's dashes are removed, leaving uppercase hex.
            Assert.Equal(System.BitConverter.ToString(full).Replace("-", ""), hash);
        }

        [Fact]
        public void CheckHashMatchesOnlySameDataAndSalt()
        {
            byte[] hash = CodingManager.GetHash(new MemoryStream(Data), "salt");

            Assert.True(CodingManager.CheckHash(new MemoryStream(Data), "salt", hash));
            Assert.False(CodingManager.CheckHash(new MemoryStream(Encoding.UTF8.GetBytes("other content")), "salt", hash));
            Assert.False(CodingManager.CheckHash(new MemoryStream(Data), "pepper", hash));
            // A hash shortened by one byte must fail, so a matching prefix is not accepted.
            byte[] shorter = new byte[hash.Length - 1];
            System.Array.Copy(hash, shorter, shorter.Length);
            Assert.False(CodingManager.CheckHash(new MemoryStream(Data), "salt", shorter));
        }

        [Fact]
        public void ZipCheckHashVerifiesSignedArchive()
        {
            using (var tmp = new TempDir())
            {
                // The unsigned archive has no data.sig entry.
                string signed = tmp.Path("signed.zip"), unsigned = tmp.Path("unsigned.zip");
                ZipManager.CreateArchive(signed, new Dictionary<string, MemoryStream>
                {
                    { "data.txt", new MemoryStream(Data) },
                    { "data.sig", CodingManager.GetHashAsStream(new MemoryStream(Data), "salt") }
                });
                ZipManager.CreateArchive(unsigned, new Dictionary<string, MemoryStream> { { "data.txt", new MemoryStream(Data) } });

                Assert.True(ZipManager.CheckHash(signed, "data.txt", "data.sig", "salt"));
                Assert.False(ZipManager.CheckHash(signed, "data.txt", "data.sig", "pepper"));
                // A missing signature entry gives false rather than an exception.
                Assert.False(ZipManager.CheckHash(unsigned, "data.txt", "data.sig", "salt"));
            }
        }
    }
}
