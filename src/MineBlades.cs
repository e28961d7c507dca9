/*
 * Mine variant that adds nothing; it behaves exactly as Mine.
 */
using UnityEngine;

public class MineBlades : Mine {

	
}
