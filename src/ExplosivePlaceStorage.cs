using UnityEngine;
using System.Collections.Generic;

public class ExplosivePlaceStorage {
	
	/// <summary>
	/// Positions of the explosives placed in the current contract
	/// </summary>
	public static List<Vector3> ExplosivePositions = new List<Vector3>();
}
