/// <summary>
/// JSON 编解码（与 MHTool 同一套）
/// </summary>
public class MHJson
{
	public static object jsonDecode(string _json) { return MHTool.jsonDecode(_json); }
	public static string jsonEncode(object _obj) { return MHTool.jsonEncode(_obj); }
}
