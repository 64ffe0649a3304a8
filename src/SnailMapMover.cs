/*
 * Each frame keeps five map markers at their snails' positions, shifted right by 0.69 and down by
 * 1.0 plus 0.3 per row, so row 5 sits 2.2 below its snail.
 */
using UnityEngine;

public class SnailMapMover : MonoBehaviour {

	public Transform 
		snail1, snail2, snail3, snail4, snail5 ;

	public Transform 
		snailMap1, snailMap2, snailMap3, snailMap4, snailMap5 ;

	void Update () {
		snailMap1.position = snail1.position
			+ new Vector3(0.69f, -1.0f, 0f)	;
		snailMap2.position = snail2.position 
			+ new Vector3(0.69f, -1.3f, 0f)	;
		snailMap3.position = snail3.position 
			+ new Vector3(0.69f, -1.6f, 0f)	;
		snailMap4.position = snail4.position 
			+ new Vector3(0.69f, -1.9f, 0f)	;
		snailMap5.position = snail5.position 
			+ new Vector3(0.69f, -2.2f, 0f)	;
	}

}
