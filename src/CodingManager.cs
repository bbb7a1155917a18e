using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace BaseLib
{
    /// <summary>
    /// Класс для работы с кодированием - подписями файлов .НСР
    /// </summary>
    public class CodingManager
    {
        /// <summary>
        /// Симметричный хеширующий ключ прибавляется к хешу объекта
        /// </summary>
        private static string Salt = "SALT_PLACEHOLDER";

        /// <summary>
        /// Получить хеш объекта на основе симметричного ключа
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="salt">Симметричный хеширующий ключ</param>
        /// <returns></returns>
        public static byte[] GetHash(MemoryStream stream, string salt)
        {
            // The key is ASCII-encoded, so any non-ASCII character in the salt becomes '?' and two
            // such salts can produce the same key.
            byte[] saltBytes = Encoding.ASCII.GetBytes(salt);
            HMACSHA1 sha1 = new HMACSHA1(saltBytes);
            sha1.ComputeHash(stream.ToArray());
            // The stream is rewound so the caller can read it again. Hashing uses ToArray, which
            // covers the whole buffer whatever the current position.
            stream.Position = 0;
            return sha1.Hash;
        }

        /// <summary>
        /// Возвращает строку с хэш-суммой, используя алгоритм HMACSHA1
        /// </summary>
        /// <param name="value"></param>
        /// <param name="salt">Случайное значение, используемое при вычислении хэш-суммы</param>
        /// <returns></returns>
        public static string GetHash(string value, string salt = null)
        {
            // With no salt given, the class's built-in key is used.
            if (salt == null)
                salt = Salt;

            var sha1 = new HMACSHA1(Encoding.ASCII.GetBytes(salt));
            sha1.ComputeHash(Encoding.ASCII.GetBytes(value));

            string result = "";
            for (int i = 0; i < sha1.Hash.Length; i++)
            {
                result += sha1.Hash[i].ToString("X2");
            }
            return result;
        }

        /// <summary>
        /// Получить хеш объекта на основе симметричного ключа в виде потока
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="salt">Симметричный хеширующий ключ</param>
        /// <returns></returns>
        public static MemoryStream GetHashAsStream(MemoryStream stream, string salt)
        {
            byte[] saltBytes = Encoding.ASCII.GetBytes(salt);
            HMACSHA1 sha1 = new HMACSHA1(saltBytes);
            sha1.ComputeHash(stream.ToArray());
            // The new stream wraps the 20-byte hash and starts at position 0.
            MemoryStream s = new MemoryStream(sha1.Hash);
            stream.Position = 0;
            return s;

        }

        /// <summary>
        /// Проверить контрольную сумму объекта
        /// </summary>
        /// <param name="checkingStream"></param>
        /// <param name="salt"></param>
        /// <param name="hash"></param>
        /// <returns></returns>
        public static bool CheckHash(MemoryStream checkingStream,string salt, byte[] hash)
        {
            byte[] data = checkingStream.ToArray();
            checkingStream.Position = 0;
            byte[] saltBytes = Encoding.ASCII.GetBytes(salt);
            HMACSHA1 sha1 = new HMACSHA1(saltBytes);

            byte[] hash2 = sha1.ComputeHash(data);

            // Hashes of different lengths never match, so a truncated or empty stored hash is
            // rejected here.
            if (hash2.Length != hash.Length) return false;
            for (int i = 0; i < hash.Length; i++)
            {
                if (hash2[i] != hash[i])
                {
                    return false;
                }
            }
            return true;
            
        }
    }
}
