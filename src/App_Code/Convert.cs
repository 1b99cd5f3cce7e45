/*
 * Turns a byte count into readable text in B, KB or MB, with each step being 1024.
 */
namespace BaseClass
{
    public static class Convert
    {
        //位元組數轉成易讀的大小
        public static string ConvSize(long lSize)
        {
            if (lSize < 1024)
            {
                return lSize + " B";
            }
            if (lSize < 1024 * 1024)
            {
                // 1536 bytes gives "1.5 KB"; the "0.##" format leaves out zero decimals.
                return (lSize / 1024.0).ToString("0.##") + " KB";
            }
            return (lSize / (1024.0 * 1024)).ToString("0.##") + " MB";
        }
    }
}
