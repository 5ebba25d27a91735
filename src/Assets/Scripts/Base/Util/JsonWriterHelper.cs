using System.IO;
using LitJson;

namespace Assets.Scripts.Base.Util
{
	/// <summary>
	/// Writes a tree of Dictionary&lt;string, object&gt;, List&lt;object&gt; and scalars as a JSON
	/// file, the form that JsonReaderHelper reads back.
	/// </summary>
	public class JsonWriterHelper
	{
		public void Save(string fileName, object item)
		{
			File.WriteAllText(fileName, JsonMapper.ToJson(item));
		}
	}
}
