/*
 * Holds one level override read from JSON, an id plus stage and tip arrays; it can only be
 * decoded, never encoded.
 */
using System;
using UnityEngine;

[Serializable]
public class OverrideCanyonLevelDef : IJSONEncodable
{
    public int id;
    public OverrideCanyonStageDef[] stages;
    public OverrideTipDef[] tips;

    public OverrideCanyonLevelDef()
    {
    }

    public void PopulateFromJSON(JSONWrapper json)
    {
        json.Get("id", ref id);
        // The as cast leaves the field null if the returned value is not an array of that type.
        stages = json.Get("s", typeof(OverrideCanyonStageDef)) as OverrideCanyonStageDef[];
        tips = json.Get("t", typeof(OverrideTipDef)) as OverrideTipDef[];
    }

    public string ConvertToJSON()
    {
        throw new NotSupportedException("OverrideCanyonLevelDef cannot be encoded to JSON.");
    }
}
