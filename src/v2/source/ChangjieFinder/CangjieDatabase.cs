using System.Collections;
using System.IO.Compression;
using System.Windows.Forms;

namespace ChangjieFinder
{
	/// <summary>
	/// 倉頡字典分析器。
	/// </summary>
	public partial class CangjieData
	{
		private Hashtable digitHash;
	}
}
