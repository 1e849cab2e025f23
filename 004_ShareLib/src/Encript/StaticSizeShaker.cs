/*
 * XOR routines that scramble a byte range in place, with one variant that folds an extra random
 * byte into every key byte.
 */
namespace ShareLib.Encript
{
    using System;
        public class StaticSizeShaker
        {
            public static void XorShake(Byte[] array, Int32 startOffset, Int32 count, Byte[] basekeyList, Byte randomKey)
            {
                var limitOffset = startOffset + count;
                var basekeyCount = basekeyList.Length;

                for (var i = startOffset; i < limitOffset; ++i)
                {
                    // The key index follows the absolute array position, not the position within
                    // the range. For example, with a 4-byte key, startOffset 5 starts at key byte
                    // 1, so encryption and decryption must use the same startOffset. An empty key
                    // array throws DivideByZeroException here once count is positive.
                    var basekeyIndex = i % basekeyCount;

                    array[i] = (Byte)(array[i] ^ (basekeyList[basekeyIndex] ^ randomKey));
                }
            }

            public static void XorShake(Byte[] array, Int32 startOffset, Int32 count, Byte[] basekeyList)
            {
                var limitOffset = startOffset + count;
                var basekeyCount = basekeyList.Length;

                for (var i = startOffset; i < limitOffset; ++i)
                {
                    var basekeyIndex = i % basekeyCount;

                    array[i] = (Byte)(array[i] ^ basekeyList[basekeyIndex]);
                }
            }
        }
}
