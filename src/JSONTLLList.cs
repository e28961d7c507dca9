/*
 * Wraps a list of JSON entities under the key "list"; reading clears the list before filling it,
 * and writing uses the same key.
 */
using System.Collections.Generic;

public class JSONTLLList<T> : IJSONEncodable, IJSONEntity where T : class, IJSONEntity, IJSONEncodable, new() {
    public List<T> data = new List<T>();
	
    public JSONTLLList() {}

    public void PopulateFromJSON(JSONWrapper json) {
        data.Clear();
		json.Get<T>("list",ref data);
    }
	
	public string ConvertToJSON() {
		var json = new JSONWrapper();
		json.Put<T>("list",data);
		return json.ConvertToJSON();		
	}
}
