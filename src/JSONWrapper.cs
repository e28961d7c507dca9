/*
 * Wraps a decoded JSON object, held as an IDictionary of plain values, lists and nested
 * dictionaries, with typed getters and setters. Put methods store values, turning encodable
 * objects into plain decoded form by encoding and then decoding them. Get methods first check that
 * data is present and that the key exists. Typed results are made by turning the stored value into
 * a string and then parsing it, and each GetX(name, default) falls back to its default. Nested
 * objects and lists become new wrappers, which IJSONEntity types fill through PopulateFromJSON.
 * Polymorphic objects are built by factories keyed on their "__type" field.
 */
using System.Collections;
using System.Collections.Generic;


public class JSONWrapper : IJSONEncodable, IJSONEntity
{

    /// <summary>
    /// Null means there is no valid object; IsValid reports this, but the Put methods use data
    /// without checking it.
    /// </summary>
    public IDictionary data;

    /// <summary>
    /// Starts from an empty JSON object, so Put can be used at once.
    /// </summary>
    public JSONWrapper() : this("{}") {
    }


    public JSONWrapper(IDictionary json)
    {
        // Keeps the reference it is given, so changes made through this wrapper show up in the
        // caller's dictionary.
        this.data = json;
    }


    public JSONWrapper(string json)
    {
        this.data = (IDictionary)MiniJSON.jsonDecode(json);
        // If decoding failed, data becomes null and IsValid returns false.
        data = ((MiniJSON.lastDecodeSuccessful()) ? data : null);
    }

    static Dictionary<string, GetDefaultEntity> factories = new Dictionary<string, GetDefaultEntity>();

    public static void AddFactory(string key, GetDefaultEntity factory)
    {
        // Dictionary.Add throws ArgumentException if the key is already registered.
        factories.Add(key, factory);
    }


    // check if is comtain data
    public bool IsValid()
    {
        return data != null;
    }

    // Put
    public void Put(string name, float target)
    {
        if (data.Contains(name))
            data[name] = target;
        else
            data.Add(name, target);
    }

    public void Put(string name, long target)
    {
        if (data.Contains(name))
            data[name] = target;
        else
            data.Add(name, target);
    }

    public void Put(string name, bool target)
    {
        if (data.Contains(name))
            data[name] = target;
        else
            data.Add(name, target);
    }

    public void Put(string name, int target)
    {
        if (data.Contains(name))
            data[name] = target;
        else
            data.Add(name, target);
    }

    public void Put(string name, string target)
    {
        // A null string is ignored, and any existing value under the name stays unchanged.
        if (target == null)
            return;

        if (data.Contains(name))
            data[name] = target;
        else
            data.Add(name, target);
    }

    public void Put(string name, IJSONEncodable target)
    {
        if (target == null)
            return;

        // Encoding and then decoding stores a plain dictionary instead of the object, so ToString
        // can later encode it with everything else.
        if (data.Contains(name))
            data[name] = MiniJSON.jsonDecode(target.ConvertToJSON());
        else
            data.Add(name, MiniJSON.jsonDecode(target.ConvertToJSON()));
    }

    public void Put<T>(string name, List<T> target) where T : IJSONEncodable
    {
        ArrayList list = new ArrayList();
        // Each element is stored in decoded form, in the list's own order.
        target.ForEach((T obj) => list.Add(MiniJSON.jsonDecode(obj.ConvertToJSON())));

        if (data.Contains(name))
            data[name] = list;
        else
            data.Add(name, list);
    }

    // Get
    public bool Get(string name, ref bool target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        // The value is turned into a string and then parsed, so a stored true and a stored "True"
        // both work, but a number such as 1 does not.
        return bool.TryParse(System.Convert.ToString(data[name]), out target);
    }

    public T GetEnum<T>(string name, T defaultVal)
    {
        // The stored string must exactly match an enum member name, case included, or defaultVal
        // is returned. For example, "GRENADE" matches but "grenade" does not.
        string strVal = GetString(name, defaultVal.ToString());

        foreach (System.Enum nameiter in System.Enum.GetValues(typeof(T)))
        {
            if (nameiter.ToString() == strVal)
                return (T)System.Enum.Parse(typeof(T), nameiter.ToString());
        }

        return defaultVal;
    }

    public bool GetBool(string name, bool defaultVal)
    {
        bool target = defaultVal;
        // TryParse resets target to false when it fails, so the default has to be put back here;
        // the same holds for GetInt, GetLong and GetFloat.
        if (!Get(name, ref target))
            target = defaultVal;
        return target;
    }

