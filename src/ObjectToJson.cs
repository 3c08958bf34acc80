using System.Reflection;
/// <summary>
/// Minimal JSON from public properties; values are not escaped.
/// </summary>
public class ObjectToJson
{
	public ObjectToJson ()
	{
	}
	
	public static string ConvertObject(object o)
	{
		string json = "{";
		foreach (PropertyInfo prop in o.GetType().GetProperties())
		{
			string propName = prop.Name;
			object val = prop.GetValue(o, null);
			if(json.Length > 1)
			{
				json += ", ";
			}
			string valString = val == null ? "null" : val.ToString ();
			double temp = 0;
			// Null and anything parsing as a number are written bare; a string "12" also loses its
			// quotes.
			bool doubleParseSuccess = val == null || double.TryParse (valString, out temp);
			if (doubleParseSuccess) {
				json += string.Format (" \"{0}\": {1} ", propName, valString);
			} else {

				json += string.Format (" \"{0}\": \"{1}\" ", propName, valString);
			}
		}
		json += "}";
		return json;
	}
}
