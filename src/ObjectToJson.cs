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
			// Null property values throw here.
			string valString = val.ToString ();
			double temp = 0;
			// Anything parsing as a number is written bare; a string "12" also loses its quotes.
			bool doubleParseSuccess = double.TryParse (valString, out temp);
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