    public bool Get(string name, ref string target)
    {
        if (!IsValid() || !data.Contains(name))
        {
            return false;
        }
        // A stored null gives null and still returns true; other values pass through ToString and
        // then HTML character decoding.
        target = data[name] == null ? null : StringExtensions.DecodeHtmlChars(data[name].ToString());
        return true;
    }

    public string GetString(string name, string defaultVal)
    {
        string target = defaultVal;
        if (!Get(name, ref target))
            target = defaultVal;
        return target;
    }

    public bool Get(string name, ref int target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        // A stored 3.5 becomes "3.5", which int.TryParse rejects, so GetInt gives its default.
        return int.TryParse(System.Convert.ToString(data[name]), out target);
    }

    public int GetInt(string name, int defaultVal)
    {
        int target = defaultVal;
        if (!Get(name, ref target))
            target = defaultVal;
        return target;
    }

    public bool Get(string name, ref long target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        return long.TryParse(System.Convert.ToString(data[name]), out target);
    }

    public long GetLong(string name, long defaultVal)
    {
        long target = defaultVal;
        if (!Get(name, ref target))
            target = defaultVal;
        return target;
    }

    public bool Get(string name, ref double target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        return double.TryParse(System.Convert.ToString(data[name]), out target);
    }

    public bool Get(string name, ref float target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        return float.TryParse(System.Convert.ToString(data[name]), out target);
    }

    public float GetFloat(string name, float defaultVal)
    {
        float target = defaultVal;
        if (!Get(name, ref target))
            target = defaultVal;
        return target;
    }

    public bool Get(string name, ref List<JSONWrapper> target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        // The value must be an ArrayList or the cast throws; an element that is not a dictionary
        // becomes a wrapper with null data.
        ArrayList list = (ArrayList)data[name];

        target = new List<JSONWrapper>();
        for (int i = 0; i < list.Count; i++)
        {
            target.Add(new JSONWrapper(list[i] as IDictionary));
        }

        return true;
    }

    public bool Get(string name, ref List<string> target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        ArrayList list = (ArrayList)data[name];

        target = new List<string>();
        for (int i = 0; i < list.Count; i++)
        {
            // Every element must be a string or the cast throws.
            target.Add((string)list[i]);
        }

        return true;
    }

    public bool Get(string name, ref List<int> target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        ArrayList list = (ArrayList)data[name];

        target = new List<int>();
        for (int i = 0; i < list.Count; i++)
        {
            // Each element must print as an integer; int.Parse throws on anything else, such as
            // "2.5".
            target.Add(int.Parse(list[i].ToString()));
        }

        return true;
    }

    public bool Get(string name, ref List<float> target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        ArrayList list = (ArrayList)data[name];

        target = new List<float>();
        for (int i = 0; i < list.Count; i++)
        {
            target.Add(float.Parse(list[i].ToString()));
        }

        return true;
    }

    public bool Get(string name, ref JSONWrapper target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        // A missing value goes through the checks above, but a stored null gives a wrapper whose
        // IsValid is false.
        target = new JSONWrapper((IDictionary)data[name]);

        return true;
    }

    public bool Get<T>(string name, ref T target) where T : IJSONEntity
    {
        JSONWrapper wrap = null;
        // target must already be an instance; it is filled in place and not replaced.
        if (Get(name, ref wrap))
        {
            target.PopulateFromJSON(wrap);
            return true;
        }

        return false;
    }

    public bool Get<T>(string name, T target) where T : IJSONEntity
    {
        JSONWrapper wrap = null;
        if (Get(name, ref wrap))
        {
            target.PopulateFromJSON(wrap);
            return true;
        }

        return false;
    }

    public T Get<T>(string name) where T : IJSONEntity,new()
    {
        JSONWrapper wrap = null;
        if (Get(name, ref wrap))
        {
            T t = new T();
            t.PopulateFromJSON(wrap);

            return t;
        }

        // For a class type, the result is null when the key is absent.
        return default(T);
    }

    /// <summary>
    /// target must already be a list; new items are added to the end, so calling this twice adds
    /// them twice.
    /// </summary>
    public bool Get<T>(string name, ref List<T> target) where T : IJSONEntity, new()
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        List<JSONWrapper> wraps = new List<JSONWrapper>();

        if (Get(name, ref wraps))
        {
            for (int i = 0; i < wraps.Count; ++i)
            {
                T t = new T();
                t.PopulateFromJSON(wraps[i]);
                target.Add(t);
            }
            return true;
        }

