/*
 * Section id and weight, read from and written to JSON under the keys id and w, as in
 * {"id":3,"w":5}.
 */
using System;
using UnityEngine;

[Serializable]
public class OverrideCanyonSectionDef
	:
	IJSONEncodable,
	IJSONEntity
{
	public int id;
	public int weight;

    public void PopulateFromJSON(JSONWrapper json)
    {
        json.Get ("id", ref this.id);
        json.Get ("w", ref this.weight);
    }   

    public string ConvertToJSON()
    {
        return "{\"id\":" + id + ",\"w\":" + weight + "}";
    }
}
