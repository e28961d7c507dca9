/*
 * Canyon item with a requiresUpright flag that defaults to false.
 */
using UnityEngine;

public class CanyonObstacle : CanyonItem
{

    public bool requiresUpright = false;
}
