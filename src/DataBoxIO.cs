/*
 * Declares an empty subclass of StaticScript with no members of its own.
 */
using UnityEngine;

public class DataBoxIO : StaticScript {
}
