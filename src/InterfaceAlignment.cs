/*
 * Holds only a public ScaleAlignment field and has no behaviour of its own.
 */
using UnityEngine;

public class InterfaceAlignment : MonoBehaviour {

    public ScaleAlignment scaleAlignment;
	
    
}
