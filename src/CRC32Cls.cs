/*
 * Computes the CRC-32 of a string's ASCII bytes, using the reflected polynomial from gzip.
 * GetCRC32Str rebuilds the 256-entry lookup table through GetCRC32Table on every call. It then
 * folds each byte into a running value that starts at 0xFFFFFFFF and inverts the result.
 */
using System;
using System.Text;

namespace RenleTia
{
        //CRC32计算方法类：
    public class CRC32Cls
    {
        //以下是生成一个CRC32表的算法：
        protected UInt64 [] Crc32Table;
        public  void   GetCRC32Table()
        {        
            Crc32Table = new UInt64[256];
            UInt64 Crc;
            for (int i = 0; i < 256; i++)      //256个表项：
            {
                Crc = (UInt64)i;
                for (int j = 8; j > 0; j--)     //每项初始化 ×××8位：（http://www.faqs.org/rfcs/rfc1952.html 4.14节）（https://baike.baidu.com/item/crc32算法/2011745?fr=aladdin 详细算法解释）
                {
                    if ((Crc & 1) == 1)
                        Crc = (Crc >> 1) ^ 0xEDB88320;          //这个常数是由CRC-32多项式计算出来：
                    else
                        Crc >>= 1;
                }
                Crc32Table[i] = Crc;        //存入CRC32表
            }
        }
        public UInt64 GetCRC32Str(string sInputString)
        {
            GetCRC32Table();        //初始化码表：一次即可
	        // Characters outside ASCII are encoded as '?' bytes before hashing.
	        byte[]  buffer = Encoding.ASCII.GetBytes(sInputString);          //ASCII编码8位
            UInt64  result = 0xFFFFFFFF;
            int nLength = buffer.Length;
            for (int i = 0; i < nLength; i++)
            {      //迭代每个字节(注意与第一个CRC表项的运算)
		       // The running value's low byte XOR the input byte selects the entry. For "a"
		       // (0x61), the first index is 0xFF ^ 0x61 = 0x9E.
		       result= (result >> 8) ^ Crc32Table [(result & 0x000000FF)^buffer[i]];       //与00 11 22 33-FF 表项计算
            }
	         // For "123456789" the final value is 0xCBF43926.
	         result = result ^ 0xFFFFFFFF ;    //最终对结果取反：
             return result;                   //返回CRC值：
        }
    }
}
