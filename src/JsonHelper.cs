using LitJson;

namespace ETHotfix
{
	/// <summary>
	/// JSON reading for config rows: public fields and properties, arrays and arrays of arrays.
	/// </summary>
	public static class JsonHelper
	{
		static JsonHelper()
		{
			JsonMapper.RegisterImporter<double, float>(v => (float)v);
			JsonMapper.RegisterImporter<int, float>(v => v);
			JsonMapper.RegisterImporter<int, double>(v => v);
			JsonMapper.RegisterImporter<int, byte>(v => checked((byte)v));
			JsonMapper.RegisterImporter<int, long>(v => v);
		}

		public static T FromJson<T>(string str)
		{
			return JsonMapper.ToObject<T>(str);
		}
	}
}
