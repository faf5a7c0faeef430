/*
 * Reads a gzip-compressed, tab-separated embedded resource into a Hashtable on the first getHash
 * call and reuses that table afterwards, so getValue lookups only read the file once.
 */
using System.Collections;
using System.IO;
using System.IO.Compression;

namespace ChangjieFinder
{
	/// <summary>
	/// 倉頡字典分析器。
	/// </summary>
	public partial class CangjieData
	{
		private Hashtable digitHash;

		/// <summary>
		/// 取得倉頡字典：鍵為字的 Unicode 碼位（大寫十六進位），值為倉頡碼（A 至 Y）。
		/// 第一次呼叫時由內嵌的 cangjie.gz 讀入，之後直接傳回。
		/// </summary>
		public Hashtable getHash()
		{
			if (digitHash == null)
			{
				digitHash = new Hashtable();
				using (Stream gz = typeof(CangjieData).Assembly.GetManifestResourceStream("cangjie.gz"))
				using (StreamReader reader = new StreamReader(new GZipStream(gz, CompressionMode.Decompress)))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						string[] pair = line.Split('\t');
						// Each line must contain a tab, or pair[1] throws; a repeated first column
						// makes Add throw rather than overwrite.
						digitHash.Add(pair[0], pair[1]);
					}
				}
			}
			return digitHash;
		}

		/// <summary>
		/// 取得一個碼位的倉頡碼，字典沒有時傳回 null。
		/// </summary>
		public string getValue(string unicode)
		{
			return (string)getHash()[unicode];
		}
	}
}