        return false;
    }

    // T[] target
    public IJSONEntity[] Get(string name, System.Type t)
    {
        if (!IsValid() || !data.Contains(name))
            return null;

        List<JSONWrapper> wraps = new List<JSONWrapper>();
        if (Get(name, ref wraps))
        {
            int count = wraps.Count;
            // t must be a type that implements IJSONEntity and has a parameterless constructor;
            // each element is created with Activator and then filled.
            IJSONEntity[] target = System.Array.CreateInstance(t, count) as IJSONEntity[];
            for (int i = 0; i < count; ++i)
            {
                target[i] = System.Activator.CreateInstance(t) as IJSONEntity;
                target[i].PopulateFromJSON(wraps[i]);
            }

            return target;
        }

        return null;

    }

    public bool Get(string name, ref IJSONEntity[] target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        List<JSONWrapper> wraps = new List<JSONWrapper>();
        if (Get(name, ref wraps))
        {
            int count = wraps.Count;
            // Elements are filled in place only when the lengths match exactly; otherwise it
            // returns false and the array is left unchanged.
            if (count == target.Length)
            {
                for (int i = 0; i < count; ++i)
                {
                    target[i].PopulateFromJSON(wraps[i]);
                }

                return true;
            }
            return false;
        }

        return false;
    }

    public bool Get<T>(string name, ref T[] target) where T : IJSONEntity, new()
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        List<JSONWrapper> wraps = new List<JSONWrapper>();

        if (Get(name, ref wraps))
        {
            for (int i = 0; i < wraps.Count; ++i)
            {
                // Fills the existing elements in order, so target must hold at least as many
                // elements as the JSON list.
                T t = target[i];
                t.PopulateFromJSON(wraps[i]);
            }
            return true;
        }

        return false;

    }

    IDictionary GetObject(string key)
    {
        if (!IsValid() || !data.Contains(key))
        {
            return null;
        }
        return (IDictionary)data[key];
    }

    ArrayList GetList(string key)
    {
        if (!IsValid() || !data.Contains(key))
        {
            return null;
        }
        return (ArrayList)data[key];
    }

    private string GetCustomType(IDictionary obj)
    {
        // The "__type" entry names which factory builds the object.
        return obj.Contains("__type") ? (string)obj["__type"] : null;
    }

    public delegate IJSONEntity GetDefaultEntity();

    public T Get<T>(string name, Dictionary<string, GetDefaultEntity> factories) where T : IJSONEntity
    {
        if (!IsValid() || !data.Contains(name))
            return default(T);

        IDictionary obj = GetObject(name);
        if (obj == null)
            return default(T);

        return ToCustomType<T>(obj, factories);
    }

    T ToCustomType<T>(IDictionary obj, Dictionary<string, GetDefaultEntity> factories) where T : IJSONEntity
    {
        // An object without "__type" can only match a factory registered under the empty key.
        string type = GetCustomType(obj) ?? string.Empty;

        GetDefaultEntity factory = factories.ContainsKey(type) ? factories[type] : null;
        if (factory == null)
        {
            // An unknown type gives default(T) instead of throwing.
            return default(T);
        }

        IJSONEntity entity = factory.Invoke();
        entity.PopulateFromJSON(new JSONWrapper(obj));

        return (T)entity;
    }

    public List<T> GetList<T>(string name, Dictionary<string, GetDefaultEntity> factories) where T : IJSONEntity
    {
        if (!IsValid() || !data.Contains(name))
            return null;

        ArrayList list = GetList(name);
        if (list == null)
            return null;

        List<T> items = new List<T>();
        IDictionary obj;

        for (int i = 0; i < list.Count; ++i)
        {
            obj = (IDictionary)list[i];
            T item = ToCustomType<T>(obj, factories);
            // Items whose type has no factory are dropped, so the result can be shorter than the
            // JSON list.
            if (item != null)
                items.Add(item);
        }

        return items;
    }

    public override string ToString()
    {
        return MiniJSON.jsonEncode(data);
    }

    public static string JSONEncode(string target)
    {
        return MiniJSON.jsonEncode(target);
    }

    #region EncodeAndDecode


    public string ConvertToJSON()
    {

        return this.ToString();

    }

    public void PopulateFromJSON(JSONWrapper json)
    {

        // Shares the other wrapper's dictionary, so a later Put on either one changes both.
        this.data = json.data;

    }

    #endregion

    public static implicit operator JSONWrapper(string json)
    {
        // Lets a raw JSON string be passed wherever a wrapper is expected; text that is not valid
        // JSON gives a wrapper whose IsValid is false.
        return new JSONWrapper(json);
    }
}
