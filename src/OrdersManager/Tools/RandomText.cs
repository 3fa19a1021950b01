/*
 * Makes strings of random letters and digits from one shared Random, locked because Random is not
 * thread-safe.
 */
using System;
using System.Linq;

namespace OrdersManager.Tools
{
    public static class RandomText
    {
        private const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private static readonly Random random = new Random();

        public static string RandomString(int length)
        {
            // A length of 0 gives an empty string, and a negative length makes Enumerable.Range
            // throw.
            lock (random)
                return new string(Enumerable.Range(0, length).Select(_ => Chars[random.Next(Chars.Length)]).ToArray());
        }
    }
}
