/*
 * An attachable item of the backpack kind, with no fields of its own.
 */
using System;

[Serializable]
public class BackpackItem : AttachableItem
{
}
