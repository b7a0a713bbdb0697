/*
 * Builds and checks twelve-digit numeric keys made of three parts: a multiple of 7, then their
 * halved sum XOR 10, then a multiple of 9. EncryptKey seeds Random from the clock's milliseconds
 * plus randomOffset, and DecryptKey splits a key back into its parts and returns false if any
 * check fails.
 */
using System;

namespace MobileFitting.Core.BusinessLayer.AuthenticationManager
{
    public class Authentication
    {
        public long EncryptKey(bool internalKey, int randomOffset = 0)
        {
            var rd = new Random(DateTime.Now.Millisecond + randomOffset);
            long firstPart = rd.Next(158, 1428)*7;
            long lastPart = rd.Next(123, 1111)*9;
            var middlePart = (((firstPart + lastPart)/2) ^ 10);
            // Example: firstPart 1106 and lastPart 1107 give a middle of 1106 ^ 10 = 1112, so the
            // key is 110611121107.
            long key = firstPart*100000000 + middlePart*10000 + lastPart;
            return key;
        }

        public bool DecryptKey(long key)
        {
            var result = true;
            if (key == 0 || key.ToString().Length < 12)
            {
                result = false;
            }
            else
            {
                var firstPart = key/100000000;
                // The middle and last parts each take four digits, so 110611121107 splits back
                // into 1106, 1112 and 1107.
                var middlePart = (key - (firstPart*100000000))/10000;
                var lastPart = key - (firstPart*100000000) - (middlePart*10000);
                if (firstPart == 0 || middlePart == 0 || lastPart == 0)
                {
                    result = false;
                }

                if (firstPart%7 != 0)
                {
                    result = false;
                }

                if (lastPart%9 != 0)
                {
                    result = false;
                }
                var tmp = (firstPart + lastPart)/2;
                tmp = (tmp ^ 10);

                if (middlePart != tmp)
                {
                    result = false;
                }
            }
            return result;
        }
    }
}
