using UnityEngine;
using System.Collections.Generic;

public static class ReflectiveStrings {
    
    // Declare a delegate for the getter methods
    public delegate string HasValue();

    
    // Create strings and value dictionary
    private static Dictionary<string, ReflectiveStrings.HasValue> strings = new Dictionary<string, ReflectiveStrings.HasValue>();

    // Creates a reflective string in the form of (#NAME). Assigns value as a method call it can execute agains this object
    public static void Add(string name, ReflectiveStrings.HasValue target) {
        // Registering the same name again replaces the earlier getter.
        strings[name] = target;
    }
    
    // Return the processed (reflected) string
    public static string GetValue(string name) {
        foreach (var item in strings.Keys) {
            name = name.Replace(item, strings[item]());
        }
        return name;
    }
}
